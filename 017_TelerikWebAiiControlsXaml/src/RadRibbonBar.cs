using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using WindowTitle = Telerik.WebAii.Controls.Xaml.RibbonBar.WindowTitle;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Control wrapper for RadRibbonBar
    /// </summary>
    public class RadRibbonBar : ItemsControl, IRadRibbonBar
    {
        /// <summary>
        /// Cache for RibbonGroupElements, filled on first read and cleared by AssignReference and on
        /// tab selection; it is not rebuilt when the popup state changes.
        /// </summary>
        private IList<IRadRibbonGroup> groupElements;
        /// <summary>
        /// Separate cache for the obsolete RibbonGroups property, also cleared by AssignReference and SelectTab.
        /// </summary>
        private IList<RibbonBar.RadRibbonGroup> groups;

        /// <summary>
        /// Constructs a RadRibbonBar wrapper by passing its reference
        /// </summary>
        public RadRibbonBar()
        { }

        /// <summary>
        /// Gets the WindowTitle of RadRibbonBar
        /// </summary>
        public WindowTitle WindowTitle
        {
            get
            {
                // Searches the whole ribbon by type, so the first WindowTitle found is returned
                // wherever it sits.
                return Find.ByType<WindowTitle>();
            }
        }

        /// <summary>
        /// Gets the QuickAccessToolBar of RadRibbonBar
        /// </summary>
        public QuickAccessToolBar QuickAccessToolBar
        {
            get
            {
                return Find.ByType<QuickAccessToolBar>();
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

        /// <summary>
        /// Not read anywhere in this class.
        /// </summary>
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
                return Find.ByName<RadTabControl>("TabControl");
            }
        }

        /// <summary>
        /// Gets the HelpButton of RadRibbonBar
        /// </summary>
        public FrameworkElement HelpButtonElement
        {
            get
            {
                // The help button is looked up as a sibling StackPanel of the tab control, so it
                // returns null when either the tab control or that panel is missing.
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
                // When the ribbon is minimized, tab content is shown in a popup instead of the
                // host border, so an open popup takes precedence.
                Popup popup = TabContentPopup;
                FrameworkElement content = TabContentHost;

                // Falls back to TabContentHost when the popup is missing or closed; this may
                // itself be null.
                return popup != null && popup.IsOpen ? popup : content;
            }
        }

        /// <summary>
        /// Gets whether RadRibbonBar is minimized
        /// </summary>
        public bool IsMinimized
        {
            // Throws if TabContentHost is not found, because there is no null check.
            get { return TabContentHost.ComputedVisibility == Visibility.Collapsed; }
        }

        /// <summary>
        /// Gets a list of all visible FrameworkElements of type 'RadRibbonGroup'
        /// </summary>
        public IList<IRadRibbonGroup> RibbonGroupElements
        {
            get
            {
                // Built once and then reused, until SelectTab or AssignReference clears the cache.
                if (groupElements == null)
                {
                    groupElements = new List<IRadRibbonGroup>();

                    FrameworkElement host = ActiveContentHost;
                    if (host != null)
                    {
                        FrameworkElement panel = host.Find.ByType<TabPanel>();
                        if (panel != null)
                        {
                            // Only direct children of the TabPanel are checked, not nested
                            // elements.
                            foreach (FrameworkElement child in panel.Children)
                            {
                                // The comparison is case-sensitive and uses the lowercase tag, so
                                // only tags reported in exactly this form are kept.
                                if ("radribbongroup".Equals(child.XamlTag))
                                {
                                    groupElements.Add(child.CastAs<RibbonBar.RadRibbonGroup>());
                                }
                            }
                        }
                    }
                }

                // Never null; if the host or panel is missing, the list is empty.
                return groupElements;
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

            // Both caches belong to the old reference and must be dropped so that the next read
            // rebuilds them from the new tree.
            groupElements = null;
            groups = null;
        }

        public void ToggleApplicationMenu()
        {
            // Throws if the application button is not found.
            ApplicationButtonElement.User.Click();
        }

        public void SelectTab(int index)
        {
            // An index outside TabItemElements throws. Refresh runs after the click so that later
            // searches see the newly selected tab.
            TabControl.TabItemElements[index].Click();
            Refresh();
            groupElements = null;
            groups = null;
        }

        #region Obsolete

        /// <summary>
        /// Gets the ApplicationButton of RadRibbonBar
        /// </summary>
        [System.Obsolete("The property is deprecated. Please use ApplicationButtonElement instead.")]
        public RibbonBar.RadRibbonDropDownButton ApplicationButton
        {
            get
            {
                return Find.ByName<RibbonBar.RadRibbonDropDownButton>("ApplicationButton");
            }
        }

        /// <summary>
        /// Gets the identifier of the HelpButton of RadRibbonBar
        /// </summary>
        [System.Obsolete("The property is deprecated. Please us HelpButtonElement instead.")]
        public RadRibbonButton HelpButton
        {
            get
            {
                FrameworkElement tabControl = TabControl;
                if (tabControl != null)
                {
                    // This is the same lookup as HelpButtonElement, but it returns the concrete
                    // button type.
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
        /// Gets a list of all visible RadRibbonGroup elements
        /// </summary>		
        [System.Obsolete("The property is deprecated. Please us RibbonGroupElements instead.")]
        public IList<RibbonBar.RadRibbonGroup> RibbonGroups
        {
            get
            {
                // Cached in the same way as RibbonGroupElements, but kept separately; both are
                // cleared by SelectTab and AssignReference.
                if (groups == null)
                {
                    groups = new List<RibbonBar.RadRibbonGroup>();

                    FrameworkElement host = ActiveContentHost;
                    if (host != null)
                    {
                        FrameworkElement panel = host.Find.ByType<TabPanel>();
                        if (panel != null)
                        {
                            foreach (FrameworkElement child in panel.Children)
                            {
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
        #endregion
    }
}
