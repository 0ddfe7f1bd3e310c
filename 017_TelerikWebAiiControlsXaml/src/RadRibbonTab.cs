using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;
using Silverlight = ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wraps one ribbon tab. Header text and colours are read from named template parts, so a
    /// restyled template with different part names breaks these getters.
    /// </summary>
    public class RadRibbonTab : ContentControl, IRadRibbonTab
    {
        private static AutomationProperty isContextualTabVisibleProperty = new AutomationProperty("IsContextualTabVisible", typeof(bool));
        private static AutomationProperty contextualGroupNameProperty = new AutomationProperty("ContextualGroupName", typeof(string));
        private static AutomationProperty isSelectedProperty = new AutomationProperty("IsSelected", typeof(bool));

        #region Properties
        /// <summary>
        /// Gets whether the RadRibbonTab is selected.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetProperty(isSelectedProperty); }
            set { this.SetProperty(isSelectedProperty, value); }
        }

        /// <summary>
        /// Gets the header of the tab.
        /// </summary>
        public string TabText
        {
            get
            {
                var item = this.Find.ByName<Silverlight.UI.ContentControl>("HeaderElement").Find.ByType<Silverlight.UI.TextBlock>();
                // An empty string is returned when the header holds no TextBlock. The ByName
                // lookup above still has to succeed first.
                if (item == null) return String.Empty;
                
                return item.Text;
                
            }
        }

        /// <summary>
        /// Gets the color of the header text.
        /// </summary>
        public IColor TextColor
        {
            get
            {
                // Unlike TabText, there is no null check here, so a header without a TextBlock
                // throws.
                var headerObject = this.Find.ByName<Silverlight.UI.ContentControl>("HeaderElement").Find.ByType<Silverlight.UI.TextBlock>();

                var colorObject = headerObject.Foreground as Silverlight.UI.SolidColorBrush;
                // Null is returned when the foreground is not a solid brush, for example a
                // gradient. Callers must allow for a null colour.
                return colorObject==null? null : colorObject.Color;
            }
        }

        /// <summary>
        /// Gets the border color of the tab when selected.
        /// </summary>
        public IColor SelectedBorderBrushColor
        {
            get
            {
                // The "Background_Selected" border carries the selected look, and
                // "Background_Over" carries the hover look. A null result means a non-solid brush,
                // not a missing border; a missing border throws.
                var colorObject = this.Find.ByName<Silverlight.UI.Border>("Background_Selected").BorderBrush as Silverlight.UI.SolidColorBrush;
                return colorObject==null? null : colorObject.Color;
            }
        }

        /// <summary>
        /// Gets the border opacity of the tab when selected.
        /// </summary>
        public double SelectedBorderBrushOpacity
        {
            get
            {

                return this.Find.ByName<Silverlight.UI.Border>("Background_Selected").Opacity;
            }
        }

        /// <summary>
        /// Gets the visibility of the border of the tab when selected.
        /// </summary>
        public Visibility SelectedBorderBrushVisibility
        {
            get
            {

                return this.Find.ByName<Silverlight.UI.Border>("Background_Selected").Visibility;
            }
        }

        /// <summary>
        /// Gets the border color of the tab when mouse hover happens.
        /// </summary>
        public IColor HoveredBorderBrushColor
        {
            get
            {
                var colorObject = this.Find.ByName<Silverlight.UI.Border>("Background_Over").BorderBrush as Silverlight.UI.SolidColorBrush;
                return colorObject==null ? null : colorObject.Color;
            }
        }

        /// <summary>
        /// Gets an opacity of the tab when mouse hover happens.
        /// </summary>
        public double HoveredBorderBrushOpacity
        {
            get
            {

                return this.Find.ByName<Silverlight.UI.Border>("Background_Over").Opacity;
            }
        }

        /// <summary>
        /// Gets the visibility of the border of the tab when hovered.
        /// </summary>
        public Visibility HoveredBorderBrushVisibility
        {
            get
            {

                return this.Find.ByName<Silverlight.UI.Border>("Background_Over").Visibility;
            }
        }

        /// <summary>
        /// Return the index of the tab.
        /// </summary>
        public int ItemIndex
        {
            get {

                // This is the index among siblings with the same tag, not the view's
                // SelectedIndex. The two can differ when other elements sit in the strip.
                return this.AbsoluteSiblingTagIndex;
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Clicks the tab header.
        /// </summary>
        public void Click()
        {
            // The ribbon view is refreshed after the click. Selecting a tab swaps the visible
            // groups, so the cached tree would otherwise be stale.
            this.User.Click();
          
            Parent<IRadRibbonView>().Refresh();
           
        }
        #endregion Methods

        #region Contextual
        /// <summary>
        /// Gets the contextual group of the tab.
        /// </summary>
        public string ContextualGroupName
        {
            get
            {
                return (string)GetProperty(contextualGroupNameProperty);
            }
            set
            {
                SetProperty(contextualGroupNameProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the contextual group of the tab is visible.
        /// </summary>
        public bool IsContextualTabVisible
        {
            get
            {
                return (bool)GetProperty(isContextualTabVisibleProperty);
            }
            set
            {
                SetProperty(isContextualTabVisibleProperty, value);
            }
        }
        #endregion Contextual
    }

    /// <summary>
    /// Tabs and groups are cached on first read and cleared only when AssignReference runs. Call
    /// Refresh on the view after any change to its layout before reading them again.
    /// </summary>
    public class RadRibbonView : Silverlight.UI.ItemsControl, IRadRibbonView
    {
        private static AutomationProperty selectedIndexProperty = new AutomationProperty("SelectedIndex", typeof(int));
        private static AutomationProperty isMinimizedProperty = new AutomationProperty("IsMinimized", typeof(bool));
        private static AutomationProperty isBackstageOpenProperty = new AutomationProperty("IsBackstageOpen", typeof(bool));
        private static AutomationProperty isApplicationMenuOpenProperty = new AutomationProperty("IsApplicationMenuOpen", typeof(bool));

        private IList<IRadRibbonTab> tabs;
        private IList<IRadRibbonViewGroup> groups;

        #region Properties
       /// <summary>
       /// Gets a list of all ribbontabs containing ribbongroups (and objects).
       /// </summary>
        public IList<IRadRibbonTab> RadRibbonTabs
        {
            get
            {
                if (tabs == null)
                {
                    tabs = new List<IRadRibbonTab>();
                    var panel = this.RibbonTabStripPanel;
                    if (panel != null)
                        foreach (var item in panel.Children)
                        {
                            // Only "radribbontab" children are collected, so other items in the
                            // strip panel (see RibbonTabStripPanel) are skipped.
                            if ("radribbontab".Equals(item.XamlTag))
                            {
                                tabs.Add(item.CastAs<IRadRibbonTab>());
                            }
                        }
                }
                return tabs;
            }
        }

       /// <summary>
        /// Gets a list of all ribbongroups.
       /// </summary>
        public IList<IRadRibbonViewGroup> RadRibbonViewGroups
        {
            get
            {
                if (groups == null)
                {
                    // Groups come from the panel currently shown. This reflects the tab that was
                    // selected when the list was first built.
                    groups = new List<IRadRibbonViewGroup>();
                    var panel = this.RibbonGroupsPanel;
                    if (panel != null)
                        foreach (var item in panel.Children)
                        {
                            if ("radribbongroup".Equals(item.XamlTag))
                            {
                                groups.Add(item.CastAs<IRadRibbonViewGroup>());
                            }
                        }
                }
                return groups;
            }
        }

        /// <summary>
        /// Gets the main panel which holds the single groups.
        /// </summary>
        private Silverlight.FrameworkElement RibbonGroupsPanel
        {
            get {return this.Find.AllByType("RibbonGroupsPanel").FirstOrDefault(); }
        }

        /// <summary>
        /// Gets the backstage content.
        /// <returns>Returns the configured RadRibbonBackstage object.</returns>
        /// </summary>
        public IRadRibbonBackstage RadRibbonBackstage
        {
            get
            {

                // The backstage popup has to be found first. If it is missing, this throws rather
                // than returning null.
                return BackstagePopup.Find.ByType<RadRibbonBackstage>();
            }
        }

        /// <summary>
        /// Gets the Tab panel.
        /// <returns>Returns the Panel which holds the ribbontabs and the group button.</returns>
        /// </summary>
        private Silverlight.FrameworkElement RibbonTabStripPanel
        {
            get
            {
                return this.Find.AllByType("RibbonTabStripPanel").FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the TopGrid.
        /// <returns>Returns the Panel which holds the titlebar and all tabs.</returns>
        /// </summary>
        private Silverlight.FrameworkElement TopGrid
        {
            get
            {
                return this.Find.ByName<Silverlight.UI.Grid>("TopGrid");
            }
           
        }

        /// <summary>
        /// Gets the default index which will be a selected on load.
        /// </summary>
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

        /// <summary>
        /// Gets if the ribbon should be collapsed on load.
        /// </summary>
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

        /// <summary>
        /// Gets whether the backstage visibility or not.
        /// </summary>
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

        /// <summary>
        /// Gets the tab content popup.
        /// </summary>
        public Silverlight.UI.Popup TabContentPopup
        {
            get
            {
                return this.Find.ByName<Silverlight.UI.Popup>("TabContentPopup");
            }
        }

        /// <summary>
        /// Gets the backstage popup.
        /// </summary>
        public Silverlight.UI.Popup BackstagePopup
        {
            get
            {
                return this.Find.ByName<Silverlight.UI.Popup>("BackstagePopup");
            }
        }

        private Silverlight.FrameworkElement RibbonTitleBarPanel
        {
            get
            {
                // The type name must match the element's type name exactly as it appears in the
                // visual tree.
                return TopGrid.Find.ByType("RibbonTitleBarPanel");
            }
        }

        /// <summary>
        /// Gets the title bar text.
        /// </summary>
        public string WindowTitle
        {
            get
            {
                // This throws if the title bar panel or the WindowTitle element is missing.
                return RibbonTitleBarPanel.Find.ByType("WindowTitle").TextBlockContent;
            }
        }
        #endregion Properties

        #region Overides

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Cached lists are dropped when the automation reference is reassigned, for example on
            // refresh. The next read then rebuilds them from the new tree.
            tabs = null;
            groups = null;
        }
        #endregion

        public Silverlight.FrameworkElement ApplicationButton
        {
            get
            {
                return this.Find.ByType("RadRibbonApplicationDropDownButton");
            }
        }

        public RadRibbonToggleButton MinimizeButton
        {
            get
            {
                return this.Find.ByName<RadRibbonToggleButton>("MinimizeButton");
            }
        }


        /// <summary>
        /// Gets the help button.
        /// </summary>
        public RadRibbonButton HelpButton
        {
            get
            {
                return this.Find.ByName<RadRibbonButton>("HelpButton");
            }
        }
    }

    public class RadRichTextBoxRibbonUI : RadRibbonView
    {

    }
}
