/*
 * Models a radial menu for automation. Items, visible navigation buttons and visible visual-state
 * presenters are collected from panels found by automation id on first read, and cached until
 * AssignReference rebinds the wrapper. Buttons and presenters are separate from the items, so they
 * are matched to an item geometrically. A segment is drawn from the centre of the central button
 * to the centre of the part's arrow, and the part belongs to the item whose rectangle the segment
 * crosses. Most state reads and actions wait for the menu, and for its rings, to stop moving
 * before going on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.UnitTesting;
using System.Drawing;
using Point = System.Drawing.Point;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a RadRadialMenu Control automation model. Encapsulate all the functionality
    /// of the Xaml RadRadialMenu Control.
    /// </summary>
    public class RadRadialMenu : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IRadRadialMenu
    {      
        #region Constructors
		/// <summary>
		/// Default ctor
		/// </summary>
		public RadRadialMenu()
		{
		}

        #endregion Constructors
        #region Private Fields

        /// <summary>
        /// These fields cache the matching properties. Null means the list has not yet been
        /// collected for the current reference.
        /// </summary>
        private IList<IRadRadialMenuItem> items;
        private IList<NavigationItemButton> navigationButtons;
        private IList<VisualStatesItemPresenter> visualStatesItemPresenters;
        private static AutomationProperty isOpenProperty = new AutomationProperty("IsOpen", typeof(bool));
        /// <summary>
        /// Reads the Parent property as text; IsContextMenu compares that text with the Canvas type
        /// name.
        /// </summary>
        private static AutomationProperty parent = new AutomationProperty("Parent", typeof(string));

        #endregion

        #region Public Properties

        public bool IsOpen
        {
            get 
            {
                // Waits for the menu, and for each ring that is visible, to stop moving before the
                // state is read, so the value reflects a settled menu.
                this.Wait.ForNoMotion(200, 100, 5000);
                if (InnerRingBackground.IsVisible)
                {
                    InnerRingBackground.Wait.ForNoMotion(200, 100, 5000);
                }

                if (OutterRingBackground.IsVisible)
                {
                    OutterRingBackground.Wait.ForNoMotion(200, 100, 5000);
                }
               
                // The menu counts as open only when the IsOpen property is true and both ring
                // backgrounds are Visible. A true property with a hidden ring reports false.
                return (bool)GetProperty(isOpenProperty) && OutterRingBackground.Visibility==Visibility.Visible && InnerRingBackground.Visibility == Visibility.Visible; 
            }
            set 
            { 
                // After the property is written, the same waits as in the getter run, so callers
                // continue only once the menu has settled.
                SetProperty(isOpenProperty, value);
                this.Wait.ForNoMotion(200, 100, 5000);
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

        /// <summary>
        /// Gets whether the radial menu is added directly to a Canvas_panel.
        /// </summary>
        public bool IsContextMenu
        {
            get
            {
                // The menu is a context menu only when its Parent text is the Canvas type name, an
                // OverlayPanel exists, the first radial menu on that panel is visible, and this
                // menu is visible too. Take(1) means only the first menu on the panel is checked.
                if (GetProperty(parent).Equals("System.Windows.Controls.Canvas")
                    && CanvasPanel != null
                    && CanvasPanel.Find.AllByType<RadRadialMenu>().Take(1).Any(m => m.IsVisible) && this.IsVisible)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
      }
    
        public FrameworkElement CanvasPanel
        {
            get
            {
                // Searched across the whole application, not below this menu, so the panel is
                // found even though it is not a descendant. The result is null when it is absent.
                return Application.Find.AllByAutomationId("OverlayPanel").FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the central button of the menu.
        /// </summary>
        public FrameworkElement CentralButton
        {
            get { return Find.ByName("PART_RadialButton"); }
        }

        public IList<IRadRadialMenuItem> Items
        {
            get
            {
                // Refresh runs before collecting, so the list reflects the current tree. The list
                // is then kept even when it is empty.
                if (this.items == null)
                {
                    Refresh();
                    this.items = new List<IRadRadialMenuItem>();
                    FrameworkElement panel = Find.ByAutomationId("MenuItemsPanel");
                    if (panel != null)
                    {
                        foreach (RadRadialMenuItem element in panel.Find.AllByType<RadRadialMenuItem>())
                        {
                            items.Add(element.CastAs<IRadRadialMenuItem>());
                        }
                    }
                    else
                    {
                        // The items field is already an empty list when this throws, so later
                        // reads return that empty list without searching again.
                        throw new NullReferenceException("MenuItemsPanel was not found !");
                    }
                }

                return this.items;
            }
        }

        private IList<NavigationItemButton> NavigationButtons
        {
            get
            {
                if (this.navigationButtons == null)
                {
                    Refresh();
                    this.navigationButtons = new List<NavigationItemButton>();
                    FrameworkElement panel = Find.ByAutomationId("NavigationItemsPanel");
                    if (panel != null)
                    {
                        foreach (NavigationItemButton element in panel.Find.AllByType<NavigationItemButton>())
                        {
                            // Only buttons visible at collection time are kept. Because the list
                            // is cached, later visibility changes are not seen until
                            // AssignReference runs.
                            if (element.IsVisible)
                            {
                                this.navigationButtons.Add(element);
                            }
                        }
                    }
                    else
                    {
                        throw new NullReferenceException("NavigationItemsPanel was not found !");
                    }
                }

                return this.navigationButtons;
            }
        }

        private IList<VisualStatesItemPresenter> VisualStatesItemPresenters
        {
            get
            {
                if (this.visualStatesItemPresenters == null)
                {
                    Refresh();
                    this.visualStatesItemPresenters = new List<VisualStatesItemPresenter>();
                    FrameworkElement panel = Find.ByAutomationId("VisualStatesItemsPanel");
                    if (panel != null)
                    {
                        foreach (VisualStatesItemPresenter element in panel.Find.AllByType<VisualStatesItemPresenter>())
                        {
                            // This uses VisualStatesItemPresenter.IsVisible, which is true when
                            // either of its arrow parts is visible.
                            if (element.IsVisible)
                            {
                                this.visualStatesItemPresenters.Add(element);
                            }
                        }
                    }
                    else
                    {
                        throw new NullReferenceException("VisualStatesItemsPanel was not found !");
                    }
                }

                return this.visualStatesItemPresenters;
            }
        }

        /// <summary>
        /// Gets the outter ring background element.
        /// </summary>
        public FrameworkElement OutterRingBackground
        {
            get { return Find.ByAutomationId("OutterRingBackground"); }
        }

        /// <summary>
        /// Gets the inner ring background element.
        /// </summary>
        public FrameworkElement InnerRingBackground
        {
            get { return Find.ByAutomationId("InnerRingBackground"); }
        }
        #endregion

        #region Public Methods

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Clearing all three caches makes the next read collect from the newly bound element.
            this.items = null;
            this.navigationButtons = null;
            this.visualStatesItemPresenters = null;
        }

        /// <summary>
        /// Gets the button used for navigation to an item by title from the radial menu. Used for items with children.
        /// </summary>
        /// <param name="itemHeader"></param>
        /// <returns>NavigationItemButton</returns>
        public INavigationItemButton GetItemNavigationButton(string itemHeader)
        {
            // Throws if no item has this header.
            IRadRadialMenuItem radialMenuItem = GetRadialMenuItemByHeader(itemHeader);

            foreach (NavigationItemButton button in NavigationButtons)
            {
                // The first button whose arrow lies on a segment crossing the item's rectangle
                // wins. Null means no collected button matched, which GoToItemChildren reports as
                // the item having no children.
                if (IsElementPartOfRadRadialMenuItem(button.Arrow, radialMenuItem))
                {
                    return button;
                }
            }

            return null;
        }

        /// <summary>
        /// Clicks the button used for navigation to an item by title from the radial menu. Used for items with children.
        /// </summary>
        /// <param name="itemHeader"></param>
        public void GoToItemChildren(string itemHeader)
        {
            INavigationItemButton button = GetItemNavigationButton(itemHeader);
            if (button == null)
            {
                throw new ArgumentException(String.Format("Item with header \"{0}\" does not have children.", itemHeader));
            }

            // The arrow part is clicked rather than the button itself. The menu and both rings are
            // then waited on, without the visibility checks used by ClickTheCentralButton.
            button.Arrow.User.Click();
            this.Wait.ForNoMotion(200, 100, 5000);
            InnerRingBackground.Wait.ForNoMotion(200, 100, 5000);
            OutterRingBackground.Wait.ForNoMotion(200, 100, 5000);
        }

        public bool IsItemSelected(string itemHeader)
        {
            IRadRadialMenuItem item = GetRadialMenuItemByHeader(itemHeader);
            // The item is waited on and refreshed so its rectangle is current before matching.
            item.Wait.ForNoMotion(100, 50, 10000);
            item.Refresh();

            foreach (VisualStatesItemPresenter visualPresenter in VisualStatesItemPresenters)
            {
                // Presenters are matched by their Arrow part, and the state is read from the
                // selected path's visibility. The method returns false when no presenter matches.
                if (IsElementPartOfRadRadialMenuItem(visualPresenter.Arrow, item))
                {
                    return visualPresenter.IsSelected;
                }
            }

            return false;
        }

        public bool IsItemHighlighted(string itemHeader)
        {
            IRadRadialMenuItem item = GetRadialMenuItemByHeader(itemHeader);
            item.Wait.ForNoMotion(100, 50, 10000);
            item.Refresh();
            foreach (VisualStatesItemPresenter visualPresenter in VisualStatesItemPresenters)
            {
                // Highlight matching uses the HoverArrow part instead of Arrow.
                if (IsElementPartOfRadRadialMenuItem(visualPresenter.HoverArrow, item))
                {
                    return visualPresenter.IsHighlighted;
                }
            }

            return false;
        }

        public IRadRadialMenuItem GetRadialMenuItemByHeader(string itemHeader)
        {
            // Refresh updates this element, but Items stays cached, so the search runs over the
            // list collected on the first read.
            this.Refresh();
            IRadRadialMenuItem radialMenuItem = null;
            foreach (IRadRadialMenuItem menuItem in Items)
            {
                // The string comparison is exact and case sensitive, and the first item with a
                // matching header is used.
                if (menuItem.Header == itemHeader)
                {
                    radialMenuItem = menuItem;
                    break;
                }
            }

            if (radialMenuItem == null)
            {
                // Throws instead of returning null, so callers can use the result directly.
                throw new NullReferenceException(String.Format("Item with header \"{0}\" was not found!", itemHeader));
            }

            return radialMenuItem;
        }


        /// <summary>
        /// Clicks on the menu's central button.
        /// </summary>
        public void ClickTheCentralButton()
        {
            this.CentralButton.User.Click();
            this.Wait.ForNoMotion(200, 100, 5000);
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
            IRadRadialMenuItem item = GetRadialMenuItemByHeader(itemHeader);
            // Unlike the other actions, no wait follows this click.
            item.User.Click();
        }

        #endregion

        #region IsElementPartOfRadRadialMenuItem

        private bool IsElementPartOfRadRadialMenuItem(FrameworkElement element, IRadRadialMenuItem item)
        {
            RectangleF rectOfButton, rectOfCenter, rectOfItem;
            // For a context menu all three rectangles are taken relative to the overlay canvas;
            // otherwise GetRectangle's default frame is used. All three must share one frame for
            // the geometry to compare.
            if (this.IsContextMenu)
            {
                rectOfButton = element.GetRectangle(CanvasPanel);
                rectOfCenter = CentralButton.GetRectangle(CanvasPanel);
                rectOfItem = (item as FrameworkElement).GetRectangle(CanvasPanel);
            }
            else
            {
                rectOfButton = element.GetRectangle();
                rectOfCenter = CentralButton.GetRectangle();
                rectOfItem = (item as FrameworkElement).GetRectangle();
            }

            // Centre of the central button, truncated to whole numbers. For example, a rectangle
            // from (100,100) to (140,140) gives the point (120,120).
            float x = rectOfCenter.Left + (rectOfCenter.Right - rectOfCenter.Left) / 2;
            float y = rectOfCenter.Top + (rectOfCenter.Bottom - rectOfCenter.Top) / 2;
            Point p1 = new Point((int)x, (int)y);

            // The center of the button rectangle is used as the second end of the ray from the
            // center.
            float endX = rectOfButton.Left + (rectOfButton.Right - rectOfButton.Left) / 2;
            float endY = rectOfButton.Top + (rectOfButton.Bottom - rectOfButton.Top) / 2;
            Point p2 = new Point((int)endX, (int)endY);

            // Corners of the item rectangle. The edges p3-p4 (top), p5-p6 (bottom), p3-p5 (left)
            // and p4-p6 (right) are each tested against the segment p1-p2.
            Point p3 = new Point((int)rectOfItem.Left, (int)rectOfItem.Top);
            Point p4 = new Point((int)rectOfItem.Right, (int)rectOfItem.Top);
            Point p5 = new Point((int)rectOfItem.Left, (int)rectOfItem.Bottom);
            Point p6 = new Point((int)rectOfItem.Right, (int)rectOfItem.Bottom);

            // Crossing any one edge is enough to tie the element to the item.
            if (AreLineSegmentsIntersecting(p3, p4, p1, p2))
            {
                return true;
            }

            if (AreLineSegmentsIntersecting(p5, p6, p1, p2))
            {
                return true;
            }

            if (AreLineSegmentsIntersecting(p3, p5, p1, p2))
            {
                return true;
            }

            if (AreLineSegmentsIntersecting(p4, p6, p1, p2))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tests whether segment p1-p2 meets segment p3-p4. It finds where the two infinite lines
        /// cross, then checks that this point lies on both segments by comparing the sum of its
        /// distances to each segment's endpoints with that segment's length.
        /// </summary>
        private bool AreLineSegmentsIntersecting(Point p1, Point p2, Point p3, Point p4)
        {
            float a = p2.X - p1.X;
            float b = p2.Y - p1.Y;
            float c = p4.X - p3.X;
            float d = p4.Y - p3.Y;
            float e = p1.X - p3.X;
            float f = p1.Y - p3.Y;
            float L1 = (float)Math.Sqrt(a * a + b * b);
            float L2 = (float)Math.Sqrt(c * c + d * d);

            // An absolute cosine of exactly 1 means the directions are parallel or opposite, and
            // such segments are reported as not intersecting.
            if (System.Math.Abs((a * c + b * d) / (L1 * L2)) == 1)
            {
                return false;
            }

            float r;
            float s;
            float denominator;
            System.Drawing.PointF intersectingPoint = new System.Drawing.PointF(0.0f, 0.0f);

            // The denominator is the cross product of the two direction vectors. dist1 is the
            // fraction along p1-p2 at which the lines cross.
            denominator = d * a - c * b;
            // calculate the distance to intersection point
            float dist1 = (c * f - d * e) / denominator;

            // calculate the relative position of the intersection point on each line
            intersectingPoint.X = p1.X + dist1 * a;
            intersectingPoint.Y = p1.Y + dist1 * b;

            // r is the crossing point's distance to p1 plus its distance to p2, and it equals L1
            // only when the point lies between them. For the segment (0,0)-(10,0), the point (4,0)
            // gives 4+6=10, while (12,0) gives 12+2=14.
            a = intersectingPoint.X - p1.X;
            c = intersectingPoint.X - p2.X;
            b = intersectingPoint.Y - p1.Y;
            d = intersectingPoint.Y - p2.Y;
            r = (float)(System.Math.Sqrt(a * a + b * b) + System.Math.Sqrt(c * c + d * d));

            // s makes the same check for the segment p3-p4 against its length L2.
            a = intersectingPoint.X - p3.X;
            c = intersectingPoint.X - p4.X;
            b = intersectingPoint.Y - p3.Y;
            d = intersectingPoint.Y - p4.Y;
            s = (float)(System.Math.Sqrt(a * a + b * b) + System.Math.Sqrt(c * c + d * d));

            // The 0.01 tolerance absorbs float rounding, so a crossing at an endpoint still counts
            // as an intersection.
            if (System.Math.Abs(L1 - r) > 0.01 || System.Math.Abs(L2 - s) > 0.01)
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
