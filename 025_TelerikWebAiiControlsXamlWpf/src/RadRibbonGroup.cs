/*
 * Wraps a ribbon group so tests can read its variant and tray text and collect the buttons, split
 * buttons, button groups, combo boxes and galleries inside it. Each collection is built on first
 * access by scanning direct children of specific inner panels and matching the XAML tag
 * case-sensitively. The result is then cached in a field for the life of the wrapper. Most lookups
 * take items from a primary panel first and then from the collapsible panel. Button groups and
 * galleries come from one panel only. The private panel properties repeat their search each time
 * they are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Grid = ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid;
using TextBlock = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock;
using ItemsControl = ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadRibbonGroup : ItemsControl, IRadRibbonViewGroup
    {
        #region Fields

        private static AutomationProperty VariantProperty = new AutomationProperty("Variant", typeof (string));
        /// <summary>
        /// Each of these caches starts null and is filled by its property on first read. A cached
        /// list, even an empty one, is never rebuilt.
        /// </summary>
        private IList<IRadRibbonViewSplitButton> splitbuttons;
        private IList<IRadRIbbonViewButton> ribbonbuttons;
        private IList<IRadButtonGroup> buttongroups;
        private IList<IRadRibbonComboBox> ribboncombos;
        private IList<IRadRibbonViewGallery> ribbongalleries;

        #endregion

        #region Properties

        public string Variant
        {
            get { return GetProperty(VariantProperty).ToString(); }
        }

        public string TrayText
        {
            // Takes the element named Tray as a Grid and returns the text of the first TextBlock
            // found beneath it.
            get { return Find.ByName<Grid>("Tray").Find.ByType<TextBlock>().Text; }
        }

        public FrameworkElement StripPanel
        {
            get { return Find.ByType("StripPanel"); }
        }

        public IList<IRadRibbonViewSplitButton> RadRibbonSplitButtons
        {
            get
            {
                // Split buttons from the buttons panel are added before those from the collapsible
                // panel, so list order follows that panel order.
                if (splitbuttons == null)
                {
                    splitbuttons = new List<IRadRibbonViewSplitButton>();
                    FrameworkElement buttonspanel = RibbonButtonsPanel;
                    FrameworkElement collapsibledpanel = RadCollapsiblePanel;
                    if (buttonspanel != null)
                    {
                        foreach (FrameworkElement child in buttonspanel.Children)
                        {
                            if ("radribbonsplitbutton".Equals(child.XamlTag))
                            {
                                splitbuttons.Add(child.CastAs<IRadRibbonViewSplitButton>());
                            }
                        }
                    }
                    // The collapsible panel is searched whether or not the buttons panel was
                    // found, so a group with only a collapsible panel still yields its split
                    // buttons.
                    if (collapsibledpanel != null)
                    {
                        foreach (FrameworkElement child in collapsibledpanel.Children)
                        {
                            if ("radribbonsplitbutton".Equals(child.XamlTag))
                            {
                                splitbuttons.Add(child.CastAs<IRadRibbonViewSplitButton>());
                            }
                        }
                    }
                }

                return splitbuttons;
            }
        }

        public IList<IRadRIbbonViewButton> RadRibbonButtons
        {
            get
            {
                if (ribbonbuttons == null)
                {
                    ribbonbuttons = new List<IRadRIbbonViewButton>();
                    // Like the split-button lookup, a group with no buttons panel skips this part
                    // of the search.
                    FrameworkElement stackpanels = RibbonButtonsPanel?.Children.FirstOrDefault(
                        (FrameworkElement c) => c.XamlTag.ToLower() == "stackpanel");
                    FrameworkElement collapsibledpanel = RadCollapsiblePanel;
                    // Only the first stack panel child of the buttons panel is searched. Buttons
                    // sitting directly in the buttons panel, or in a later stack panel, are not
                    // collected.
                    if (stackpanels != null)
                    {
                        foreach (FrameworkElement child in stackpanels.Children)
                        {
                            if ("radribbonbutton".Equals(child.XamlTag))
                            {
                                ribbonbuttons.Add(child.CastAs<IRadRIbbonViewButton>());
                            }
                        }
                    }
                    // Buttons in the collapsible panel are appended after those from the stack
                    // panel.
                    if (collapsibledpanel != null)
                    {
                        foreach (FrameworkElement child in collapsibledpanel.Children)
                        {
                            if ("radribbonbutton".Equals(child.XamlTag))
                            {
                                ribbonbuttons.Add(child.CastAs<IRadRIbbonViewButton>());
                            }
                        }
                    }
                }

                return ribbonbuttons;
            }
        }

        public IList<IRadButtonGroup> RadButtonGroups
        {
            get
            {
                if (buttongroups == null)
                {
                    buttongroups = new List<IRadButtonGroup>();
                    FrameworkElement radorderedwrappanel = RadOrderedWrapPanel;
                    // Button groups are taken only from the ordered wrap panel. The collapsible
                    // panel is not searched, unlike for the other control types.
                    if (radorderedwrappanel != null)
                    {
                        foreach (FrameworkElement child in radorderedwrappanel.Children)
                        {
                            if ("radbuttongroup".Equals(child.XamlTag))
                            {
                                buttongroups.Add(child.CastAs<IRadButtonGroup>());
                            }
                        }
                    }
                }

                return buttongroups;
            }
        }

        /// <summary>
        /// Searches the first stack panel of the ordered wrap panel, not the buttons panel, then
        /// the collapsible panel; a missing ordered wrap panel is skipped.
        /// </summary>
        public IList<IRadRibbonComboBox> RadRibbonComboBoxes
        {
            get
            {
                if (ribboncombos == null)
                {
                    ribboncombos = new List<IRadRibbonComboBox>();
                    FrameworkElement stackpanels = RadOrderedWrapPanel?.Children.FirstOrDefault(
                        (FrameworkElement c) => c.XamlTag.ToLower() == "stackpanel");
                    FrameworkElement collapsibledpanel = RadCollapsiblePanel;
                    if (stackpanels != null)
                    {
                        foreach (FrameworkElement child in stackpanels.Children)
                        {
                            if ("radribboncombobox".Equals(child.XamlTag))
                            {
                                ribboncombos.Add(child.CastAs<IRadRibbonComboBox>());
                            }
                        }
                    }
                    if (collapsibledpanel != null)
                    {
                        foreach (FrameworkElement child in collapsibledpanel.Children)
                        {
                            if ("radribboncombobox".Equals(child.XamlTag))
                            {
                                ribboncombos.Add(child.CastAs<IRadRibbonComboBox>());
                            }
                        }
                    }
                }

                return ribboncombos;
            }
        }

        public IList<IRadRibbonViewGallery> RadRibbonViewGalleries
        {
            get
            {
                if (ribbongalleries == null)
                {
                    // Galleries are taken only from direct children of the buttons panel. If that
                    // panel is absent, the cached list stays empty.
                    ribbongalleries = new List<IRadRibbonViewGallery>();
                    FrameworkElement buttonspanel = RibbonButtonsPanel;
                    if (buttonspanel != null)
                    {
                        foreach (FrameworkElement child in buttonspanel.Children)
                        {
                            if ("radribbongallery".Equals(child.XamlTag))
                            {
                                ribbongalleries.Add(child.CastAs<IRadRibbonViewGallery>());
                            }
                        }
                    }
                }

                return ribbongalleries;
            }
        }

        #endregion

        #region Properties (WebAii Testing Controls)

        /// <summary>
        /// Takes the first match of the type search, so a group whose subtree holds several such
        /// panels uses only the first. FirstOrDefault gives null when there is no match, which the
        /// callers test for.
        /// </summary>
        private FrameworkElement RibbonButtonsPanel
        {
            get { return Find.AllByType("RibbonButtonsPanel").FirstOrDefault(); }
        }

        private FrameworkElement RadOrderedWrapPanel
        {
            get { return Find.AllByType("RadOrderedWrapPanel").FirstOrDefault(); }
        }

        private FrameworkElement RadCollapsiblePanel
        {
            get
            {
                // Returns the first collapsible panel found, or null when the search finds none.
                FrameworkElement collapsiblepanel = Find.AllByType("RadCollapsiblePanel").FirstOrDefault();
                if (collapsiblepanel == null) return null;
                return collapsiblepanel;
            }
        }

        #endregion

        #region Public Properties

        public IRadRIbbonViewButton DialogLauncherButton
        {
            // Found by the element name DialogLauncher, not by type, and searched again on every
            // read.
            get { return Find.ByName<IRadRIbbonViewButton>("DialogLauncher"); }
        }

        #endregion
    }
}
