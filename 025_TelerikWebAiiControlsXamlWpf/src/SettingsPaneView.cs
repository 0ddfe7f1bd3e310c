using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;

using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Provides access to a/an SettingsPaneView control in your WPF applications. Automation 
    /// support is provided at all levels including: navigation, events, actions, verifications, and 
    /// design-time designers. <seealso cref="ISettingsPane"/>
    /// </summary>
    public class SettingsPaneView : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl, ISettingsPane
    {
        /// <summary>
        /// Returns the RadTabControl containing All Tabs of RadDiagram.
        /// </summary>
        public RadTabControl SettingsPaneTabControl
        {
            get
            {
                return Find.ByName<RadTabControl>(@"TabControl");
            }
        }

        /// <summary>
        /// Returns list of all RadTabItem inside SettinsPaneView of RadDiagram.
        /// </summary>
        public IList<RadTabItem> RootTabItems
        {
            get
            {
                // This searches the whole pane, so nested tab items, such as those of the colour
                // subtab, are included alongside the root tabs.
                return Find.AllByType<RadTabItem>();
            }
        }

        /// <summary>
        /// Returns the border of content inside RadTabControl of RadDiagram settings pane.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Border SettingsPaneViewContent
        {
            get
            {
                // Each access searches again from the tab control; nothing is cached in this
                // class, so every property reflects the current visual tree.
                return SettingsPaneTabControl.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Border>(@"ContentBorder");
            }
        }

        /// <summary>
        /// Returns RadToggleButton for Close button of Settings Tab.
        /// </summary>
        public RadToggleButton CloseButton
        {
            get
            {
                // The close toggle is the first RadToggleButton under the additional content
                // presenter; adding another toggle ahead of it there would change the match.
                return Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter>(@"AdditionalContentElement").Find.ByType<RadToggleButton>();
            }
        }

        /// <summary>
        /// Returns the outermost container of controls inside Settings Home Tab of Settings Pane.
        /// </summary>
        public FrameworkElement SettingsPaneHomeControl
        {
            get
            {
                // Tab containers are located by XamlTag, so they are found only while that tab's
                // content is present in the tree.
                return SettingsPaneTabControl.Find.ByExpression(new XamlFindExpression(@"XamlTag=SettingsPaneHomeControl"));
            }
        }

        /// <summary>
        /// Returns the RadRadioButton for General Tab button inside Settings Home Tab of Settings Pane.
        /// </summary>
        public RadRadioButton GeneralTabButton
        {
            get
            {
                return SettingsPaneViewContent.Find.ByName<RadRadioButton>(@"generalTabButton");
            }
        }

        /// <summary>
        /// Returns the RadRadioButton for Arrange Tab button inside Settings Home Tab of Settings Pane..
        /// </summary>
        public RadRadioButton ArrangeTabButton
        {
            get
            {
                return SettingsPaneViewContent.Find.ByName<RadRadioButton>(@"arrangeTabButton");
            }
        }

        /// <summary>
        /// Returns list of all RadGeometryButton inside Settings Home Tab of Settings Pane.
        /// </summary>
        public IList<RadGeometryButton> HomeTabGeometryButtons
        {
            get
            {
                // The search covers the whole pane, not only the Home tab, so geometry buttons
                // from other tabs are counted too.
                return Find.AllByType<RadGeometryButton>();
            }
        }

        /// <summary>
        /// Returns the outermost container of controls inside Settings Size Tab of Settings Pane.
        /// </summary>
        public FrameworkElement SettingsPaneSizeControl
        {
            get
            {
                return SettingsPaneTabControl.Find.ByExpression(new XamlFindExpression(@"XamlTag=SettingsPaneSizeControl"));
            }
        }

        /// <summary>
        /// Returns list of all RadNumericUpDown inside Settings Size Tab of Settings Pane.
        /// </summary>
        public IList<RadNumericUpDown> SizeTabNumericUpDownButtons
        {
            get
            {
                // Searched from the tab control, so numeric inputs on other loaded tabs, such as
                // stroke thickness, are also returned.
                return SettingsPaneTabControl.Find.AllByType<RadNumericUpDown>();
            }
        }

        /// <summary>
        /// Returns the outermost container of controls inside Settings Text Tab of Settings Pane.
        /// </summary>
        public FrameworkElement SettingsPaneTextControl
        {
            get
            {
                return SettingsPaneTabControl.Find.ByExpression(new XamlFindExpression(@"XamlTag=SettingsPaneTextControl"));
            }
        }

        /// <summary>
        /// Returns the textbox for editing Text of text tab inside Settings Text Tab of Settings Pane.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBox TextTabTextEditor
        {
            get
            {
                return SettingsPaneTextControl.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBox>();
            }
        }

        /// <summary>
        /// Returns the RadComboBox for font family of text tab inside Settings Text Tab of Settings Pane.
        /// </summary>
        public RadComboBox TextTabFontFamilyButton
        {
            get
            {
                // Font family and font size depend on the order of combo boxes in the text tab:
                // index 0 is font family and index 1 is font size. An empty or short list throws.
                return SettingsPaneTextControl.Find.AllByType<RadComboBox>()[0];
            }
        }

        /// <summary>
        /// Returns the RadComboBox for font size of text tab inside Settings Text Tab of Settings Pane.
        /// </summary>
        public RadComboBox TextTabFontSizeButton
        {
            get
            {
                return SettingsPaneTextControl.Find.AllByType<RadComboBox>()[1];
            }
        }

        /// <summary>
        /// Returns the RadToggleButton for bold button of text tab inside Settings Text Tab of Settings Pane.
        /// </summary>
        public RadToggleButton TextTabBoldButton
        {
            get
            {
                // Bold and italic are picked by position 2 and 3 among toggle buttons in the text
                // tab, so at least four toggles must exist; reordering the template breaks these.
                return SettingsPaneTextControl.Find.AllByType<RadToggleButton>()[2];
            }
        }

        /// <summary>
        /// Returns the RadToggleButton for italic button of text tab inside Settings Text Tab of Settings Pane.
        /// </summary>
        public RadToggleButton TextTabItalicButton
        {
            get
            {
                return SettingsPaneTextControl.Find.AllByType<RadToggleButton>()[3];
            }
        }

        /// <summary>
        /// Returns the list for text color of the items under text tab inside Settings Text Tab of Settings Pane.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.ListBox TextTabTextColorList
        {
            get
            {
                // The first ListBox in the text container is taken to be the colour list.
                return SettingsPaneTextControl.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.ListBox>();
            }
        }

        /// <summary>
        /// Returns the list for text color items of text tab inside Settings Text Tab of Settings Pane.
        /// </summary>
        public IList<ArtOfTest.WebAii.Controls.Xaml.Wpf.ListBoxItem> TextTabTextColorListItems
        {
            get
            {
                return TextTabTextColorList.Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.ListBoxItem>();
            }
        }

        /// <summary>
        /// Returns the outermost container of controls inside Settings Style Tab of Settings Pane.
        /// </summary>
        public FrameworkElement SettingsPaneStyleControl
        {
            get
            {
                return SettingsPaneTabControl.Find.ByExpression(new XamlFindExpression(@"XamlTag=SettingsPaneStyleControl"));
            }
        }

        /// <summary>
        /// Returns the RadRadioButton for Color Tab Button inside Styles Tab of Settings pane.
        /// </summary>
        public RadRadioButton ColorTabButton
        {
            get
            {
                return SettingsPaneStyleControl.Find.ByName<RadRadioButton>("ColorTabButton");
            }
        }

        /// <summary>
        /// Returns the RadRadioButton for Geometry Tab Button inside Styles Tab of Settings pane.
        /// </summary>
        public RadRadioButton GeometryTabButton
        {
            get
            {
                return SettingsPaneStyleControl.Find.ByName<RadRadioButton>("GeometryTabButton");
            }
        }

        /// <summary>
        /// Returns the RadRadioButton for Connection Type Tab Button inside Styles Tab of Settings pane.
        /// </summary>
        public RadRadioButton ConnectionTypeTabButton
        {
            get
            {
                return SettingsPaneStyleControl.Find.ByName<RadRadioButton>("ConnectionTypeTabButton");
            }
        }

        /// <summary>
        /// Returns the RadRadioButton for Connection Type Polyline button inside Styles Tab of Settings pane.
        /// </summary>
        public RadRadioButton ConnectionTypePolylineButton
        {
            get
            {
                // Indices 3 to 5 assume the three style-tab radio buttons (colour, geometry,
                // connection type) come first, followed by polyline, spline and bezier in that
                // order; fewer than six buttons throws.
                return SettingsPaneStyleControl.Find.AllByType<RadRadioButton>()[3];
            }
        }

        /// <summary>
        /// Returns the RadRadioButton for Connection Type Spline button inside Styles Tab of Settings pane.
        /// </summary>
        public RadRadioButton ConnectionTypeSplineButton
        {
            get
            {
                return SettingsPaneStyleControl.Find.AllByType<RadRadioButton>()[4];
            }
        }

        /// <summary>
        /// Returns the RadRadioButton for Connection Type Bizier button inside Styles Tab of Settings pane.
        /// </summary>
        public RadRadioButton ConnectionTypeBezierButton
        {
            get
            {
                return SettingsPaneStyleControl.Find.AllByType<RadRadioButton>()[5];
            }
        }

        /// <summary>
        /// Returns the RadTabControl for Color subtab inside Styles Tab of Settings pane.
        /// </summary>
        public RadTabControl ColorSubTab
        {
            get
            {
                // This takes the first RadTabControl under the content border, which is the colour
                // subtab only while the Style tab is showing.
                return SettingsPaneViewContent.Find.ByType<RadTabControl>();
            }
        }

        /// <summary>
        /// Returns the items of ColorSubtab inside Styles Tab of Settings pane.
        /// </summary>
        public IList<RadTabItem> ColorSubTabItems
        {
            get
            {
                return ColorSubTab.Find.AllByType<RadTabItem>();
            }
        }

        /// <summary>
        /// Returns slider for color opacity inside Styles Tab of Settings pane.
        /// </summary>
        public RadSlider ColorSubTabOpacitySlider
        {
            get
            {
                // The opacity slider is looked up by name across the whole content border, not
                // only inside the colour subtab.
                return SettingsPaneViewContent.Find.ByName<RadSlider>("OpacitySlider");
            }
        }

        /// <summary>
        /// Returns ListBox for Colors and Gradients under Style Tab for Colors subtab.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.ListBox StyleTabColorsGradientsList
        {
            get
            {
                // The first ListBox inside the style container is taken as the colours and
                // gradients list.
                return SettingsPaneStyleControl.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.ListBox>();
            }
        }

        /// <summary>
        /// Returns items of ListBox for Colors and Gradients under Style Tab for Colors subtab.
        /// </summary>
        public IList<ArtOfTest.WebAii.Controls.Xaml.Wpf.ListBoxItem> StyleTabColorsListItems
        {
            get
            {
                return StyleTabColorsGradientsList.Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.ListBoxItem>();
            }
        }

        /// <summary>
        /// Returns RadNumericUpDown for Geometry Tab StrokeThickness of Settings pane.
        /// </summary>
        public RadNumericUpDown GeometrySubTabStrokeThicknessButton
        {
            get
            {
                // The first matching control in the style container is returned, so this depends
                // on the geometry subtab holding the only or first one of that type.
                return SettingsPaneStyleControl.Find.ByType<RadNumericUpDown>();
            }
        }

        /// <summary>
        /// Returns the RadComboBox for Stroke Dash Array in Geometry subtab Button inside Styles Tab of Settings pane.
        /// </summary>
        public RadComboBox GeometrySubTabStrokeDashArrayButton
        {
            get
            {
                return SettingsPaneStyleControl.Find.ByType<RadComboBox>();
            }
        }
    }
}
