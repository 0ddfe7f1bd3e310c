using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using System.Drawing;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadTabControl.
    /// </summary>
    public class RadTabControl : ItemsControl, IRadTabControl
    {
        #region Fields

        /// <summary>
        /// The tab wrapper lists are cached lazily, as in the panel bar item, and are reset in
        /// AssignReference.
        /// </summary>
        private IList<RadTabItem> items = null;
        private IList<IRadTabItem> itemElements = null;

        static AutomationProperty allowDragOverTabProperty = new AutomationProperty
            ("AllowDragOverTab", typeof(System.Boolean));

        static AutomationProperty allowDragReorderProperty = new AutomationProperty
            ("AllowDragReorder", typeof(System.Boolean));

        static AutomationProperty allTabsEqualHeightProperty = new AutomationProperty
            ("AllTabsEqualHeight", typeof(System.Boolean));

        static AutomationProperty backgroundVisibilityProperty = new AutomationProperty
            ("BackgroundVisibility", typeof(ArtOfTest.WebAii.Silverlight.UI.Visibility));

        static AutomationProperty tabOrientationProperty = new AutomationProperty
            ("TabOrientation", typeof(ArtOfTest.WebAii.Silverlight.UI.Orientation));

        static AutomationProperty reorderTabRowsProperty = new AutomationProperty
            ("ReorderTabRows", typeof(System.Boolean));

        static AutomationProperty selectedIndexProperty = new AutomationProperty
            ("SelectedIndex", typeof(System.Int32));

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public RadTabControl()
        {
            // Intentionally empty - prevent compiler from exposing
            // parameterless constructor in derived classes.
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Specifies whether the tab header area can accept drag-and-drop action
        /// from a RadTabItem in another RadTabControl.
        /// </summary>
        public bool AllowDragOverTab
        {
            get
            {
                return (bool)GetProperty(allowDragOverTabProperty);
            }

            set
            {
                SetProperty(allowDragOverTabProperty, value);
            }
        }

        /// <summary>
        /// Specifies whether the order of the RadTabItem
        /// controls in the RadTabControl can be rearranged.
        /// </summary>
        public bool AllowDragReorder
        {
            get
            {
                return (bool)GetProperty(allowDragReorderProperty);
            }

            set
            {
                SetProperty(allowDragReorderProperty, value);
            }
        }

        /// <summary>
        /// Specifies whether the all tabs are equal in height.
        /// </summary>
        public bool AllTabsEqualHeight
        {
            get
            {
                return (bool)GetProperty(allTabsEqualHeightProperty);
            }

            set
            {
                SetProperty(allTabsEqualHeightProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the Background is visible.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Visibility BackgroundVisibility
        {
            get
            {
                return (ArtOfTest.WebAii.Silverlight.UI.Visibility)GetProperty(backgroundVisibilityProperty);
            }

            set
            {
                SetProperty(backgroundVisibilityProperty, value);
            }
        }

        /// <summary>
        /// A resulting orientation of the tabs based on the Position and the ScrewTabs and ReorderTabRows properties.
        /// Possible values are Vertical and Horizontal.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Orientation TabOrientation
        {
            get
            {
                return (ArtOfTest.WebAii.Silverlight.UI.Orientation)GetProperty(tabOrientationProperty);
            }

            set
            {
                SetProperty(tabOrientationProperty, value);
            }
        }

        /// <summary>
        /// Specifies whether the tab rows are continued.
        /// </summary>
        public bool ReorderTabRows
        {
            get
            {
                return (bool)GetProperty(reorderTabRowsProperty);
            }

            set
            {
                SetProperty(reorderTabRowsProperty, value);
            }
        }

        /// <summary>
        /// The index of the selected RadTabItem control.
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
        /// Gets the tab items.
        /// </summary>
        public IList<IRadTabItem> TabItemElements
        {
            get
            {
                if (itemElements == null)
                {
                    itemElements = new List<IRadTabItem>();
                    
                    FrameworkElement root = TabWrapPanel;
                    if (root != null)
                    {
                        foreach (FrameworkElement child in root.Children)
                        {
                            // The tag is compared against a lowercase literal, so this depends on
                            // XamlTag being reported in lowercase.
                            if ("radtabitem".Equals(child.XamlTag))
                            {
                                itemElements.Add(child.CastAs<IRadTabItem>());
                            }
                        }
                    }
                }

                return itemElements;
            }
        }

        /// <summary>
        /// Gets the tab items.
        /// </summary>
        [Obsolete("The property is deprecated. Please use TabItemElements instead.")]
        public IList<RadTabItem> TabItems
        {
            get
            {
                if (items == null)
                {
                    items = new List<RadTabItem>();
                    
                    FrameworkElement root = TabWrapPanel;
                    if (root != null)
                    {
                        foreach (FrameworkElement child in root.Children)
                        {
                            if ("radtabitem".Equals(child.XamlTag))
                            {
                                items.Add(child.CastAs<RadTabItem>());
                            }
                        }
                    }
                }

                return items;
            }
        }

        /// <summary>
        /// Gets the current tab position.
        /// </summary>
        public Position TabPosition
        {
            get
            {
                // The side of the tab strip is worked out from screen geometry rather than from a
                // property. For example, a strip spanning y 0 to 30 above content starting at y 30
                // gives Top.
                System.Drawing.Rectangle dock = DockPanel.GetScreenRectangle();
                System.Drawing.Rectangle content = ContentPresenterElement.GetScreenRectangle();

                // The edges are compared with less-than-or-equal, so adjoining rectangles that
                // share an edge still count as separated.
                if (dock.Bottom <= content.Top)
                {
                    return Position.Top;
                }

                if (content.Bottom <= dock.Top)
                {
                    return Position.Bottom;
                }

                if (dock.Right <= content.Left)
                {
                    return Position.Left;
                }

                // Any layout that is not clearly above, below or to the left is reported as Right,
                // including overlapping rectangles.
                return Position.Right;
            }
        }

        /// <summary>
        /// Gets the ContentPresenter which displays the content of the selected tab item.
        /// </summary>
        public ContentPresenter ContentPresenterElement
        {
            get
            {
                return Find.ByName<ContentPresenter>("ContentElement");
            }
        }

        /// <summary>
        /// Gets the toggle button provided with schemes which have the ScrewTabs property set to true.
        /// Its visibility is read-only. Use this toggle button to display a drop-down list of the tabs.
        /// </summary>
        public FrameworkElement DropDownButtonFrameworkElement
        {
            get
            {
                return Find.ByName<ToggleButton>("DropDownButtonElement");
            }
        }

        /// <summary>
        /// Gets the toggle button provided with schemes which have the ScrewTabs property set to true.
        /// Its visibility is read-only. Use this toggle button to display a drop-down list of the tabs.
        /// </summary>
        [Obsolete("The property is deprecated. Please use DropDownButtonFrameworkElement instead.")]
        public ToggleButton DropDownButtonElement
        {
            get
            {
                return Find.ByName<ToggleButton>("DropDownButtonElement");
            }
        }

        /// <summary>
        /// Gets the repeat buttons provided with schemes which have the ScrewTabs property set to true.
        /// </summary>
        public FrameworkElement LeftScrollButtonElement
        {
            get
            {
                return Find.ByName<RepeatButton>("LeftScrollButtonElement");
            }
        }

        /// <summary>
        /// Gets the repeat buttons provided with schemes which have the ScrewTabs property set to true.
        /// </summary>
        [Obsolete("The property is deprecated. Please use LeftScrollButtonElement instead.")]
        public RepeatButton LeftScrollButton
        {
            get
            {
                return Find.ByName<RepeatButton>("LeftScrollButtonElement");
            }
        }

        /// <summary>
        /// Gets the scroll button provided with schemes which have the ScrewTabs property set to true.
        /// </summary>
        public FrameworkElement RightScrollButtonElement
        {
            get
            {
                return Find.ByName<RepeatButton>("RightScrollButtonElement");
            }
        }

        /// <summary>
        /// Gets the scroll button provided with schemes which have the ScrewTabs property set to true.
        /// </summary>
        [Obsolete("The property is deprecated. Please use RightScrollButtonElement instead.")]
        public RepeatButton RightScrollButton
        {
            get
            {
                return Find.ByName<RepeatButton>("RightScrollButtonElement");
            }
        }

        /// <summary>
        /// Gets the wrap panel bounding the tabs.
        /// </summary>
        protected FrameworkElement TabWrapPanel
        {
            get
            {
                // The tab panel is found by its tag. The strip panel is tried second, so templates
                // that use either panel type are both supported.
                FrameworkElement panel = Find.ByCustom(this,
                    element => element.XamlTag.Equals("tabwrappanel"), false);

                if (panel == null)
                {
                    panel = Find.ByCustom(this,
                        element => element.XamlTag.Equals("tabstrippanel"), false);
                }

                return panel;
            }
        }

        /// <summary>
        /// Gets the docking panel which contains the parent and the children tabs.
        /// </summary>
        private FrameworkElement DockPanel
        {
            get
            {
                // The nested RadDockPanel is the one that holds the tabs. The outer panel is only
                // the route to it, and a missing outer panel throws here.
                return Find.ByType("RadDockPanel").Find.ByType("RadDockPanel");
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Toggles the drop-down with schemes that have the property ScrewTabs set to true.
        /// </summary>
        public void ToggleDropDown()
        {
            // This click toggles the list, so calling the method twice closes the drop-down again.
            DropDownButtonFrameworkElement.User.Click();
        }

        /// <summary>
        /// Scrolls left using the scroll left button. Available in schemes with the property ScrewTabs set to true.
        /// </summary>
        public void ScrollLeft()
        {
            LeftScrollButtonElement.User.Click();            
            // This waits until the tab panel has not moved for 200 ms, so that the scroll
            // animation has settled before the test reads tab positions.
            TabWrapPanel.Wait.ForNoMotion(200);
        }

        /// <summary>
        /// Scrolls right using the scroll right button. Available in schemes with the property ScrewTabs set to true.
        /// </summary>
        public void ScrollRight()
        {
            RightScrollButtonElement.User.Click();
            TabWrapPanel.Wait.ForNoMotion(200);
        }

        /// <summary>
        /// AssignReference.
        /// </summary>
        /// <param name="reference">Params</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // After a rebind the cached tab lists would point at the old element, so they are
            // dropped here.
            items = null;
            itemElements = null;
        }

        #endregion Methods
    }
}
