/*
 * Wraps a WPF tab control in the test automation tree so tests can read its state and drive it.
 * Control settings are read and written through static AutomationProperty descriptors via
 * GetProperty and SetProperty. Template parts such as the content presenter, scroll buttons and
 * drop-down button are found by name each time they are accessed. The tab item list is built
 * lazily from the tab panel's children and cached in itemElements until AssignReference clears it.
 * TabPosition works out where the tabs sit by comparing the screen rectangles of an inner dock
 * panel and the content presenter.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Drawing;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.Xaml;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;
using ItemsControl = ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl;
using ContentPresenter = ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter;
using ToggleButton = ArtOfTest.WebAii.Controls.Xaml.Wpf.ToggleButton;
using RepeatButton = ArtOfTest.WebAii.Controls.Xaml.Wpf.RepeatButton;
using Orientation = ArtOfTest.WebAii.Silverlight.UI.Orientation;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
using Rectangle = System.Drawing.Rectangle;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadTabControl : ItemsControl, IRadTabControl
    {

        #region Fields

        /// <summary>
        /// Static descriptors shared by every instance; each pairs a property name with the type
        /// that the matching getter casts the fetched value to.
        /// </summary>
        private static AutomationProperty allowDragOverTabProperty = new AutomationProperty("AllowDragOverTab", typeof(Boolean));
        private static AutomationProperty allowDragReorderProperty = new AutomationProperty("AllowDragReorder", typeof(Boolean));
        private static AutomationProperty allTabsEqualHeightProperty = new AutomationProperty("AllTabsEqualHeight", typeof(Boolean));
        private static AutomationProperty backgroundVisibilityProperty = new AutomationProperty("BackgroundVisibility", typeof(Visibility));
        private static AutomationProperty tabOrientationProperty = new AutomationProperty("TabOrientation", typeof(Orientation));
        private static AutomationProperty reorderTabRowsProperty = new AutomationProperty("ReorderTabRows", typeof(Boolean));
        private static AutomationProperty selectedIndexProperty = new AutomationProperty("SelectedIndex", typeof(Int32));
        
        /// <summary>
        /// Cache for TabItemElements: null means the list has not been built yet; AssignReference
        /// sets it back to null.
        /// </summary>
        private IList<IRadTabItem> itemElements;

        #endregion

        #region Construction

        public RadTabControl()
            : base()
        {
        }

        #endregion

        #region Public => Properties

        public bool AllowDragOverTab
        {
            get
            {
                return (bool) GetProperty(allowDragOverTabProperty);
            }
            set
            {
                SetProperty(allowDragOverTabProperty, value);
            }
        }

        public bool AllowDragReorder
        {
            get
            {
                return (bool) GetProperty(allowDragReorderProperty);
            }
            set
            {
                SetProperty(allowDragReorderProperty, value);
            }
        }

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

        public Visibility BackgroundVisibility
        {
            get
            {
                return (Visibility)GetProperty(backgroundVisibilityProperty);
            }
            set
            {
                SetProperty(backgroundVisibilityProperty, value);
            }
        }

        public Orientation TabOrientation
        {
            get
            {
                return (Orientation)GetProperty(tabOrientationProperty);
            }
            set
            {
                SetProperty(tabOrientationProperty, value);
            }
        }

        public bool ReorderTabRows
        {
            get
            {
                return (bool) GetProperty(reorderTabRowsProperty);
            }
            set
            {
                SetProperty(reorderTabRowsProperty, value);
            }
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

        /// <summary>
        /// Builds the list on first access only, so later calls return the same list even if tabs
        /// are added or removed, until AssignReference resets the cache. If no tab panel is found,
        /// an empty list is cached and returned.
        /// </summary>
        public IList<IRadTabItem> TabItemElements
        {
            get
            {
                if (itemElements == null)
                {
                    itemElements = new List<IRadTabItem>();
                    FrameworkElement panel = TabWrapPanel;
                    if (panel != null)
                    {
                        foreach (FrameworkElement el in panel.Children)
                        {
                            // Keeps only children whose XamlTag is exactly "radtabitem"
                            // (case-sensitive); any other panel children are skipped.
                            if ("radtabitem".Equals(el.XamlTag))
                                itemElements.Add(el.CastAs<IRadTabItem>());
                        }
                    }
                }
                return itemElements;
            }
            
        }

        /// <summary>
        /// Checks run in a fixed order: the dock rectangle lying wholly above the content gives
        /// Top, the content wholly above the dock gives Bottom, and the dock wholly to its left
        /// gives Left. Anything else, including overlapping rectangles, gives Right. For example, a
        /// dock bottom of 40 and a content top of 40 yields Top, because the comparison uses &lt;=.
        /// </summary>
        public Position TabPosition
        {
            get
            {
                Rectangle dockRect = DockPanel.GetScreenRectangle();
                Rectangle contentRect = ContentPresenterElement.GetScreenRectangle();
                if (dockRect.Bottom <= contentRect.Top)
                    return Position.Top;
                if (contentRect.Bottom <= dockRect.Top)
                    return Position.Bottom;
                if (dockRect.Right <= contentRect.Left)
                    return Position.Left;
                else
                    return Position.Right;
            }
        }

        /// <summary>
        /// Searched by name on every access; nothing is cached.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter ContentPresenterElement
        {
            get
            {
                return Find.ByName<ContentPresenter>("ContentElement");
            }
        }

        public FrameworkElement DropDownButtonFrameworkElement
        {
            get
            {
                return Find.ByName<ToggleButton>("DropDownButtonElement");
            }
        }

        public FrameworkElement LeftScrollButtonElement
        {
            get
            {
                return Find.ByName<RepeatButton>("LeftScrollButtonElement");
            }
        }

        public FrameworkElement RightScrollButtonElement
        {
            get
            {
                return Find.ByName<RepeatButton>("RightScrollButtonElement");
            }
        }
        #endregion

        #region Protected => Properties

        /// <summary>
        /// Looks first for a "tabwrappanel" element and, if none is found, for a "tabstrippanel"
        /// element. It returns null when neither exists, and the search runs again on every access.
        /// </summary>
        protected FrameworkElement TabWrapPanel
        {
            get
            {
                FrameworkElement element = Find.ByCustom(this, delegate(FrameworkElement ele)
                    {
                        return ele.XamlTag.Equals("tabwrappanel");
                    });


                if (element == null)
                    return Find.ByCustom(this, delegate(FrameworkElement ele)
                    {
                        return ele.XamlTag.Equals("tabstrippanel");
                    });

                return element;
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Finds the first RadDockPanel and then a RadDockPanel inside it, so the inner panel's
        /// rectangle is the one TabPosition compares.
        /// </summary>
        private FrameworkElement DockPanel
        {
            get
            {
                return Find.ByType("RadDockPanel").Find.ByType("RadDockPanel");
            }
        }

        #endregion

        #region Public Functions

        public void ToggleDropDown()
        {
            DropDownButtonFrameworkElement.User.Click();
        }

        /// <summary>
        /// Waits for the tab panel to stop moving after the click, so tab positions read right
        /// afterwards reflect the finished scroll rather than a mid-animation layout.
        /// </summary>
        public void ScrollLeft()
        {
            LeftScrollButtonElement.User.Click();
            TabWrapPanel.Wait.ForNoMotion(200);
        }

        public void ScrollRight()
        {
            RightScrollButtonElement.User.Click();
            TabWrapPanel.Wait.ForNoMotion(200);
        }
        #endregion

        #region Internal Functions

        /// <summary>
        /// After the base class rebinds to the new reference, the cached tab list is dropped so the
        /// next TabItemElements call rebuilds it against the new element tree.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            this.itemElements = null;
        }

        #endregion
    }
}
