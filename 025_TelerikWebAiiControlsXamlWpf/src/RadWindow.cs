/*
 * Wraps a window control and drives it the way a user would. State and placement values are read
 * through static AutomationProperty descriptors. The close, maximize, minimize and restore actions
 * click named template buttons through ButtonClick, and moving the window drags its title thumb.
 * Resizing does not use the thumbs: it does a desktop mouse drag computed from the window's screen
 * rectangle. The CloseTo helpers give tests a tolerance of 4 units when checking size and position
 * after such drags.
 */
using System;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;
using System.Drawing;
using ArtOfTest.WebAii;
using Rectangle = System.Drawing.Rectangle;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadWindow : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl, IRadWindow
    {
        /// <summary>
        /// Typed as object; IsMaximized and IsMinimized compare only its ToString text.
        /// </summary>
        private static AutomationProperty windowState = new AutomationProperty("WindowState", typeof(object));
        private static AutomationProperty isModalProperty = new AutomationProperty("IsModal", typeof(bool));
        private static AutomationProperty isOpenProperty = new AutomationProperty("IsOpen", typeof(bool));
        private static AutomationProperty canMoveProperty = new AutomationProperty("CanMove", typeof(bool));
        private static AutomationProperty canCloseProperty = new AutomationProperty("CanClose", typeof(bool));
        private static AutomationProperty restoreMinimizedLocationProperty = new AutomationProperty("RestoreMinimizedLocation", typeof(bool));
        private static AutomationProperty isActiveWindowProperty = new AutomationProperty("IsActiveWindow", typeof(bool));
        private static AutomationProperty leftProperty = new AutomationProperty("Left", typeof(double));
        private static AutomationProperty topProperty = new AutomationProperty("Top", typeof(double));

        /// <summary>
        /// Descriptors for the deprecated offset properties, read and written the same way as Left
        /// and Top.
        /// </summary>
        private static AutomationProperty leftOffsetProperty = new AutomationProperty("LeftOffset", typeof(double));
        private static AutomationProperty topOffsetProperty = new AutomationProperty("TopOffset", typeof(double));
        /// <summary>
        /// Inclusive tolerance shared by the four CloseTo checks.
        /// </summary>
        private const int Offset = 4;

        public RadWindow()
            : base()
        {

        }

        public string Title
        {
            get
            {
                // Returns the text of the HeaderContent grid, or an empty string when the grid is
                // not found.
                ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid headerElement = Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid>("HeaderContent");
                if (headerElement == null)
                {
                    return string.Empty;
                }
                return headerElement.Text;
            }
        }

        public bool IsMaximized
        {
            get
            {
                // Exact, case-sensitive text comparison; a state with any other text makes both
                // IsMaximized and IsMinimized false.
                return ((this.GetProperty(windowState).ToString()).Equals("Maximized"));
            }
        }

        public bool IsMinimized
        {
            get
            {
                return ((this.GetProperty(windowState).ToString()).Equals("Minimized"));
            }
        }

        public bool IsModal
        {
            get
            {
                // Unlike the flag getters below, this call passes no fallback value, and the
                // result is unboxed directly to bool.
                return (bool)this.GetProperty(isModalProperty);
            }
        }

        public bool IsOpen
        {
            get
            {
                // This getter and the following four pass false as the fallback value to
                // GetProperty before the unboxing cast.
                return (bool)(this.GetProperty(isOpenProperty, false));
            }
        }

        public bool CanMove
        {
            get
            {
                return (bool)(this.GetProperty(canMoveProperty, false));
            }
        }

        public bool CanClose
        {
            get
            {
                return (bool)(this.GetProperty(canCloseProperty, false));
            }
        }

        public bool RestoreMinimizedLocation
        {
            get
            {
                return (bool)(this.GetProperty(restoreMinimizedLocationProperty, false));
            }
        }

        public bool IsActiveWindow
        {
            get
            {
                return (bool)(this.GetProperty(isActiveWindowProperty, false));
            }
        }

        public double Left
        {
            get
            {
                // Left and Top are the values that the coordinate CloseTo checks compare against.
                return (double)this.GetProperty(leftProperty);
            }
            set
            {
                this.SetProperty(leftProperty, value);
            }
        }

        public double Top
        {
            get
            {
                return (double)this.GetProperty(topProperty);
            }
            set
            {
                this.SetProperty(topProperty, value);
            }
        }

        public ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter ContentPresenterElement
        {
            get
            {
                // Found by the template part name ContentElement on each access.
                return Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter>("ContentElement");
            }
        }

        [Obsolete("The property is deprecated. The property is removed from RadWindow in 2011.2.712")]
        public double LeftOffset
        {
            get
            {
                return (double)this.GetProperty(leftOffsetProperty);
            }
            set
            {
                this.SetProperty(leftOffsetProperty, value);
            }
        }

        [Obsolete("The property is deprecated. The property is removed from RadWindow in 2011.2.712")]
        public double TopOffset
        {
            get
            {
                return (double)this.GetProperty(topOffsetProperty);
            }
            set
            {
                this.SetProperty(topOffsetProperty, value);
            }
        }


        public void Close()
        {
            // Close, Maximize, Minimize and Restore each click a template button found by its part
            // name.
            ButtonClick("PART_CloseButton");
        }

        public void Maximize()
        {
            ButtonClick("PART_MaximizeButton");
        }

        public void Minimize()
        {
            ButtonClick("PART_MinimizeButton");
        }

        public void Restore()
        {
            ButtonClick("PART_RestoreButton");
        }

        public void MoveBy(int offsetByX, int offsetByY)
        {
            // Moves the window by dragging the title thumb by the given offsets; DragThumbTo
            // throws InvalidOperationException when that thumb is missing.
            DragThumbTo("titleThumb", offsetByX, offsetByY);
        }

        public void Resize(OffsetReference startPoint, int offsetByX, int offsetByY)
        {
            // The center is rejected up front because a resize has to start from an edge or
            // corner. Any other OffsetReference value not listed in the switch is rejected by its
            // default branch.
            if (startPoint == OffsetReference.AbsoluteCenter)
            {
                throw new ArgumentException("Can not start to resize from the center of the window. Please chose another start point for resizing.");
            }
            int X = 0;
            int Y = 0;
            // X and Y nudge the grab point one pixel inward from the chosen edge or corner, so the
            // press lands just inside the window's rectangle. For example, BottomRightCorner gives
            // X = -1 and Y = -1, one pixel left of and above that corner.
            int OFFSET = 1;

            switch (startPoint)
            {
                case OffsetReference.BottomCenter:
                    Y -= OFFSET;
                    break;
                case OffsetReference.BottomLeftCorner:
                    X += OFFSET;
                    Y -= OFFSET;
                    break;
                case OffsetReference.BottomRightCorner:
                    X -= OFFSET;
                    Y -= OFFSET;
                    break;
                case OffsetReference.LeftCenter:
                    X += OFFSET;
                    break;
                case OffsetReference.RightCenter:
                    X -= OFFSET;
                    break;
                case OffsetReference.TopCenter:
                    Y += OFFSET;
                    break;
                case OffsetReference.TopLeftCorner:
                    X += OFFSET;
                    Y += OFFSET;
                    break;
                case OffsetReference.TopRightCorner:
                    X -= OFFSET;
                    Y += OFFSET;
                    break;
                default:
                    throw new ArgumentException("Invalid start point: " + startPoint.ToString() + " !");
            }

            // The rectangle is taken once, before the drag, so both the press and release points
            // are relative to the window's size and position before resizing.
            Rectangle windowRectangle = base.GetScreenRectangle();

            // Presses at the start point shifted by X and Y, and releases at the same reference
            // point of the same rectangle shifted by the caller's offsets. For example,
            // ResizeRight(50) presses one pixel left of the right-center point and releases 50
            // pixels right of it.
            this.Application.Manager.Desktop.Mouse.DragDrop(windowRectangle, X, Y, startPoint, windowRectangle, offsetByX, offsetByY, startPoint, 5, 0);

        }

        public void ResizeUp(int offsetByY)
        {
            // Each edge helper passes 0 for the axis that edge cannot change; the corner helpers
            // below pass both offsets through.
            this.Resize(OffsetReference.TopCenter, 0, offsetByY);
        }

        public void ResizeDown(int offsetByY)
        {
            this.Resize(OffsetReference.BottomCenter, 0, offsetByY);
        }

        public void ResizeLeft(int offsetByX)
        {
            this.Resize(OffsetReference.LeftCenter, offsetByX, 0);
        }

        public void ResizeRight(int offsetByX)
        {
            this.Resize(OffsetReference.RightCenter, offsetByX, 0);
        }

        public void ResizeUpLeft(int offsetByX, int offsetByY)
        {
            this.Resize(OffsetReference.TopLeftCorner, offsetByX, offsetByY);
        }

        public void ResizeUpRight(int offsetByX, int offsetByY)
        {
            this.Resize(OffsetReference.TopRightCorner, offsetByX, offsetByY);
        }

        public void ResizeDownLeft(int offsetByX, int offsetByY)
        {
            this.Resize(OffsetReference.BottomLeftCorner, offsetByX, offsetByY);
        }

        public void ResizeDownRight(int offsetByX, int offsetByY)
        {
            this.Resize(OffsetReference.BottomRightCorner, offsetByX, offsetByY);
        }

        public bool WidthCloseTo(double width)
        {
            // True when the difference is at most Offset; for example, an ActualWidth of 300
            // matches 304 but not 305.
            return Math.Abs(this.ActualWidth - width) <= Offset;
        }

        public bool HeightCloseTo(double height)
        {
            return Math.Abs(this.ActualHeight - height) <= Offset;
        }

        public bool HorizontalCoordinateCloseTo(double horizontalCoordinates)
        {
            // Compares against the Left value read from the application, not the screen rectangle
            // used by Resize.
            return Math.Abs(this.Left - horizontalCoordinates) <= Offset;
        }

        public bool VerticalCoordinateCloseTo(double verticalCoordinates)
        {
            return Math.Abs(this.Top - verticalCoordinates) <= Offset;
        }

        private void DragThumbTo(string thumbName, int offsetByX, int offsetByY)
        {
            // The thumb is looked up by name inside the window, and a missing thumb throws instead
            // of skipping the drag.
            ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb resizeThumb = Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb>(thumbName);
            if (resizeThumb == null)
            {
                throw new InvalidOperationException("Cannot perfom this drag/drop operation with the window, the thumb '" + thumbName + "' is missing!");
            }

            // The thumb's name chooses the reference point for the drag. MoveBy passes titleThumb,
            // which matches none of the corner or edge names, so it takes the default drag by
            // plain offsets.
            switch (resizeThumb.Name)
            {
                case "E":
                    resizeThumb.User.DragTo(offsetByX, offsetByY, 0, 0, OffsetReference.RightCenter);
                    break;
                case "SE":
                    resizeThumb.User.DragTo(offsetByX, offsetByY, 0, 0, OffsetReference.BottomRightCorner);
                    break;
                case "SW":
                    resizeThumb.User.DragTo(offsetByX, offsetByY, 3, -1, OffsetReference.BottomLeftCorner);
                    break;
                case "NW":
                    resizeThumb.User.DragTo(offsetByX, offsetByY, 3, 1, OffsetReference.TopLeftCorner);
                    break;
                default:
                    resizeThumb.User.DragTo(offsetByX, offsetByY);
                    break;
            }
        }

        private void ButtonClick(string buttonName)
        {
            // Clicks through the user-interaction layer, which drives the mouse instead of
            // invoking the button programmatically.
            this.Find.ByName(buttonName).User.Click();
        }
    }
}
