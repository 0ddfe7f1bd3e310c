/*
 * Wraps a ribbon control for UI automation. It exposes the ribbon's tabs, groups, backstage,
 * popups and title, plus state flags such as the selected index, minimized, and application menu
 * or backstage open. Tabs and groups are gathered lazily from the first tab-strip panel and the
 * first groups panel found in the ribbon's tree, filtered by XAML tag, and cached until
 * AssignReference binds a new element. State flags are read and written as live automation
 * properties, while popups, buttons and the title are searched for on every access.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using Grid = ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid;
using ItemsControl = ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadRibbonView : ItemsControl, IRadRibbonView
    {
        private static AutomationProperty selectedIndexProperty = new AutomationProperty("SelectedIndex", typeof(int));
        private static AutomationProperty isMinimizedProperty = new AutomationProperty("IsMinimized", typeof(bool));
        private static AutomationProperty isBackstageOpenProperty = new AutomationProperty("IsBackstageOpen", typeof(bool));
        private static AutomationProperty isApplicationMenuOpenProperty = new AutomationProperty("IsApplicationMenuOpen", typeof(bool));

        /// <summary>
        /// Caches for the tab and group wrappers; null means not yet built for the current
        /// reference.
        /// </summary>
        private IList<IRadRibbonTab> tabs;
        private IList<IRadRibbonViewGroup> groups;

        public RadRibbonView() : base() { }

        #region IRadRibbonView Members

        public IList<IRadRibbonTab> RadRibbonTabs
        {
            get
            {
                if (tabs == null)
                {
                    // The list is assigned before the panel lookup, so when no tab strip is found
                    // the cache holds an empty list. Later reads return that list without
                    // searching again until the reference changes; groups behave the same way.
                    tabs = new List<IRadRibbonTab>();
                    var tabStrip = RibbonTabStripPanel;
                    
                    if (tabStrip != null)
                    {
                        foreach (var child in tabStrip.Children)
                        {
                            // Only direct children whose XAML tag equals radribbontab are kept,
                            // using a case-sensitive comparison, so other children of the strip
                            // are skipped.
                            if ("radribbontab".Equals(child.XamlTag))
                            {
                                tabs.Add(child.CastAs<IRadRibbonTab>());
                            }
                        }
                    }
                }
                return tabs;
            }
        }

        public IList<IRadRibbonViewGroup> RadRibbonViewGroups
        {
            get
            {
                if (groups == null)
                {
                    groups = new List<IRadRibbonViewGroup>();
                    var groupsPanel = RibbonGroupsPanel;
                    if (groupsPanel != null)
                    {
                        foreach (var child in groupsPanel.Children)
                        {
                            if ("radribbongroup".Equals(child.XamlTag))
                            {
                                groups.Add(child.CastAs<IRadRibbonViewGroup>());
                            }
                        }
                    }
                }
                return groups;
            }
        }

        private FrameworkElement RibbonGroupsPanel
        {
            // Takes the first panel of this type anywhere under the ribbon, or null when there is
            // none, which the groups getter treats as having no groups.
            get { return Find.AllByType("RibbonGroupsPanel").FirstOrDefault(); }
        }

        public IRadRibbonBackstage RadRibbonBackstage
        {
            get
            {
                // Searches inside the BackstagePopup element rather than the whole ribbon.
                return BackstagePopup.Find.ByType<RadRibbonBackstage>();
            }
        }

        private FrameworkElement RibbonTabStripPanel
        {
            get { return Find.AllByType("RibbonTabStripPanel").FirstOrDefault(); }
        }

        private FrameworkElement TopGrid
        {
            get { return Find.ByName<Grid>("TopGrid"); }
        }

        public int SelectedIndex
        {
            get
            {
                return (int)GetProperty(selectedIndexProperty);
            }
            set
            {
                SetProperty(selectedIndexProperty, value);
            }
        }

        public bool IsMinimized
        {
            get
            {
                return (bool)GetProperty(isMinimizedProperty);
            }
            set
            {
                SetProperty(isMinimizedProperty, value);
            }
        }

        public bool IsApplicationMenuOpen
        {
            get
            {
                return (bool)GetProperty(isApplicationMenuOpenProperty);
            }
            set
            {
                SetProperty(isApplicationMenuOpenProperty, value);
            }
        }

        public bool IsBackstageOpen
        {
            get
            {
                return (bool)GetProperty(isBackstageOpenProperty);
            }
            set
            {
                SetProperty(isBackstageOpenProperty, value);
            }
        }

        public Popup TabContentPopup
        {
            get { return Find.ByName<Popup>("TabContentPopup"); }
        }

        public Popup BackstagePopup
        {
            get { return Find.ByName<Popup>("BackstagePopup"); }
        }

        private FrameworkElement RibbonTitleBarPanel
        {
            // Looked up under TopGrid. WindowTitle then reads the text of the WindowTitle element
            // under this panel, so TopGrid, this panel and that element must all exist for the
            // title to be read.
            get { return TopGrid.Find.ByType("RibbonTitleBarPanel"); }
        }

        public string WindowTitle
        {
            get { return RibbonTitleBarPanel.Find.ByType("WindowTitle").TextBlockContent; }
        }

        #endregion

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // force a refresh on all groups and tabs
            tabs = null;
            groups = null;
        }

        public FrameworkElement ApplicationButton
        {
            get { return Find.ByType("RadRibbonApplicationDropDownButton"); }
        }

        public RadRibbonToggleButton MinimizeButton
        {
            get { return Find.ByName<RadRibbonToggleButton>("MinimizeButton"); }
        }

        public RadRibbonButton HelpButton
        {
            get { return Find.ByName<RadRibbonButton>("HelpButton"); }
        }
    }
}
