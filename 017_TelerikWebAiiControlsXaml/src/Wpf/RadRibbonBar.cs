using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Control wrapper for RadRibbonBar
    /// </summary>    
    public class RadRibbonBar : ItemsControl, IRadRibbonBar
    {
        /// <summary>
        /// Cache for RibbonGroupElements, cleared by AssignReference and on tab selection.
        /// </summary>
        private IList<IRadRibbonGroup> groups;

        /// <summary>
        /// Constructs a RadRibbonBar wrapper by passing its reference
        /// </summary>
        public RadRibbonBar()
        { }

        /// <summary>
        /// Gets the WindowTitle of RadRibbonBar
        /// </summary>
        public IWindowTitle WindowTitle
        {
            get
            {
                // In WPF the window title is found under TitleAligner by its template name, so
                // null is returned if TitleAligner is missing.
                FrameworkElement titleAligner = TitleAligner;
                if (titleAligner != null)
                {
                    return titleAligner.Find.ByName<WindowTitle>("PART_ActualWindowTitle");
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the QuickAccessToolBar of RadRibbonBar
        /// </summary>
        public IQuickAccessToolBar QuickAccessToolBar
        {
            get
            {
                FrameworkElement titleAligner = TitleAligner;
                if (titleAligner != null)
                {
                    // The first QuickAccessToolBar under TitleAligner is used.
                    return titleAligner.Find.ByType<RibbonBar.QuickAccessToolBar>();
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the ApplicationButton of RadRibbonBar
        /// </summary>
        public IRadRibbonDropDownButton ApplicationButtonElement
        {
            get
            {
                return Find.ByName<RibbonBar.RadRibbonDropDownButton>("ApplicationButton");
            }
        }

        private FrameworkElement TitleAligner
        {
            get
            {
                return Find.ByName("TitleAligner");
            }
        }

        /// <summary>
        /// Gets the TabControl of RadRibbonBar
        /// </summary>
        public RadTabControl TabControl
        {
            get
            {
                FrameworkElement titleAligner = TitleAligner;
                if (titleAligner != null)
                {
                    // The tab control sits in the Grid that follows TitleAligner. Each step
                    // returns null if its element is absent.
                    FrameworkElement grid = titleAligner.NextSibling<Grid>();
                    if (grid != null)
                    {
                        return grid.Find.ByName<RadTabControl>("TabControl");
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the HelpButton of RadRibbonBar
        /// </summary>
        public FrameworkElement HelpButtonElement
        {
            get
            {
                FrameworkElement tabControl = TabControl;
                if (tabControl != null)
                {
                    StackPanel panel = tabControl.NextSibling<StackPanel>();
                    if (panel != null)
                    {
                        return panel.Find.ByName<RadRibbonButton>("HelpButton");
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the TabContentHost of RadRibbonBar
        /// </summary>
        public Border TabContentHost
        {
            get
            {
                return Find.ByName<Border>("TabContentHost");
            }
        }

        /// <summary>
        /// Gets the TabContentPopup of RadRibbonBar
        /// </summary>
        public Popup TabContentPopup
        {
            get
            {
                return Find.ByName<Popup>("TabContentPopup");
            }
        }

        private FrameworkElement ActiveContentHost
        {
            get
            {
                // An open popup means the minimized ribbon is showing tab content there, so groups
                // are read from it instead of from the host.
                Popup popup = TabContentPopup;
                FrameworkElement content = TabContentHost;

                return popup != null && popup.IsOpen ? popup : content;
            }
        }

        /// <summary>
        /// Gets whether RadRibbonBar is minimized
        /// </summary>
        public bool IsMinimized
        {
            // Throws if TabContentHost is not found.
            get { return TabContentHost.ComputedVisibility == ArtOfTest.WebAii.Silverlight.UI.Visibility.Collapsed; }
        }

        /// <summary>
        /// Gets a list of all visible FrameworkElements of type 'RadRibbonGroup'
        /// </summary>
        public IList<IRadRibbonGroup> RibbonGroupElements
        {
            get
            {
                // Built once, until SelectTab or AssignReference resets the cache.
                if (groups == null)
                {
                    groups = new List<IRadRibbonGroup>();

                    FrameworkElement host = ActiveContentHost;
                    if (host != null)
                    {
                        FrameworkElement panel = host.Find.ByType<TabPanel>();
                        if (panel != null)
                        {
                            foreach (FrameworkElement child in panel.Children)
                            {
                                // Case-sensitive match on the lowercase tag; only direct TabPanel
                                // children are checked.
                                if ("radribbongroup".Equals(child.XamlTag))
                                {
                                    groups.Add(child.CastAs<RibbonBar.RadRibbonGroup>());
                                }
                            }
                        }
                    }
                }

                return groups;
            }
        }

        /// <summary>
        /// Updates AutomationReference associated with the class. Used to transfer AutomationReference objects that are found by AutomationObject class.
        /// ex. If you get call GetChildren then find a specific child element which you construct an instance of AutomationObject with, you will need to assign a new referecne to it using this method.
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // Dropped so that the groups are searched again under the new reference.
            groups = null;
        }

        /// <summary>
        /// Opens / closes the application menu
        /// </summary>
        public void ToggleApplicationMenu()
        {
            ApplicationButtonElement.User.Click();
        }

        /// <summary>
        /// Selects the tab specified by an index
        /// </summary>
        /// <param name="index">The index of the tab.</param>
        public void SelectTab(int index)
        {
            // TabControl may be null, and an out-of-range index throws. Refresh updates the
            // element tree after the click.
            TabControl.TabItemElements[index].Click();
            Refresh();
            groups = null;
        }
    }
}
