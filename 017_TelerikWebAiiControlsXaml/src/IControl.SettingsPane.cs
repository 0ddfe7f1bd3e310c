/*
 * Maps the diagram settings pane to locators for its tabs, sub controls, buttons, lists and
 * editors, for use by UI tests. Nothing is cached, so each property runs its find on every read.
 * Most properties chain through others: ColorTabButton, for example, finds the tab control, then
 * the style control inside it, then the named button. Some locators match by name or XamlTag,
 * while others take the first match of a type or a fixed position among matches, so they depend on
 * the layout of the pane's visual tree.
 */
namespace Telerik.WebAii.Controls.Xaml {
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Control = ArtOfTest.WebAii.Silverlight.UI.Control;
    using Image = ArtOfTest.WebAii.Silverlight.UI.Image;
    using TextBlock = ArtOfTest.WebAii.Silverlight.UI.TextBlock;
    using System.Collections.Generic;

    public class SettingsPaneView : ArtOfTest.WebAii.Silverlight.UI.ContentControl, ISettingsPane {
        public SettingsPaneView() : base() {
        }

        public RadTabControl SettingsPaneTabControl {
            get {
                return Find.ByName<RadTabControl>("TabControl");
            }
        }

        /// <summary>
        /// Searches from this view rather than from SettingsPaneTabControl, so the list is not
        /// limited to that control's own tabs.
        /// </summary>
        public IList<RadTabItem> RootTabItems {
            get {
                return this.Find.AllByType<RadTabItem>();
            }
        }

        /// <summary>
        /// Several button and sub tab locators below start from this border, so each of them
        /// repeats this lookup.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Border SettingsPaneViewContent {
            get {
                return this.SettingsPaneTabControl.Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("ContentBorder");
            }
        }

        /// <summary>
        /// Takes the first toggle button under the presenter named AdditionalContentElement; any
        /// toggle button found earlier there would be returned instead.
        /// </summary>
        public RadToggleButton CloseButton {
            get {
                return this.Find.ByName<ArtOfTest.WebAii.Silverlight.UI.ContentPresenter>("AdditionalContentElement").Find.ByType<RadToggleButton>();
            }
        }

        /// <summary>
        /// Matched by XamlTag rather than by name. The size, style and text controls below use the
        /// same pattern inside the tab control.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.FrameworkElement SettingsPaneHomeControl {
            get {
                return this.SettingsPaneTabControl.Find.ByExpression(new XamlFindExpression("XamlTag=SettingsPaneHomeControl"));
            }
        }

        public RadRadioButton GeneralTabButton {
            get {
                return this.SettingsPaneViewContent.Find.ByName<RadRadioButton>("generalTabButton");
            }
        }

        public RadRadioButton ArrangeTabButton {
            get {
                return this.SettingsPaneViewContent.Find.ByName<RadRadioButton>("arrangeTabButton");
            }
        }

        /// <summary>
        /// Searches the whole view, not only SettingsPaneHomeControl, so geometry buttons elsewhere
        /// in the pane would be included too.
        /// </summary>
        public IList<RadGeometryButton> HomeTabGeometryButtons {
            get {
                return this.Find.AllByType<RadGeometryButton>();
            }
        }

        public ArtOfTest.WebAii.Silverlight.FrameworkElement SettingsPaneSizeControl {
            get {
                return this.SettingsPaneTabControl.Find.ByExpression(new XamlFindExpression("XamlTag=SettingsPaneSizeControl"));
            }
        }

        public IList<RadNumericUpDown> SizeTabNumericUpDownButtons {
            get {
                return this.SettingsPaneTabControl.Find.AllByType<RadNumericUpDown>();
            }
        }

        public ArtOfTest.WebAii.Silverlight.FrameworkElement SettingsPaneStyleControl {
            get {
                return this.SettingsPaneTabControl.Find.ByExpression(new XamlFindExpression("XamlTag=SettingsPaneStyleControl"));
            }
        }

        public RadRadioButton ColorTabButton {
            get {
                return this.SettingsPaneStyleControl.Find.ByName<RadRadioButton>("ColorTabButton");
            }
        }

        public RadRadioButton GeometryTabButton {
            get {
                return this.SettingsPaneStyleControl.Find.ByName<RadRadioButton>("GeometryTabButton");
            }
        }

        public RadRadioButton ConnectionTypeTabButton {
            get {
                return this.SettingsPaneStyleControl.Find.ByName<RadRadioButton>("ConnectionTypeTabButton");
            }
        }

        /// <summary>
        /// Picks the fourth radio button of the style control by position, and the spline and
        /// bezier buttons take positions 4 and 5. Adding or moving a radio button ahead of them
        /// shifts all three. If fewer than four, five or six matches are found, the indexer fails.
        /// </summary>
        public RadRadioButton ConnectionTypePolylineButton {
            get {
                return this.SettingsPaneStyleControl.Find.AllByType<RadRadioButton>()[3];
            }
        }

        public RadRadioButton ConnectionTypeSplineButton {
            get {
                return this.SettingsPaneStyleControl.Find.AllByType<RadRadioButton>()[4];
            }
        }

        public RadRadioButton ConnectionTypeBezierButton {
            get {
                return this.SettingsPaneStyleControl.Find.AllByType<RadRadioButton>()[5];
            }
        }

        /// <summary>
        /// The first tab control inside the content border, found by type rather than by name.
        /// </summary>
        public RadTabControl ColorSubTab {
            get {
                return this.SettingsPaneViewContent.Find.ByType<RadTabControl>();
            }
        }

        public IList<RadTabItem> ColorSubTabItems {
            get {
                return this.ColorSubTab.Find.AllByType<RadTabItem>();
            }
        }

        public RadSlider ColorSubTabOpacitySlider {
            get {
                return this.SettingsPaneViewContent.Find.ByName<RadSlider>("OpacitySlider");
            }
        }

        /// <summary>
        /// The first list box in the style control. StyleTabColorsListItems reads its items, so
        /// each read of that list repeats this search.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.ListBox StyleTabColorsGradientsList {
            get {
                return this.SettingsPaneStyleControl.Find.ByType<ArtOfTest.WebAii.Silverlight.UI.ListBox>();
            }
        }


        public IList<ArtOfTest.WebAii.Silverlight.UI.ListBoxItem> StyleTabColorsListItems {
            get {
                return this.StyleTabColorsGradientsList.Find.AllByType<ArtOfTest.WebAii.Silverlight.UI.ListBoxItem>();
            }
        }

        /// <summary>
        /// First match by type anywhere in the style control, not limited to the geometry sub tab;
        /// the stroke dash combo box below works the same way.
        /// </summary>
        public RadNumericUpDown GeometrySubTabStrokeThicknessButton {
            get {
                return this.SettingsPaneStyleControl.Find.ByType<RadNumericUpDown>();
            }
        }

        public RadComboBox GeometrySubTabStrokeDashArrayButton {
            get {
                return this.SettingsPaneStyleControl.Find.ByType<RadComboBox>();
            }
        }

        public ArtOfTest.WebAii.Silverlight.FrameworkElement SettingsPaneTextControl {
            get {
                return this.SettingsPaneTabControl.Find.ByExpression(new XamlFindExpression("XamlTag=SettingsPaneTextControl"));
            }
        }

        public ArtOfTest.WebAii.Silverlight.UI.TextBox TextTabTextEditor {
            get {
                return this.SettingsPaneTextControl.Find.ByType<ArtOfTest.WebAii.Silverlight.UI.TextBox>();
            }
        }

        /// <summary>
        /// Font family and font size are the first and second combo boxes of the text control, by
        /// position; a combo box found ahead of them would shift both.
        /// </summary>
        public RadComboBox TextTabFontFamilyButton {
            get {
                return this.SettingsPaneTextControl.Find.AllByType<RadComboBox>()[0];
            }
        }

        public RadComboBox TextTabFontSizeButton {
            get {
                return this.SettingsPaneTextControl.Find.AllByType<RadComboBox>()[1];
            }
        }

        /// <summary>
        /// Bold and italic are taken at indexes 2 and 3, so two toggle buttons precede them in
        /// match order; changing that count shifts both.
        /// </summary>
        public RadToggleButton TextTabBoldButton {
            get {
                return this.SettingsPaneTextControl.Find.AllByType<RadToggleButton>()[2];
            }
        }

        public RadToggleButton TextTabItalicButton {
            get {
                return this.SettingsPaneTextControl.Find.AllByType<RadToggleButton>()[3];
            }
        }

        public ArtOfTest.WebAii.Silverlight.UI.ListBox TextTabTextColorList {
            get {
                return this.SettingsPaneTextControl.Find.ByType<ArtOfTest.WebAii.Silverlight.UI.ListBox>();
            }
        }

        public IList<ArtOfTest.WebAii.Silverlight.UI.ListBoxItem> TextTabTextColorListItems {
            get {
                return this.TextTabTextColorList.Find.AllByType<ArtOfTest.WebAii.Silverlight.UI.ListBoxItem>();
            }
        }

    }

}
