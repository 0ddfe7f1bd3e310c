/*
 * Drives a radial menu for tests: it opens and closes the menu, finds items by header, and tells
 * whether an item is selected, highlighted or has children. Items, navigation buttons and
 * visual-state presenters are each found once inside a named panel, after a Refresh, and cached
 * until AssignReference clears them. Arrows and state presenters carry no link to their item, so
 * IsElementPartOfRadRadialMenuItem pairs them by geometry: the segment from the centre of the
 * central button to the centre of the element must cross one of the item's four edges. Opening,
 * closing and navigation wait for motion to stop on the menu and its rings, so that later reads
 * see a settled layout.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    using System.Collections.Generic;
    using System.Linq;
    using ArtOfTest.WebAii.Silverlight;
    using System.Drawing;
    using System;

    /// <summary>
    /// XAML server side control representing a ArtOfTest.WebAii.Silverlight.UI.RadRadialMenu
    /// </summary>
    public class RadRadialMenu : ArtOfTest.WebAii.Silverlight.UI.Control, IRadRadialMenu
    {
        #region Members

        /// <summary>
        /// IsOpen is read and written through this automation property. Parent is read as a
        /// type-name string and compared in IsContextMenu.
        /// </summary>
        static AutomationProperty isOpenProperty = new AutomationProperty("IsOpen", typeof(bool));

        static AutomationProperty parent = new AutomationProperty("Parent", typeof(string));

        /// <summary>
        /// The three caches below are null until first read and are reset together by
        /// AssignReference.
        /// </summary>
        IList<IRadRadialMenuItem> items;

        IList<NavigationItemButton> navigationButtons;

        IList<VisualStatesItemPresenter> visualStatesItemPresenters;

        #endregion

        #region Properties

        public bool IsOpen
        {
            get
            {
                // Waits on the menu first, then on each ring that is visible, before reading
                // state. Every menu-level wait in this class uses the same arguments, 200, 100 and
                // 5000.
                Wait.ForNoMotion(200, 100, 5000);

                if(InnerRingBackground.IsVisible)
                {
                    InnerRingBackground.Wait.ForNoMotion(200, 100, 5000);
                }

                if (OutterRingBackground.IsVisible)
                {
                    OutterRingBackground.Wait.ForNoMotion(200, 100, 5000);
                }

                // Open requires all three conditions: the property must be true and both rings
                // must be Visible. With the property true but the outer ring collapsed, this
                // returns false.
                return (bool)GetProperty(isOpenProperty) &&
                OutterRingBackground.Visibility == ArtOfTest.WebAii.Silverlight.UI.Visibility.Visible && 
                InnerRingBackground.Visibility == ArtOfTest.WebAii.Silverlight.UI.Visibility.Visible;
            }

            set
            {
                // The value is written first and the waits follow, so the setter returns only
                // after motion has stopped or the waits have run out.
                SetProperty(isOpenProperty, value);

                Wait.ForNoMotion(200, 100, 5000);
                if (InnerRingBackground.IsVisible)
                {
                    InnerRingBackground.Wait.ForNoMotion(200, 100, 5000);
                }

                if (OutterRingBackground.IsVisible)
                {
                    OutterRingBackground.Wait.ForNoMotion(200, 100, 5000);
                }
            }
        }

        public bool IsContextMenu
        {
            get
            {
                // A context menu is one hosted directly on a Canvas inside the page's
                // OverlayPanel; it is not one if that panel holds no radial menu.
                if (((string)GetProperty(parent)).Equals("System.Windows.Controls.Canvas") &&
                    CanvasPanel != null &&
                    CanvasPanel.Find.AllByType<RadRadialMenu>().Take(1).Any(m => m.IsVisible) &&
                    IsVisible)
                {
                    // All four conditions must hold. Only the first radial menu found in the
                    // overlay is checked for visibility, and the cast expects Parent to hold a
                    // type-name string.
                    return true;
                }

                return false;
            }
        }

        public FrameworkElement CanvasPanel
        {
            get
            {
                // Searched across the whole application on every read and never cached. Returns
                // null when no element has that automation id.
                return Application.Find.AllByAutomationId("OverlayPanel").FirstOrDefault();
            }
        }

        public FrameworkElement CentralButton
        {
            get 
            {
                return Find.ByName("PART_RadialButton");
            }
        }

        public IList<IRadRadialMenuItem> Items
        {
            get
            {
                if (items == null)
                {
                    // Refresh runs before the single scan. After that, the list is reused
                    // unchanged until AssignReference clears it.
                    Refresh();
                    items = new List<IRadRadialMenuItem>();

                    FrameworkElement menuItemsPanel = Find.ByAutomationId("MenuItemsPanel");

                    if (menuItemsPanel != null)
                    {
                        // Every item in the panel is kept, hidden ones included. The button and
                        // presenter lists, by contrast, keep only visible elements.
                        foreach (var radialMenuItem in menuItemsPanel.Find.AllByType<RadRadialMenuItem>())
                        {
                            items.Add(radialMenuItem.CastAs<IRadRadialMenuItem>());
                        }
                    }
                    else
                    {
                        // The empty list was assigned above, so if the panel lookup fails that
                        // empty list stays cached, and later reads return it without searching
                        // again. The same holds for the two lists below.
                        throw new NullReferenceException("MenuItemsPanel was not found !");
                    }
                }
                return items;
            }
        }

        IList<NavigationItemButton> NavigationButtons
        {
            get
            {
                if (navigationButtons == null)
                {
                    Refresh();
                    navigationButtons = new List<NavigationItemButton>();

                    FrameworkElement navigationItemsPanel = Find.ByAutomationId("NavigationItemsPanel");
                    if (navigationItemsPanel != null)
                    {
                        foreach (var itemButton in navigationItemsPanel.Find.AllByType<NavigationItemButton>())
                        {
                            // Hidden buttons are dropped, so they never take part in matching.
                            if (itemButton.IsVisible)
                            {
                                navigationButtons.Add(itemButton);
                            }
                        }
                    }
                    else
                    {
                        throw new NullReferenceException("NavigationItemsPanel was not found !");
                    }
                }
                return navigationButtons;
            }
        }

        IList<VisualStatesItemPresenter> VisualStatesItemPresenters
        {
            get
            {
                if (visualStatesItemPresenters == null)
                {
                    Refresh();
                    visualStatesItemPresenters = new List<VisualStatesItemPresenter>();

                    FrameworkElement visualStatesItemsPanel = Find.ByAutomationId("VisualStatesItemsPanel");
                    if (visualStatesItemsPanel != null)
                    {
                        foreach (var itemPresenter in visualStatesItemsPanel.Find.AllByType<VisualStatesItemPresenter>())
                        {
                            // Relies on the IsVisible of VisualStatesItemPresenter, which is true
                            // when either of its arrows is visible.
                            if (itemPresenter.IsVisible)
                            {
                                visualStatesItemPresenters.Add(itemPresenter);
                            }
                        }
                    }
                    else
                    {
                        throw new NullReferenceException("VisualStatesItemsPanel was not found !");
                    }
                }
                return visualStatesItemPresenters;
            }
        }

        public FrameworkElement OutterRingBackground
        {
            get
            {
                return Find.ByAutomationId("OutterRingBackground");
            }
        }

        public FrameworkElement InnerRingBackground
        {
            get
            {
                return Find.ByAutomationId("InnerRingBackground");
            }
        }

        #endregion

        #region Methods

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            //
            // Invalidate the cached items.
            //
            this.items = null;
            // All three caches are cleared so that each is rebuilt under the new element on its
            // next read.
            this.navigationButtons = null;
            this.visualStatesItemPresenters = null;
        }

        /// <summary>
        /// Throws NullReferenceException when no item has this header. Returns null when no visible
        /// navigation button lines up with the item.
        /// </summary>
        public INavigationItemButton GetItemNavigationButton(string itemHeader)
        {
            IRadRadialMenuItem itemPresenter = GetRadialMenuItemByHeader(itemHeader);

            foreach (var itemButton in NavigationButtons)
            {
                // The first button whose arrow passes the geometric pairing test is returned.
                if (IsElementPartOfRadRadialMenuItem(itemButton.Arrow, itemPresenter))
                {
                    return itemButton;
                }
            }

            return null;
        }
 
        public void GoToItemChildren(string itemHeader)
        {
            INavigationItemButton navigationArrow = GetItemNavigationButton(itemHeader);

            // A null result is taken to mean that the item has no children.
            if (navigationArrow == null)
            {
                throw new ArgumentException(string.Format("Item with Hader \"{0}\" does not have children.", itemHeader));
            }

            // After the click, the menu and both rings are waited on without checking visibility,
            // unlike in the IsOpen setter.
            navigationArrow.Arrow.User.Click();

            Wait.ForNoMotion(200, 100, 5000);
            InnerRingBackground.Wait.ForNoMotion(200, 100, 5000);
            OutterRingBackground.Wait.ForNoMotion(200, 100, 5000);
        }

        public bool IsItemSelected(string itemHeader)
        {
            IRadRadialMenuItem item = GetRadialMenuItemByHeader(itemHeader);

            // Wait for 10 secs or until element stops movement.
            //
            item.Wait.ForNoMotion(100, 50, 10 * 1000);

            // Refresh because the wait for no motion changes boundaries and needs to be refreshed.
            //
            item.Refresh();

            // Selection is paired through the Arrow of each presenter, while IsItemHighlighted
            // pairs through HoverArrow instead. When no presenter matches, the answer is false.
            foreach (var itemPresenter in VisualStatesItemPresenters)
            {
                if (IsElementPartOfRadRadialMenuItem(itemPresenter.Arrow, item))
                {
                    return itemPresenter.IsSelected;
                }
            }

            return false;
        }

        public bool IsItemHighlighted(string itemHeader)
        {
            IRadRadialMenuItem item = GetRadialMenuItemByHeader(itemHeader);

            // Wait for 10 secs or until element stops movement.
            //
            item.Wait.ForNoMotion(100, 50, 10 * 1000);

            // Refresh because the wait for no motion changes boundaries and needs to be refreshed.
            //
            item.Refresh();

            foreach (var itemPresenter in VisualStatesItemPresenters)
            {
                if (IsElementPartOfRadRadialMenuItem(itemPresenter.HoverArrow, item))
                {
                    return itemPresenter.IsHighlighted;
                }
            }
            return false;
        }

        public IRadRadialMenuItem GetRadialMenuItemByHeader(string itemHeader)
        {
            // Refresh runs on each call, but it does not rebuild the cached Items list.
            Refresh();
            IRadRadialMenuItem item = null;
            foreach (var menuItem in Items)
            {
                // Headers are compared with ==, an exact ordinal match, and the first match wins.
                if (menuItem.Header == itemHeader)
                {
                    item = menuItem;
                    break;
                }
            }

            if (item == null)
            {
                throw new NullReferenceException(string.Format("Item with header \"{0}\" was not found!", itemHeader));
            }

            return item;
        }

        public void ClickTheCentralButton()
        {
            // Clicks the central button, then waits in the same way as the IsOpen setter.
            CentralButton.User.Click();

            Wait.ForNoMotion(200, 100, 5000);

            if (InnerRingBackground.IsVisible)
            {
                InnerRingBackground.Wait.ForNoMotion(200, 100, 5000);
            }
            if (OutterRingBackground.IsVisible)
            {
                OutterRingBackground.Wait.ForNoMotion(200, 100, 5000);
            }
        }

        public void ClickRadialMenuItem(string itemHeader)
        {
            // No wait follows this click, unlike the clicks on the central button and on
            // navigation arrows.
            GetRadialMenuItemByHeader(itemHeader).User.Click();
        }

        bool IsElementPartOfRadRadialMenuItem(FrameworkElement element, IRadRadialMenuItem item)
        {
            RectangleF elementRectangle, centralButtonRectangle, radialButtonItemRectangle;

            // If the menu is a contextMenu
            if (IsContextMenu)
            {
                // For a context menu, all three rectangles are measured relative to the overlay
                // canvas; otherwise they use the default frame. Either way, they share one frame
                // and can be compared.
                elementRectangle = element.GetRectangle(CanvasPanel);
                centralButtonRectangle = CentralButton.GetRectangle(CanvasPanel);
                radialButtonItemRectangle = (item as FrameworkElement).GetRectangle(CanvasPanel);
            }
            else
            {
                elementRectangle = element.GetRectangle();
                centralButtonRectangle = CentralButton.GetRectangle();
                radialButtonItemRectangle = (item as FrameworkElement).GetRectangle();
            }

            // Centre of the central button: a rectangle from Left 100 to Right 140 gives 100 + 40
            // / 2 = 120. The int cast below truncates, so 120.7 becomes 120.
            float centerX = centralButtonRectangle.Left + (centralButtonRectangle.Right - centralButtonRectangle.Left)/2;
            float centerY = centralButtonRectangle.Top + (centralButtonRectangle.Bottom - centralButtonRectangle.Top)/2;

            // Check if the arrow's Central Radial Button is in the middle/center of the arrow and that way determine which arrow
            // belongs to this RadRadialMenuItem. This is not ideal but with Xaml controls this is the way.
            //
            Point centerPoint = new Point((int)centerX, (int)centerY);


            // Takes the centre of the arrow; the segment from the menu centre
            // to that point is tested against the item's four edges.
            float endX = elementRectangle.Left + (elementRectangle.Right - elementRectangle.Left) / 2;
            float endY = elementRectangle.Top + (elementRectangle.Bottom - elementRectangle.Top) / 2;
            Point endCenterLinePoint = new Point((int)endX, (int)endY);

            // First check if line segment of the 2 centers is intersecting either Top or Bottom sides of tge RadialButtonItem
            Point upperLeftPoint = new Point((int)radialButtonItemRectangle.Left, (int)radialButtonItemRectangle.Top);
            Point upperRightPoint = new Point((int)radialButtonItemRectangle.Right, (int)radialButtonItemRectangle.Top);
            Point lowerLeftPoint = new Point((int)radialButtonItemRectangle.Left, (int)radialButtonItemRectangle.Bottom);
            Point lowerRightPoint = new Point((int)radialButtonItemRectangle.Right, (int)radialButtonItemRectangle.Bottom);

            // The edges are tried in turn: top, bottom, left, then right. Crossing any one of them
            // pairs the element with the item.
            if (AreLineSegmentsIntersecting(upperLeftPoint, upperRightPoint, centerPoint, endCenterLinePoint))
            {
                return true;
            }
            if (AreLineSegmentsIntersecting(lowerLeftPoint, lowerRightPoint, centerPoint, endCenterLinePoint))
            {
                return true;
            }
            if (AreLineSegmentsIntersecting(upperLeftPoint, lowerLeftPoint, centerPoint, endCenterLinePoint))
            {
                return true;
            }
            if (AreLineSegmentsIntersecting(upperRightPoint, lowerRightPoint, centerPoint, endCenterLinePoint))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tests whether the segment from p1 to p2 crosses the segment from p3 to p4. It finds
        /// where the two infinite lines meet, then accepts that point only if it lies on both
        /// segments.
        /// </summary>
        bool AreLineSegmentsIntersecting(Point p1, Point p2, Point p3, Point p4)
        {
            float dx1 = p2.X - p1.X;
            float dx2 = p4.X - p3.X;
            float dy1 = p2.Y - p1.Y;
            float dy2 = p4.Y - p3.Y;

            float dx13 = p1.X - p3.X;
            float dy13 = p1.Y - p3.Y;

            float lenA = (float)System.Math.Sqrt(dx1 * dx1 + dy1 * dy1);
            float lenB = (float)System.Math.Sqrt(dx2 * dx2 + dy2 * dy2);

            // The absolute cosine of the angle between the segments is exactly 1 only for parallel
            // or collinear segments, and these are reported as not intersecting.
            if (System.Math.Abs((dx1 * dx2 + dy1 * dy2) / (lenA * lenB)) == 1.0)
            {
                return false;
            }

            float FT, FT1, FT2, TU;
            PointF intersection = new PointF(0.0f, 0.0f);

            TU = dy2 * dx1 - dx2 * dy1;
            // FT is the position of the meeting point along p1 to p2. For example, p1 (0,0), p2
            // (10,0), p3 (5,-5) and p4 (5,5) give TU = 100 and FT = 50 / 100 = 0.5, so the point
            // is (5,0).
            FT = (dx2 * dy13 - dy2 * dx13) / TU;

            intersection.X = p1.X + FT * dx1;
            intersection.Y = p1.Y + FT * dy1;

            dx1 = intersection.X - p1.X;
            dx2 = intersection.X - p2.X;
            dy1 = intersection.Y - p1.Y;
            dy2 = intersection.Y - p2.Y;

            // FT1 is the distance from the meeting point to p1 plus its distance to p2. It equals
            // lenA only when the point lies on that segment.
            FT1 = (float)(System.Math.Sqrt(dx1 * dx1 + dy1 * dy1) + System.Math.Sqrt(dx2 * dx2 + dy2 * dy2));

            dx1 = intersection.X - p3.X;
            dx2 = intersection.X - p4.X;
            dy1 = intersection.Y - p3.Y;
            dy2 = intersection.Y - p4.Y;

            FT2 = (float)(System.Math.Sqrt(dx1 * dx1 + dy1 * dy1) + System.Math.Sqrt(dx2 * dx2 + dy2 * dy2));

            // Both sums must match their segment lengths within 0.01. In the example above both
            // sums are 10, so the result is true. With p4 at (5,-1) instead, lenB is 4 but FT2 is
            // 5 + 1 = 6, so the result is false.
            if (System.Math.Abs(lenA - FT1) > 0.01 || System.Math.Abs(lenB - FT2) > 0.01)
            {
                return false;
            }

            return true;
        }
#endregion
    }
}
