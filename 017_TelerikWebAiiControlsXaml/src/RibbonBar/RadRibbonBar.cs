/*
 * Models a ribbon bar for automation. Parts such as the application button, tab control, title,
 * quick access toolbar and content host are found by name or type inside the bar each time they
 * are read, and none of them is stored. The ribbon group lists are the exception: both are built
 * from the TabPanel of whichever content host is active, and they stay in fields until SelectTab
 * or AssignReference sets them back to null. Switching tabs any other way leaves the lists holding
 * the earlier tab's groups.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.RibbonBar
{
    /// <summary>
    /// Represents a control of type RadRibbonBar.
    /// </summary>
    public class RadRibbonBar : ItemsControl, IRadRibbonBar
    {
        [Obsolete("The property is deprecated. Please use ApplicationButtonElement instead.")]
        public RadRibbonDropDownButton ApplicationButton
        {
            get
            {
                return this.Find.ByName<RadRibbonDropDownButton>("ApplicationButton");
            }
        }

        [Obsolete("The property is deprecated. Please us HelpButtonElement instead.")]
        public RadRibbonButton HelpButton
        {
            get
            {
                // The help button sits in the StackPanel that directly follows the tab control, so
                // the search runs only inside that panel. A missing tab control or panel gives
                // null.
                var tabControl = TabControl;
                if (tabControl != null)
                {
                    var ribbonContent = tabControl.NextSibling<StackPanel>();
                    if (ribbonContent != null)
                    {
                        return ribbonContent.Find.ByName<RadRibbonButton>("HelpButton");
                    }
                    return null;
                }
                return null;
            }
        }

        [Obsolete("The property is deprecated. Please us RibbonGroupElements instead.")]
        public IList<RadRibbonGroup> RibbonGroups
        {
            get 
            { 
                // Computed once and cached, until SelectTab or AssignReference clears the cache.
                if (groups == null)
                {
                    // The list is stored before the search, so when no host or TabPanel is found
                    // an empty list is cached and returned, not null.
                    groups = new List<RadRibbonGroup>();
                    var contentHost = ActiveContentHost;
                    if (contentHost != null)
                    {
                        var tabPanel = contentHost.Find.ByType<TabPanel>();
                        if (tabPanel != null)
                        {
                            foreach (FrameworkElement fe in tabPanel.Children)
                            {
                                // The comparison is ordinal and case-sensitive, so only children
                                // whose XamlTag is exactly the lowercase "radribbongroup" are
                                // kept. For example, five children of which three carry that tag
                                // give a three-item list in child order.
                                if ("radribbongroup".Equals(fe.XamlTag))
                                {
                                    groups.Add(fe.CastAs<RadRibbonGroup>());
                                }
                            }
                        }
                    }
                }
                return groups;
            }
        }

        public WindowTitle WindowTitle
        {
            get
            {
                return this.Find.ByType<WindowTitle>();
            }
        }

        public QuickAccessToolBar QuickAccessToolBar
        {
            get
            {
                return this.Find.ByType<QuickAccessToolBar>();
            }
        }

        public IRadRibbonDropDownButton ApplicationButtonElement
        {
            get
            {
                return this.Find.ByName<RadRibbonDropDownButton>("ApplicationButton");
            }
        }

        public RadTabControl TabControl
        {
            get
            {
                return this.Find.ByName<RadTabControl>("TabControl");
            }
        }

        public FrameworkElement HelpButtonElement
        {
            get
            {
                var tabControl = TabControl;
                if (tabControl != null)
                {
                    var ribbonContent = tabControl.NextSibling<StackPanel>();
                    if (ribbonContent != null)
                    {
                        return ribbonContent.Find.ByName<RadRibbonButton>("HelpButton");
                    }
                    return null;
                }
                return null;
            }
        }

        public Border TabContentHost
        {
            get
            {
                return this.Find.ByName<Border>("TabContentHost");
            }
        }

        public Popup TabContentPopup
        {
            get
            {
                return this.Find.ByName<Popup>("TabContentPopup");
            }
        }

        public bool IsMinimized
        {
            get
            {
                // Minimized means the content Border is collapsed. The Border lookup must succeed,
                // because its visibility is read directly.
                return TabContentHost.ComputedVisibility == Visibility.Collapsed;
            }
        }

        public IList<IRadRibbonGroup> RibbonGroupElements
        {
            get
            {
                // Has its own cache, separate from RibbonGroups; both are cleared together in
                // SelectTab and AssignReference.
                if (groupElements == null)
                {
                    // Filled by the same search as RibbonGroups but typed as the interface, so a
                    // change to the filter has to be made in both loops.
                    groupElements = new List<IRadRibbonGroup>();
                    var contentHost = ActiveContentHost;
                    if (contentHost != null)
                    {
                        var tabPanel = contentHost.Find.ByType<TabPanel>();
                        if (tabPanel != null)
                        {
                            foreach (FrameworkElement fe in tabPanel.Children)
                            {
                                if ("radribbongroup".Equals(fe.XamlTag))
                                {
                                    groupElements.Add(fe.CastAs<RadRibbonGroup>());
                                }
                            }
                        }
                    }
                }
                return groupElements;
            }
        }

        private FrameworkElement TitleAligner
		{
			get
			{
                return this.Find.ByName("TitleAligner");
            }
        }

        private FrameworkElement ActiveContentHost
        {
            get
            {
                // While the popup is open it is searched instead of the Border. Otherwise the
                // Border host is returned, and that may itself be null.
                var popup = TabContentPopup;
                var host = TabContentHost;
                if (popup != null && popup.IsOpen)
                {
                    return popup;
                }
                return host;
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            // The base class takes the new reference first, and then both caches are dropped
            // because their elements were found under the previous one.
            base.AssignReference(reference);

            groupElements = null;
            groups = null;
        }

        public void ToggleApplicationMenu()
        {
            // Uses the User object's click, whereas SelectTab calls Click on the tab item
            // directly.
            ApplicationButtonElement.User.Click();
        }

        public void SelectTab(int index)
        {
            // The tab is clicked, the bar is refreshed, and only then are both caches dropped, so
            // the next group read searches the newly selected tab's content. The index is
            // zero-based into TabItemElements.
            TabControl.TabItemElements[index].Click();
            base.Refresh();
            groupElements = null;
            groups = null;
        }

        /// <summary>
        /// Cache behind RibbonGroupElements; null means it has not been built yet.
        /// </summary>
        private IList<IRadRibbonGroup> groupElements;
        /// <summary>
        /// Cache behind the obsolete RibbonGroups, kept apart because its element type is the
        /// concrete class.
        /// </summary>
        private IList<RadRibbonGroup> groups;
    }
}
