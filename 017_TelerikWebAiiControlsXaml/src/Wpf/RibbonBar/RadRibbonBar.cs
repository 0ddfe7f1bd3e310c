/*
 * WPF version of the ribbon bar wrapper. The title, quick access toolbar and tab control are
 * reached through the element named TitleAligner: the first two are searched inside it, and the
 * tab control is searched in the Grid that directly follows it. The help button is then found in
 * the StackPanel after the tab control, so a missing link anywhere in that chain gives null. One
 * cached group list is built from the active content host and is cleared by SelectTab and
 * AssignReference.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf.RibbonBar
{
    /// <summary>
    /// Represents a control of type RadRibbonBar.
    /// </summary>
    public class RadRibbonBar : ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl, IRadRibbonBar
    {
        /// <summary>
        /// Group cache; null means it is rebuilt on the next read of RibbonGroupElements.
        /// </summary>
        private IList<IRadRibbonGroup> groups;

        public IWindowTitle WindowTitle
        {
            get
            {
                var titleAligner = TitleAligner;
                if (titleAligner != null)
                {
                    return titleAligner.Find.ByName<WindowTitle>("PART_ActualWindowTitle");
                }
                return null;
            }
        }

        public IQuickAccessToolBar QuickAccessToolBar
        {
            get
            {
                var titleAligner = TitleAligner;
                if (titleAligner != null)
                {
                    return titleAligner.Find.ByType<QuickAccessToolBar>();
                }
                return null;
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
                var titleAligner = TitleAligner;
                if (titleAligner != null)
                {
                    // The tab control sits in the Grid right after TitleAligner, not inside it, so
                    // the search moves to that sibling first.
                    var ribbonContent = titleAligner.NextSibling<ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid>();
                    if (ribbonContent != null)
                    {
                        return ribbonContent.Find.ByName<RadTabControl>("TabControl");
                    }
                    return null;
                }
                return null;
            }
        }

        public FrameworkElement HelpButtonElement
        {
            get
            {
                var tabControl = TabControl;
                if (tabControl != null)
                {
                    var ribbonContent = tabControl.NextSibling<ArtOfTest.WebAii.Controls.Xaml.Wpf.StackPanel>();
                    if (ribbonContent != null)
                    {
                        return ribbonContent.Find.ByName<RadRibbonButton>("HelpButton");
                    }
                    return null;
                }
                return null;
            }
        }

        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Border TabContentHost
        {
            get
            {
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Border>("TabContentHost");
            }
        }

        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Popup TabContentPopup
        {
            get
            {
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Popup>("TabContentPopup");
            }
        }

        public bool IsMinimized
        {
            get
            {
                // TabContentHost must be found, because its ComputedVisibility is read directly.
                // Collapsed counts as minimized, and any other visibility does not.
                return TabContentHost.ComputedVisibility == ArtOfTest.WebAii.Silverlight.UI.Visibility.Collapsed;
            }
        }

        public IList<IRadRibbonGroup> RibbonGroupElements
        {
            get
            {
                // Cached after the first read, until SelectTab or AssignReference clears it.
                if (groups == null)
                {
                    // The list is stored before the search, so a missing host or TabPanel caches
                    // an empty list until the cache is cleared.
                    groups = new List<IRadRibbonGroup>();
                    var contentHost = ActiveContentHost;
                    if (contentHost != null)
                    {
                        var tabPanel = contentHost.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.TabPanel>();
                        if (tabPanel != null)
                        {
                            foreach (FrameworkElement fe in tabPanel.Children)
                            {
                                // The match is case-sensitive on the lowercase tag. For example,
                                // four children of which two carry the tag give a two-item list in
                                // child order, each cast to this namespace's RadRibbonGroup.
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
                // An open popup is searched in preference to the Border host. The host may itself
                // be null, and then the group list stays empty.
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
            // The base class takes the new reference first, and then the cache built under the old
            // one is dropped.
            base.AssignReference(reference);

            groups = null;
        }

        public void ToggleApplicationMenu()
        {
            ApplicationButtonElement.User.Click();
        }

        public void SelectTab(int index)
        {
            // The tab is clicked, then the bar is refreshed, then the cache is cleared, so the
            // next RibbonGroupElements read searches the newly selected tab's content. The index
            // is zero-based.
            TabControl.TabItemElements[index].Click();
            base.Refresh();
            groups = null;
        }
    }
}
