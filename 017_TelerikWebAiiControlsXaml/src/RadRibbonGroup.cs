using System;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using Silverlight = ArtOfTest.WebAii.Silverlight;
using UI = ArtOfTest.WebAii.Silverlight.UI;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wraps one ribbon group in the visual tree. Each child list is built on first read and then
    /// cached, so elements added to the group later are not seen by this instance.
    /// </summary>
    public class RadRibbonGroup : ArtOfTest.WebAii.Silverlight.UI.ItemsControl, IRadRibbonViewGroup
    {
        private IList<IRadRibbonViewSplitButton> splitbuttons;
        private IList<IRadRIbbonViewButton> ribbonbuttons;
        private IList<IRadButtonGroup> buttongroups;
        private IList<IRadRibbonComboBox> ribboncombos;
        private IList<IRadRibbonViewGallery> ribbongalleries;

        #region Properties
        private static AutomationProperty VariantProperty = new AutomationProperty("Variant", typeof(string));

        /// <summary>
        /// Gets the <see cref="RadRibbonView"/> group variant.
        /// <returns>A string the variant name.</returns>
        /// </summary>
        public string Variant
        {
            get
            {

                // This throws if the property reads back null, because ToString is called on the
                // result.
                return GetProperty(VariantProperty).ToString();

            }
        }

        /// <summary>
        /// Gets the default header of the group.
        /// <returns>A string with the default tray text.</returns>
        /// </summary>
        public string TrayText
        {
            get
            {
                // This throws when the "Tray" grid or its TextBlock is absent, for example before
                // the template is applied.
                var item = this.Find.ByName<Silverlight.UI.Grid>("Tray").Find.ByType<Silverlight.UI.TextBlock>();
                return item.Text;
            }
        }

        /// <summary>
        /// Returns the wrap panel of the group.
        /// <returns>AutomationElement of the strip panel</returns>
        /// </summary>
        public Silverlight.FrameworkElement StripPanel
        {
            get
            {
                return this.Find.ByType("StripPanel");
            }
        }

        /// <summary>
        /// Gets a list of all splitbuttons which are in the group.
        /// <returns>return list with all spltbuttons</returns>
        /// </summary>
        public IList<IRadRibbonViewSplitButton> RadRibbonSplitButtons
        {
            get
            {
                // The list is built only once. An empty result is cached too, so a read made
                // before the group has rendered stays empty.
                if (splitbuttons == null)
                {
                    splitbuttons = new List<IRadRibbonViewSplitButton>();
                    // Split buttons are looked for both in the main buttons panel and in the
                    // collapsible panel. A group can show either or both, depending on how it is
                    // laid out.
                    Silverlight.FrameworkElement panel = this.RibbonButtonsPanel;
                    Silverlight.FrameworkElement collpanel = this.RadCollapsiblePanel;
                    if (panel != null)
                        foreach (var item in panel.Children)
                        {

                            // The tag match is exact and case-sensitive. A child whose tag differs
                            // only in case is skipped.
                            if ("radribbonsplitbutton".Equals(item.XamlTag))
                            {

                                splitbuttons.Add(item.CastAs<IRadRibbonViewSplitButton>());
                            }
                        }
                    if (collpanel != null)
                        foreach (var item in collpanel.Children)
                        {
                            if ("radribbonsplitbutton".Equals(item.XamlTag))
                            {
                                splitbuttons.Add(item.CastAs<IRadRibbonViewSplitButton>());
                            }
                        }
                }
                return splitbuttons;
            }
        }

        /// <summary>
        /// Gets a list of all buttons in the group.
        /// <returns>return list with all buttons in the group</returns>
        /// </summary>
        public IList<IRadRIbbonViewButton> RadRibbonButtons
        {
            get
            {
                // This returns the same cached list as the other branch. The first return only
                // ends the getter early.
                if (ribbonbuttons == null)
                {
                    ribbonbuttons = new List<IRadRIbbonViewButton>();
                    // Only the first StackPanel directly inside the buttons panel is searched.
                    // Buttons in any other child of the panel are not collected. When no such
                    // panel exists, this part of the search is skipped.
                    Silverlight.FrameworkElement panel = this.RibbonButtonsPanel?.Children.FirstOrDefault(c=>c.XamlTag.ToLower()=="stackpanel");
                    Silverlight.FrameworkElement collpanel = this.RadCollapsiblePanel;
                    if (panel != null)
                        foreach (var item in panel.Children)
                        {
                            // Only items tagged "radribbonbutton" are kept, so split buttons and
                            // galleries in the same panel stay out of this list.
                            if ("radribbonbutton".Equals(item.XamlTag))
                            {
                                ribbonbuttons.Add(item.CastAs<IRadRIbbonViewButton>());
                            }
                        }
                  
                    if (collpanel != null)
                        foreach (var item in collpanel.Children)
                        {
                            if ("radribbonbutton".Equals(item.XamlTag))
                            {
                                ribbonbuttons.Add(item.CastAs<IRadRIbbonViewButton>());
                            }
                        }
                    return ribbonbuttons;
                }
                return ribbonbuttons;
            }
        }

        /// <summary>
        /// Gets a list of all button groups.
        /// <returns>return list with all button groups</returns>
        /// </summary>
        public IList<IRadButtonGroup> RadButtonGroups
        {
            get
            {
                if (buttongroups == null)
                {
                    buttongroups = new List<IRadButtonGroup>();
                    // Button groups are searched in the ordered wrap panel only, not in the
                    // collapsible panel.
                    Silverlight.FrameworkElement panel = this.RadOrderedWrapPanel;
                    if (panel != null)
                        foreach (var item in panel.Children)
                        {
                            if ("radbuttongroup".Equals(item.XamlTag))
                            {
                                buttongroups.Add(item.CastAs<IRadButtonGroup>());
                            }
                        }
                }
                return buttongroups;
            }
        }

        /// <summary>
        /// Gets a list of all combobox objects which are contained in the ribbongroup.
        /// <returns>Returns list with combos.</returns>
        /// </summary>
        public IList<IRadRibbonComboBox> RadRibbonComboBoxes
        {
            get
            {
                if (ribboncombos == null)
                {
                    ribboncombos = new List<IRadRibbonComboBox>();
                    // Like RadRibbonButtons, only the first StackPanel child is scanned. A group
                    // with no ordered wrap panel skips this part of the search.
                    Silverlight.FrameworkElement panel = this.RadOrderedWrapPanel?.Children.FirstOrDefault(c=>c.XamlTag.ToLower()=="stackpanel");
                    Silverlight.FrameworkElement collpanel = this.RadCollapsiblePanel;
                    if (panel != null)
                        foreach (var item in panel.Children)
                        {
                            if ("radribboncombobox".Equals(item.XamlTag))
                            {
                                ribboncombos.Add(item.CastAs<IRadRibbonComboBox>());
                            }
                        }
                    if (collpanel != null)
                        foreach (var item in collpanel.Children)
                        {
                            if ("radribboncombobox".Equals(item.XamlTag))
                            {
                                ribboncombos.Add(item.CastAs<IRadRibbonComboBox>());
                            }
                        }
                }
                return ribboncombos;
            }

        }

        /// <summary>
        /// Gets a list of all viewgallery objects which are defined in the ribbongroup.
        /// <returns>return list with viewgallery objects.</returns>
        /// </summary>
        public IList<IRadRibbonViewGallery> RadRibbonViewGalleries
        {
            get
            {
                if (ribbongalleries == null)
                {
                    ribbongalleries = new List<IRadRibbonViewGallery>();
                    // Galleries are taken from the top-level children of the buttons panel only.
                    // The collapsible panel is not searched.
                    Silverlight.FrameworkElement panel = this.RibbonButtonsPanel;
                    if (panel != null)
                        foreach (var item in panel.Children)
                        {
                            if ("radribbongallery".Equals(item.XamlTag))
                            {
                                ribbongalleries.Add(item.CastAs<IRadRibbonViewGallery>());
                            }
                        }
                }
                return ribbongalleries;
            }
        }
        /// <summary>
        /// Gets the panel which holds the ribbonbuttons.
        /// </summary>
        private Silverlight.FrameworkElement RibbonButtonsPanel
        {
            // Both the search result and the first match found are used. A group holding nested
            // panels of the same type resolves to the first one in search order.
            get { return this.Find.AllByType("RibbonButtonsPanel").FirstOrDefault(); }
        }

        /// <summary>
        /// Gets the panel which holds the controlcontrols.
        /// </summary>
        private Silverlight.FrameworkElement RadOrderedWrapPanel
        {
            get { return this.Find.AllByType("RadOrderedWrapPanel").FirstOrDefault(); }
        }

        /// <summary>
        /// Gets the collapse panel.
        /// </summary>
        private Silverlight.FrameworkElement RadCollapsiblePanel
        {
            get
            {
                return this.Find.AllByType("RadCollapsiblePanel").FirstOrDefault();

            }
        }

        #region IRadRibbonViewGroup Members
        /// <summary>
        /// Gets the dialog launcher (if one presents).
        /// </summary>
        public IRadRIbbonViewButton DialogLauncherButton
        {
            get
            {
                // Returns null when the group shows no dialog launcher. Callers have to check
                // before clicking.
                return this.Find.ByName<IRadRIbbonViewButton>("DialogLauncher");
            }
        }
        #endregion
        #endregion Properties
    }
}
