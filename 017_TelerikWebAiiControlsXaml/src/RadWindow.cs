/*
 * Drives a window control under automation. Window state is read from automation properties on the
 * live element, and actions are performed by clicking named template buttons or dragging with the
 * mouse. Resize picks a window edge or corner, moves the grab point one pixel inward from it, and
 * then drags by the given offsets; the eight directional helpers only choose which edge or corner
 * to use. MoveBy drags the thumb named titleThumb through DragThumbTo. The CloseTo checks compare
 * the measured size or position with an expected value, allowing a difference of up to Offset
 * pixels.
 */
using System;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadWindow : ContentControl,
        IRadWindow
    {
        #region Properties
        /// <summary>
        /// Typed as object; IsMaximized and IsMinimized compare its string form with "Maximized"
        /// and "Minimized", so any other state makes both of them false.
        /// </summary>
        private static AutomationProperty windowState =
            new AutomationProperty("WindowState", typeof(object));

        private static AutomationProperty isModalProperty =
            new AutomationProperty("IsModal", typeof(bool));

        private static AutomationProperty isOpenProperty =
            new AutomationProperty("IsOpen", typeof(bool));

        private static AutomationProperty canMoveProperty =
            new AutomationProperty("CanMove", typeof(bool));

        private static AutomationProperty canCloseProperty =
            new AutomationProperty("CanClose", typeof(bool));

        private static AutomationProperty restoreMinimizedLocationProperty =
            new AutomationProperty("RestoreMinimizedLocation", typeof(bool));

        private static AutomationProperty isActiveWindowProperty =
            new AutomationProperty("IsActiveWindow", typeof(bool));

        private static AutomationProperty leftProperty =
            new AutomationProperty("Left", typeof(double));

        private static AutomationProperty topProperty =
            new AutomationProperty("Top", typeof(double));

        private static AutomationProperty leftOffsetProperty =
            new AutomationProperty("LeftOffset", typeof(double));

        private static AutomationProperty topOffsetProperty =
            new AutomationProperty("TopOffset", typeof(double));

        /// <summary>
        /// Tolerance in pixels for the CloseTo checks; DragThumbTo also uses it, as Offset - 1 = 3,
        /// as the horizontal shift for the SW and NW thumbs.
        /// </summary>
        private const int Offset = 4;
        #endregion

        #region Ctor

        /// <summary>
        /// Creates automation instance
        /// </summary>
        public RadWindow()
        {
        }

        #endregion
        #region Methods

        public string Title
        {
            get
            {
                // The title is the text of the grid named HeaderContent; if that grid is missing,
                // the result is an empty string rather than null.
                Grid headerText = this.Find.ByName<Grid>("HeaderContent");

                if (headerText == null)
                {
                    return string.Empty;
                }

                return headerText.Text;
            }
        }

        public bool IsMaximized
        {
            get
            {
                return GetProperty(windowState).ToString().Equals("Maximized");
            }
        }

        public bool IsMinimized
        {
            get
            {
                return GetProperty(windowState).ToString().Equals("Minimized");
            }
        }

        public bool IsModal
        {
            get
            {
                return (bool)GetProperty(isModalProperty);
            }
        }

        public bool IsOpen
        {
            get
            {
                // This getter and the four after it pass false as a second argument to
                // GetProperty, which IsModal, Left and Top do not.
                return (bool)GetProperty(isOpenProperty, false);
            }
        }

        public bool CanMove
        {
            get
            {
                return (bool)GetProperty(canMoveProperty, false);
            }
        }

        public bool CanClose
        {
            get
            {
                return (bool)GetProperty(canCloseProperty, false);
            }
        }

        public bool RestoreMinimizedLocation
        {
            get
            {
                return (bool)GetProperty(restoreMinimizedLocationProperty, false);
            }
        }

        public bool IsActiveWindow
        {
            get
            {
                return (bool) GetProperty(isActiveWindowProperty, false);
            }
        }

        public double Left
        {
            get
            {
                return (double)GetProperty(leftProperty);
            }
            set
            {
                // Writes through to the live control; HorizontalCoordinateCloseTo reads this same
                // property back.
                SetProperty(leftProperty, value);
            }
        }

        public double Top
        {
            get 
            {
                return (double)GetProperty(topProperty);
            }
            set 
            { 
                SetProperty(topProperty, value); 
            }
        }
        #endregion
        #region Public Properties

        public ContentPresenter ContentPresenterElement
        {
            get
            {
                return this.Find.ByName<ContentPresenter>("ContentElement");
            }
        }

        [Obsolete("The property is deprecated. The property is removed from RadWindow in 2011.2.712")]
        public double LeftOffset
        {
            get { return (double)GetProperty(leftOffsetProperty); }
            set { SetProperty(leftOffsetProperty, value); }
        }

        [Obsolete("The property is deprecated. The property is removed from RadWindow in 2011.2.712")]
        public double TopOffset
        {
            get { return (double)GetProperty(topOffsetProperty); }
            set { SetProperty(topOffsetProperty, value); }
        } 
        #endregion

        #region Overrides
        /// <summary>
        /// Close, Maximize, Minimize and Restore each click a template button, found by its part
        /// name through ButtonClick.
        /// </summary>
        public void Close()
        {
            this.ButtonClick("PART_CloseButton");
        }

        public void Maximize()
        {
            this.ButtonClick("PART_MaximizeButton");
        }

        public void Minimize()
        {
            this.ButtonClick("PART_MinimizeButton");
        }

        public void Restore()
        {
            this.ButtonClick("PART_RestoreButton");
        }

        public void MoveBy(int offsetByX, int offsetByY)
        {
            // Since thumb.Name is titleThumb, DragThumbTo takes its default branch and drags by
            // the plain offsets.
            this.DragThumbTo("titleThumb", offsetByX, offsetByY);
        }

        public void Resize(OffsetReference startPoint, int offsetByX, int offsetByY)
        {
            // The center is rejected before the switch, because there is no edge to grab there.
            if (startPoint == OffsetReference.AbsoluteCenter)
            {
                throw new ArgumentException(
                    "Can not start to resize from the center of the window. Please chose another start point for resizing.");
            }

            // posX and posY give the offset of the grab point from the start point: one pixel
            // toward the inside of the window on each axis the edge touches. For example,
            // TopRightCorner gives (-1, +1), one pixel left of and one pixel below the corner.
            int posX = 0;
            int posY = 0;
            int delta = 1;

            switch (startPoint)
            { 
                case OffsetReference.BottomCenter: 
                {
                    posY -= delta;
                    break;
                }
                case OffsetReference.BottomLeftCorner:
                {
                    posX += delta;
                    posY -= delta;
                    break;
                }
                case OffsetReference.BottomRightCorner:
                {
                    posX -= delta;
                    posY -= delta;
                    break;
                }
                case OffsetReference.LeftCenter:
                {
                    posX += delta;
                    break;
                }
                case OffsetReference.RightCenter:
                {
                    posX -= delta;
                    break;
                }
                case OffsetReference.TopCenter:
                {
                    posY += delta;
                    break;
                }
                case OffsetReference.TopLeftCorner:
                {
                    posX += delta;
                    posY += delta;
                    break;
                }
                case OffsetReference.TopRightCorner:
                {
                    posX -= delta;
                    posY += delta;
                    break;
                }
                // Reached by any OffsetReference value that has no case above.
                default: 
                {
                    throw new ArgumentException("Invalid start point: " + startPoint.ToString() + " !");
                }
            }

            // Both ends of the drag are given relative to the same rectangle and start point. The
            // grab uses the one-pixel nudge, and the drop uses offsetByX and offsetByY. For
            // ResizeRight(50), the drag starts one pixel left of the right-center point, with a
            // drop offset of (50, 0).
            System.Drawing.Rectangle absolutebound = this.GetScreenRectangle();
            this.Application.Manager.Desktop.Mouse.DragDrop(
                absolutebound,
                posX,
                posY,
                startPoint,
                absolutebound,
                offsetByX,
                offsetByY,
                startPoint,
                5,
                0);
        }

        /// <summary>
        /// Each helper below names the edge or corner in its method name and passes 0 for the axis
        /// it does not move.
        /// </summary>
        public void ResizeUp(int offsetByY)
        {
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

        /// <summary>
        /// ActualWidth is compared within Offset pixels: 402 against 400 gives a difference of 2,
        /// which is at most 4, so the result is true; 405 against 400 gives 5, so the result is
        /// false.
        /// </summary>
        public bool WidthCloseTo(double width)
        {
            return Math.Abs(this.ActualWidth - width) <= Offset;
        }

        public bool HeightCloseTo(double height)
        {
            return Math.Abs(this.ActualHeight - height) <= Offset;
        }

        /// <summary>
        /// Uses the Left automation property rather than the on-screen rectangle;
        /// VerticalCoordinateCloseTo does the same with Top.
        /// </summary>
        public bool HorizontalCoordinateCloseTo(double horizontalCoordinates)
        {
            return Math.Abs(this.Left - horizontalCoordinates) <= Offset;
        }
        public bool VerticalCoordinateCloseTo(double verticalCoordinates)
        {
            return Math.Abs(this.Top - verticalCoordinates) <= Offset;
        }
        #endregion
        #region Private

        /// <summary>
        /// Finds the thumb by name under the window and throws InvalidOperationException when none
        /// is found. Within this class, only MoveBy calls it.
        /// </summary>
        private void DragThumbTo(string thumbName, int offsetByX, int offsetByY)
        {        
            Thumb thumb = this.Find.ByName<Thumb>(thumbName);

            if (thumb == null)
            {
                throw new InvalidOperationException(
                    "Cannot perfom this drag/drop operation with the window, the thumb \'" +
                    thumbName + "\' is missing!");
            }

            // The thumb's name selects the anchor of the drag. E and SE drag from their right-side
            // anchor with no extra shift. SW and NW start 3 pixels right of their left corner and
            // 1 pixel up or down respectively, so SW uses (3, -1) from the bottom-left corner. Any
            // other name uses the plain drag.
            switch (thumb.Name)
            {
                case "E":
                {
                    thumb.User.DragTo(offsetByX, offsetByY, 0, 0, OffsetReference.RightCenter);
                    break;
                }
                case "SE":
                {                    
                    thumb.User.DragTo(offsetByX, offsetByY, 0, 0, OffsetReference.BottomRightCorner);
                    break;
                } 
                case "SW":
                {
                    thumb.User.DragTo(offsetByX, offsetByY, Offset - 1, -1, OffsetReference.BottomLeftCorner);
                    break;
                }
                case "NW":
                {
                    thumb.User.DragTo(offsetByX, offsetByY, Offset - 1, 1, OffsetReference.TopLeftCorner);
                    break;
                }
                default:
                {
                    thumb.User.DragTo(offsetByX, offsetByY);
                    break;
                }
            }
        }

        /// <summary>
        /// Searches the window's visual tree for the element with this name and clicks it as a user
        /// would.
        /// </summary>
        private void ButtonClick(string buttonName)
        {
            this.Find.ByName(buttonName).User.Click();
        }

        #endregion
    }
}
