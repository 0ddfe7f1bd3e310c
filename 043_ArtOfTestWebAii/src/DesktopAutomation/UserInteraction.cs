using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.DesktopAutomation.Controls;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;

namespace ArtOfTest.WebAii.DesktopAutomation
{
    /// <summary>
    /// Provides methods for interacting with the user interface of remote system.
    /// </summary>
    public class UserInteraction
    {
        ArtOfTest.WebAii.DesktopAutomation.Controls.DesktopControl control;
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="UserInteraction"/> class.
        /// </summary>
        internal UserInteraction(DesktopControl control)
        {
            this.control = control;
        }
        #endregion

        #region Dragging
        /// <summary>
        /// Drags this DesktopToElement relative to it's position. (e.g. 50, 50 is 50,50 offset the the top-left of this element)
        /// </summary>
        /// <param name="x">The relative x-coordinate to drag to.</param>
        /// <param name="y">The relative y-coordinate to drag to.</param>
        public void DragTo(int x, int y)
        {
           
            // This will assume the AbsoluteCenter as an origin.
            DragTo(x, y, 0, 0, OffsetReference.AbsoluteCenter);
        }
        /// <summary>
        /// Drags this Element to (x,y) coordinate offset from OffsetReference
        /// </summary>
        /// <param name="x">The relative x-coordinate to drag to.</param>
        /// <param name="y">The relative y-coordinate to drag to.</param>
        /// <param name="xOffset">The relative x-coordinate offset to the OffsetReference to drag from.</param>
        /// <param name="yOffset">The relative y-coordinate offset to the OffsetReference to drag from.</param>
        /// <param name="offsetRef">The offset reference.</param>
        public void DragTo(int x, int y, int xOffset, int yOffset, OffsetReference offsetRef)
        {
            DragTo(x, y, xOffset, yOffset, offsetRef, false);
        }

        /// <summary>
        /// Drags this Element to (x,y) coordinate offset from OffsetReference
        /// </summary>
        /// <param name="x">The relative x-coordinate to drag to.</param>
        /// <param name="y">The relative y-coordinate to drag to.</param>
        /// <param name="xOffset">The relative x-coordinate offset to the OffsetReference to drag from.</param>
        /// <param name="yOffset">The relative y-coordinate offset to the OffsetReference to drag from.</param>
        /// <param name="offsetRef">The offset reference.</param>
        /// <param name="skipValidateDropLocation">When true validation is skipped</param>
        public void DragTo(int x, int y, int xOffset, int yOffset, OffsetReference offsetRef, bool skipValidateDropLocation)
        {
            Point offPoint = Win32.Mouse.CalculateOffset(control.Element.GetScreenRectangle(), new Point(xOffset, yOffset), offsetRef);

            Point finalPoint = offPoint; finalPoint.Offset(x, y);
            // Focus is set after the start point is computed, so the point comes from the bounds
            // read before any focus change.
            control.Element.SetFocus();
            Desktop.Mouse.DragDrop(offPoint, finalPoint);
        }

        /// <summary>
        /// Performs a drag from the center of this DesktopElement to the center
        /// of the specified DesktopElementr
        /// </summary>
        /// <param name="dropTarget"></param>
        public void DragTo(DesktopElement dropTarget)
        {
            DragTo(0, 0, OffsetReference.AbsoluteCenter, dropTarget, 0, 0, OffsetReference.AbsoluteCenter);
        }

        /// <summary>
        /// Performs a drag from this element to the DropTarget with offsets specified for each.
        /// </summary>
        /// <param name="startOffsetX">The horizontal offset for the start point.</param>
        /// <param name="startOffsetY">The vertical offset for the start point.</param>
        /// <param name="startOffsetReference">The offset reference to use for start point.</param>
        /// <param name="dropTarget">The drop target.</param>
        /// <param name="endOffsetX">The horizontal offset for the end point.</param>
        /// <param name="endOffsetY">The vertical offset for the end point.</param>
        /// <param name="endOffsetReference">The offset reference to use for end point.</param>
        public void DragTo(int startOffsetX, int startOffsetY, OffsetReference startOffsetReference,
                            DesktopElement dropTarget, int endOffsetX, int endOffsetY, OffsetReference endOffsetReference)
        {
            DragTo(startOffsetX, startOffsetY, startOffsetReference, ActionPointUnitType.Pixel, dropTarget, endOffsetX, endOffsetY, endOffsetReference, ActionPointUnitType.Pixel, false);
        }
        /// <summary>
        /// Performs a drag from this element to the DropTarget with offsets specified for each.
        /// </summary>
        /// <param name="startOffsetX">The horizontal offset for the start point.</param>
        /// <param name="startOffsetY">The vertical offset for the start point.</param>
        /// <param name="startOffsetReference">The offset reference to use for start point.</param>
        /// <param name="startUnitType">The unit type x and y offsets represent</param>
        /// <param name="dropTarget">The drop target.</param>
        /// <param name="endOffsetX">The horizontal offset for the end point.</param>
        /// <param name="endOffsetY">The vertical offset for the end point.</param>
        /// <param name="endOffsetReference">The offset reference to use for end point.</param>
        /// <param name="endUnitType">The unit type x and y offsets represent</param>
        /// <param name="skipValidateDropLocation">When true validation is skipped</param>
        public void DragTo(int startOffsetX, int startOffsetY, OffsetReference startOffsetReference, 
            ArtOfTest.Common.ActionPointUnitType startUnitType, DesktopElement dropTarget, 
            int endOffsetX, int endOffsetY, OffsetReference endOffsetReference, 
            ArtOfTest.Common.ActionPointUnitType endUnitType, bool skipValidateDropLocation)
        {
            //calculate for percentage here
            if (startUnitType == ActionPointUnitType.Percentage)
            {
                Rectangle rect = control.Element.GetScreenRectangle();

                // Percent values scale by the element's own size with integer division,
                // truncating: 50 percent of a 101-pixel width gives 50.
                startOffsetX = startOffsetX * rect.Width / 100;
                startOffsetY = startOffsetY * rect.Height / 100;
            }

            if (endUnitType == ActionPointUnitType.Percentage)
            {
                // End percentages scale by the drop target's size, not this element's, so the same
                // percent can give different pixel offsets at each end.
                Rectangle rect = dropTarget.GetScreenRectangle();

                endOffsetX = endOffsetX * rect.Width / 100;
                endOffsetY = endOffsetY * rect.Height / 100;
            }

            //calculate the start point
            Point startPoint = Win32.Mouse.CalculateOffset(control.Element.GetScreenRectangle(), new Point(startOffsetX, startOffsetY), startOffsetReference);

            //calculate the end point
            // Get rect
            Rectangle targetRect = dropTarget.GetScreenRectangle();

            // Get dpi aware rect
            Utils.AdjustRectViaPrimaryMonitorScaleFactorForDpiAwareWindows(ref targetRect, GetElementHostHandle());

            // Calculate offset within scaled rect
            Point endPoint = Win32.Mouse.CalculateOffset(targetRect, new Point(endOffsetX, endOffsetY), endOffsetReference);

            // Both points are fixed before focus is set; if focusing moves or resizes either
            // element, the drag still uses the old coordinates.
            control.Element.SetFocus();
            Desktop.Mouse.DragDrop(startPoint, endPoint);
        }

        /// <summary>
        /// Drags this Element to (x,y) coordinate offset from it's location (e.g. 50,50 is 50 pixels south, 50 pixels east)
        /// </summary>
        /// <param name="x">The relative x-coordinate to drag to.</param>
        /// <param name="y">The relative y-coordinate to drag to.</param>
        /// <param name="autoDetectStartHotSpot">Determines if the automation framework should find the start "hot spot" of the cursor instiating the
        /// drag operation.  If the start "hot spot" detection isn't diabled, this Element MUST have already called SetFocus().</param>
        public void DragTo(int x, int y, bool autoDetectStartHotSpot)
        {
            // Passes a null cursor and a 50-pixel search radius for hot-spot detection.
            DragTo(x, y, autoDetectStartHotSpot, null, 50);
        }
        /// <summary>
        /// Drags this Element to (x,y) coordinate offset from it's location (e.g. 50,50 is 50 pixels south, 50 pixels east)
        /// </summary>
        /// <param name="x">The relative x-coordinate to drag to.</param>
        /// <param name="y">The relative y-coordinate to drag to.</param>
        /// <param name="autoDetectStartHotSpot">Determines if the automation framework should find the start "hot spot" of the cursor instiating the
        /// drag operation.  If the start "hot spot" detection isn't diabled, this Element MUST have already called SetFocus().</param>
        /// <param name="hotSpotCursor">The hot spot cursor.</param>
        /// <param name="radius">The detection radius in pixels to use when looking for the desired cursor.</param>
        public void DragTo(int x, int y, bool autoDetectStartHotSpot, Cursor hotSpotCursor, int radius)
        {
            DragTo(x, y, autoDetectStartHotSpot, hotSpotCursor, radius, false);
        }

        /// <summary>
        /// Drags this Element to (x,y) coordinate offset from it's location (e.g. 50,50 is 50 pixels south, 50 pixels east)
        /// </summary>
        /// <param name="x">The relative x-coordinate to drag to.</param>
        /// <param name="y">The relative y-coordinate to drag to.</param>
        /// <param name="autoDetectStartHotSpot">Determines if the automation framework should find the start "hot spot" of the cursor instiating the
        /// drag operation.  If the start "hot spot" detection isn't diabled, this Element MUST have already called SetFocus().</param>
        /// <param name="hotSpotCursor">The hot spot cursor.</param>
        /// <param name="radius">The detection radius in pixels to use when looking for the desired cursor.</param>
        /// <param name="skipValidateDropLocation">When true validation is skipped</param>
        public void DragTo(int x, int y, bool autoDetectStartHotSpot, Cursor hotSpotCursor, int radius, bool skipValidateDropLocation)
        {
            // If the user explicitly dis-allowed auto hot spot cursor detection, use the
            // currently set cursor.
            if (!autoDetectStartHotSpot)
            {
                // This path ignores the hot-spot cursor and radius and drags from the element
                // center.
                DragTo(x, y);
            }
            else
            {
                //make sure the desktop element has focus before detecting the "hot spot"
                control.Element.SetFocus();

                Rectangle elementRect = control.Element.GetScreenRectangle();
                // The hot spot is found inside the element's screen rectangle, and the drag offset
                // is applied to that point rather than to the center.
                Point startPoint = Desktop.Mouse.DetectHotSpot(elementRect, hotSpotCursor, radius);

                Point finalPoint = startPoint; finalPoint.Offset(x, y);
                Desktop.Mouse.DragDrop(startPoint, finalPoint);
            }
        }
        #endregion

        #region Mouse Clicks

        /// <summary>
        /// Perform a left click
        /// </summary>
        public void Click()
        {
            Click(MouseClickType.LeftClick);
        }
        ///<summary>
        /// Clicks on a point absolute on the monitor.
        ///</summary>
        ///<param name="absolutePoint">Point to click</param>
        public void ClickPoint(Point absolutePoint)
        {
            ClickPoint(MouseClickType.LeftClick, absolutePoint);
        }
        /// <summary>
        /// Clicks on a point absolute on the monitor and performs the specified clickType
        /// </summary>
        public void ClickPoint(MouseClickType clickType, Point absolutePoint)
        {
            // SET FOCUS
            control.Element.SetFocus();
            // The point is in absolute screen coordinates, so no element offset is added; the
            // element is only focused first.
            Desktop.Mouse.Click(clickType, absolutePoint);
        }

        /// <summary>
        /// Performs a click on the desktop element currently happening. If it's a keyboard element, OffsetCoordinates are 
        /// simply added as the total, else is a plane OffsetReference reference area provided. (Center of element, bottomleft, right, etc.)
        /// </summary>
        public void Click(MouseClickType clickType)
        {
            // This will assume the AbsoluteCenter as an origin.
            Click(clickType, new Point(0, 0), OffsetReference.AbsoluteCenter);
        }

        /// <summary>
        /// Performs a click on the desktop element currently happening. If it's a keyboard element, OffsetCoordinates are 
        /// simply added as the total, else is a plane OffsetReference reference area provided. (Center of element, bottomleft, right, etc.)
        /// </summary>
        /// <param name="clickType">Type of mouse click.</param>
        /// <param name="offsetPoint">x, y offset to click with respect to the given offset reference</param>
        public void Click(MouseClickType clickType, Point offsetPoint)
        {
            // This will assume the TopLeftCorner as an origin.
            Click(clickType, offsetPoint, OffsetReference.TopLeftCorner);
        }
        /// <summary>
        /// Performs a click on the desktop element provided. If it's an element, OffsetCoordinates are 
        /// simply added as the total, else is a plane OffsetReference reference area provided. (Center of element, bottomleft, right, etc.)
        /// </summary>
        /// <param name="clickType">Type of mouse click.</param>
        /// <param name="x">x offset to click with respect to the given offset reference</param>
        /// <param name="y">y offset to click with respect to the given offset reference</param>
        /// <param name="reference">Offset reference to use.</param>
        public void Click(MouseClickType clickType, int x, int y, OffsetReference reference )
        {
            Click(clickType, new Point(x, y), reference);
        }
        /// <summary>
        /// Performs a click on the desktop element provided. If it's an element, OffsetCoordinates are 
        /// simply added as the total, else is a plane OffsetReference reference area provided. (Center of element, bottomleft, right, etc.)
        /// </summary>
        /// <param name="clickType">Type of mouse click.</param>
        /// <param name="x">x offset to click with respect to the given offset reference</param>
        /// <param name="y">y offset to click with respect to the given offset reference</param>
        /// <param name="reference">Offset reference to use.</param>
        /// <param name="unitType">Unit type providing x and y represent</param>
        public void Click(MouseClickType clickType, int x, int y, OffsetReference reference, ActionPointUnitType unitType)
        {
            if (unitType == ActionPointUnitType.Percentage)
            {
                RectangleF elementRect = control.Element.GetScreenRectangle();
                // Percent is converted through float arithmetic and then truncated by the cast: 33
                // percent of 200 gives 66.
                x = (int)(x * elementRect.Width /100);
                y = (int)(y * elementRect.Height/100);
            }
            Click(clickType, new Point(x, y), reference);
        }

        /// <summary>
        /// Performs a click on the desktop element provided. If it's an element, OffsetCoordinates are 
        /// simply added as the total, else is a plane OffsetReference reference area provided. (Center of element, bottomleft, right, etc.)
        /// </summary>
        /// <param name="clickType">Type of mouse click.</param>
        /// <param name="x">x offset to click with respect to the given offset reference</param>
        /// <param name="y">y offset to click with respect to the given offset reference</param>
        /// <param name="reference">Offset reference to use.</param>
        /// <param name="unitType">Unit type providing x and y represent</param>
        /// <param name="modifierKeys">Modifier keys to press on before and during click</param>
        public void Click(MouseClickType clickType, int x, int y, OffsetReference reference, ActionPointUnitType unitType, Keys modifierKeys)
        {
            // Keys.Alt, Keys.Control and Keys.Shift are modifier flags, so the matching physical
            // keys (Menu, ControlKey, ShiftKey) are pressed instead.
            if ((modifierKeys & Keys.Alt) != 0)
                Desktop.KeyBoard.KeyDown(Keys.Menu);
            if ((modifierKeys & Keys.Control) != 0)
                Desktop.KeyBoard.KeyDown(Keys.ControlKey);
            if ((modifierKeys & Keys.Shift) != 0)
                Desktop.KeyBoard.KeyDown(Keys.ShiftKey);

            // If this click throws, the modifier keys pressed above stay down.
            Click(clickType, x, y, reference, unitType);

            // Keys are released in the reverse order of pressing: Shift, then Control, then Alt.
            if ((modifierKeys & Keys.Shift) != 0)
                Desktop.KeyBoard.KeyUp(Keys.ShiftKey);
            if ((modifierKeys & Keys.Control) != 0)
                Desktop.KeyBoard.KeyUp(Keys.ControlKey);
            if ((modifierKeys & Keys.Alt) != 0)
                Desktop.KeyBoard.KeyUp(Keys.Menu);
        }

        /// <summary>
        /// Performs a click on an desktop element provided. If it's an element, OffsetCoordinates are 
        /// simply added as the total, else is a plane OffsetReference reference area provided. (Center of element, bottomleft, right, etc.)
        /// </summary>
        /// <param name="clickType">Type of mouse click.</param>
        /// <param name="offsetPoint">x, y offset to click with respect to the given offset reference</param>
        /// <param name="reference">Offset reference to use.</param>
        public void Click(MouseClickType clickType, Point offsetPoint, OffsetReference reference)
        {
            // No focus is set here, unlike the point-based and hover overloads; the click goes
            // straight to the computed screen point.
            Point p = Win32.Mouse.CalculateOffset(control.Element.GetScreenRectangle(), offsetPoint, reference);

            // DO THE ACTUAL CLICK ON THE ABSOLUTE POINT
            Desktop.Mouse.Click(clickType, p);
        }
        #endregion

        #region Mouse Move

        /// <summary>
        /// Moves the mouse to a point relative to the UI element, with an option to wait a designated 
        /// amount of time after each relative movement to smooth out mouse manipulation results.
        /// </summary>
        /// <param name="path">The path to move the mouse.</param>
        /// <param name="delayBetweenPathPoints">The delay between path points.</param>
        /// <param name="firstPointIsElementCenter">A flag specifying whether or not the first path point is the UI element center.</param>
        public void MouseMove(List<Point> path, int delayBetweenPathPoints, bool firstPointIsElementCenter)
        {
            // SET FOCUS 
            control.Element.SetFocus();

            // Focus is set before this check, so an empty path still moves focus before throwing.
            if (path.Count == 0)
                throw new ArgumentException("The path contains no points.");

            // We should always start the mouse over the UI element!
            // If no start point is provided, assume that the first place to start
            // is the point provided in the list.  Otherwise, we need to start from the UI element's
            // center.
            Point currentPoint = Point.Empty;
            //Initial path index
            int index = 0;
            // When the element's rectangle is Rectangle.Empty, the start becomes Point.Empty, the
            // top-left of the screen.
            if (firstPointIsElementCenter)
                currentPoint = GetCenterPoint(control.Element.GetScreenRectangle());
            else
            {
                // The first path point is used as the start, so the loop begins at the second
                // point.
                index = 1;
                //first point is there
                currentPoint = path.First();
            }

            // The start point and the path points are absolute screen coordinates, so the mouse
            // hovers at the start point itself.
            Desktop.Mouse.HoverOver(currentPoint);

            // A single-point path with no element-center start has nothing to move toward after
            // the hover.
            if (!firstPointIsElementCenter && path.Count == 1)
                return;

            for (int i = index; i < path.Count; i++)
            {
                // Each step moves from the previous point to the next, so the path is walked in
                // order without jumping.
                Desktop.Mouse.Move(currentPoint, path[i]);
                System.Threading.Thread.Sleep(delayBetweenPathPoints);
                currentPoint = path[i];
            }
        }

        /// <summary>
        /// The start point lies outside the element at distanceMultiple times half its size from
        /// the chosen edge, and the mouse moves inward to the center.
        /// </summary>
        internal void MouseEnter(OffsetReference enterSide, int distanceMultiple)
        {
            //SetFocus
            control.Element.SetFocus();

            //get element rect
            Rectangle elementBounds = control.Element.GetScreenRectangle();

            // calcualte enter/leave
            Point offsetPoint = CalculateEnterLeavePoint(elementBounds, enterSide, distanceMultiple);

            //move the mouse from enter point back to the element center
            Desktop.Mouse.Move(offsetPoint, Win32.Mouse.CalculateOffset(elementBounds, new Point(0, 0), OffsetReference.AbsoluteCenter));
        }

        /// <summary>
        /// Performs an "enter" of the mouse by placing the mosue outside the element, the moving the mouse in to the element along the
        /// requested hotspot edge.
        /// </summary>
        /// <param name="enterSide">The hotspot on the element to move the mouse across to perform the "enter".</param>
        public void MouseEnter(OffsetReference enterSide)
        {
            // The default multiple of 3 starts the enter farther out than the default leave, which
            // uses 2.
            MouseEnter(enterSide, 3);
        }

        /// <summary>
        /// This mirrors MouseEnter but moves from the center outward to the point beyond the chosen
        /// edge.
        /// </summary>
        internal void MouseLeave(OffsetReference leaveSide, int distanceMultiple)
        {
            //SetFocus
            control.Element.SetFocus();

            //get element rect
            Rectangle elementBounds = control.Element.GetScreenRectangle();

            // calcualte enter/leave
            Point offsetPoint = CalculateEnterLeavePoint(elementBounds, leaveSide, distanceMultiple);

            //move the mouse from the element center to the leave point
            Desktop.Mouse.Move(Win32.Mouse.CalculateOffset(elementBounds, new Point(0, 0), OffsetReference.AbsoluteCenter), offsetPoint);
        }

        /// <summary>
        /// Performs a "leave" of the mouse by placing the mouse in the element center, then moving the mouse out of the 
        /// element along the requested hotspot edge.
        /// </summary>
        /// <param name="leaveSide">The hotspot on the element to move the mouse from to perform the "leave".</param>
        public void MouseLeave(OffsetReference leaveSide)
        {
            MouseLeave(leaveSide, 2);
        }

        /// <summary>
        /// Performs a "mouse over" by placing the mouse on the element.
        /// </summary>
        public void HoverOver()
        {
            // Hovers over the whole element rectangle; the exact spot inside it is chosen by
            // Desktop.Mouse.HoverOver.
            HoverOver(control.Element.GetScreenRectangle());
        }
        /// <summary>
        /// Performs a "mouse over" by placing the mouse on the point provided
        /// </summary>
        public void HoverOver(Point p)
        {
            // The point is passed as a TopLeftCorner offset, not as an absolute screen point.
            HoverOver(p.X, p.Y, OffsetReference.TopLeftCorner);
        }
        /// <summary>
        /// Performs a "mouse over" placing the mouse on x,y point provided relative to given reference
        /// </summary>
        public void HoverOver(int x, int y, OffsetReference reference)
        {
            HoverOver(x, y, reference, ActionPointUnitType.Pixel);
        }

        /// <summary>
        /// Performs a "mouse over" placing the mouse on x,y point provided relative to given reference
        /// </summary>
        public void HoverOver(int x, int y, OffsetReference reference, ActionPointUnitType unitType)
        {
            // SET FOCUS
            control.Element.SetFocus();

            if (unitType == ActionPointUnitType.Percentage)
            {
                RectangleF elementRect = control.Element.GetScreenRectangle();
                x = (int)(x * elementRect.Width / 100);
                y = (int)(y * elementRect.Height / 100);
            }

            Desktop.Mouse.HoverOver(control.Element.GetScreenRectangle(), new Point(x, y), reference);
        }
        /// <summary>
        /// Trun the mouse wheel or track button a certailn amount at the provided
        /// spot and optionally click it first.
        /// </summary>
        /// <param name="delta">Number of wheel clicks</param>
        /// <param name="direction">Direction to turn wheel in</param>
        /// <param name="clickFirst">If true performs a click first</param>
        public void TurnMouseWheel(int delta, MouseWheelTurnDirection direction, bool clickFirst)
        {
            // Clicking first gives the element input focus; hovering only places the pointer so
            // wheel turns reach the element.
            if (clickFirst)
                Click();
            else
                HoverOver();

            // delta is a count of wheel clicks, not raw wheel units.
            Desktop.Mouse.TurnWheel(delta, direction);
        }

        internal void HoverOver(Rectangle rect)
        {
            control.Element.SetFocus();
            Desktop.Mouse.HoverOver(rect);
        }

        #endregion

        #region  Keyboard

        /// <summary>
        /// Types the specified text in the field represented by this Desktop element.
        /// The default focus area of the current element is clicked first when clickFirst is true.
        /// </summary>
        /// <param name="text">The text to type. </param>
        public void TypeText(string text, int keyPressTime, bool clickFirst)
        {
            // Without clickFirst, keystrokes go to whichever control already has keyboard focus
            // inside the element.
            if (clickFirst)
                Click();
            else
                // SET FOCUS
                HoverOver();

            Desktop.KeyBoard.TypeText(text, keyPressTime);
        }

        /// <summary>
        /// Types the specified text in the field represented by this Desktop element.
        /// The default focus area of the current element is clicked first.
        /// </summary>
        /// <param name="text">The text to type. </param>
        /// <param name="keyPressTime">The amount of time to hold the key when pressed. </param>
        public void TypeText(string text, int keyPressTime)
        {
            TypeText(text, keyPressTime, true);
        }

        /// <summary>
        /// Types the specified text in the field represented by this Desktop element.
        /// The default focus area of the current element is clicked first.
        /// </summary>
        /// <param name="text">The text to type.</param>
        /// <param name="keyPressTime">The amount of time to hold the key when pressed</param>
        /// <param name="holdTime">The time between key press events.</param>
        /// <param name="clickFirst">If true, control has to click first.</param>
        /// <param name="supportUnicode">Whether to support Unicode symbols or not. Disabling this feature would be desireable for speed but might break special characters. (default is true)</param>
        public void TypeText(string text, int keyPressTime, int holdTime, bool clickFirst, bool supportUnicode = true)
        {
            // Same choice as the two-argument overload: click to focus, or hover and rely on the
            // current focus.
            if (clickFirst)
                Click();
            else
                // SET FOCUS
                HoverOver();

            Desktop.KeyBoard.TypeText(text, keyPressTime, holdTime, supportUnicode);
        }
        /// <summary>
        /// The specified key will be pressed down, but not released. The field must have already
        /// forcused. Use this function to simulate holding down keys, while clicking and doing
        /// custom input.
        /// </summary>
        public void KeyDown(Keys key)
        {
            // SET FOCUS
            control.Element.SetFocus();

            Desktop.KeyBoard.KeyDown(key);
        }
        /// <summary>
        /// Releases the specified key without holding it. The controls needs to be focused first.
        /// Use this function to simulate holding down keys, while clicking and doing 
        /// custom input.
        /// </summary>
        public void KeyUp(Keys key)
        {
            // SET FOCUS
            control.Element.SetFocus();

            Desktop.KeyBoard.KeyUp(key);
        }

        /// <summary>
        /// Presses and releases the specified key. Provide a positive value for holdFor
        /// </summary>
        public void KeyPress(Keys key, int holdFor)
        {
            // SET FOCUS
            control.Element.SetFocus();

            Desktop.KeyBoard.KeyPress(key, holdFor);
        }
        
        #endregion

        #region Mouse Hot Spot
        /// <summary>
        /// Determines the "hotspot" of the current cursor to assist with programatically moving the mouse across the element.
        /// </summary>
        /// <param name="searchRadius">Detection radius specified in pixels.</param>
        /// <returns>A point representing the screen coords of where the developer should click to move the mouse across the element.</returns>
        public Point DetectHotSpot(int searchRadius)
        {
           return DetectHotSpot(searchRadius, null);
        }

        /// <summary>
        /// Determines the "hotspot" of the specific cursor to assist with programatically moving the mouse across the element.
        /// </summary>
        /// <param name="cursor">The desired cursor to find for slightly better accuracy.</param>
        /// <param name="searchRadius">Detection radius specified in pixels.</param>
        /// <returns>A point representing the screen coords of where the developer should click to move the mouse across the element.</returns>
        public Point DetectHotSpot(int searchRadius, Cursor cursor)
        {
            //make sure the desktop element has focus before detecting the "hot spot"
            control.Element.SetFocus();

            return Desktop.Mouse.DetectHotSpot(control.Element.GetScreenRectangle(), cursor, searchRadius);
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Returns IntPtr.Zero when there is no control, the host is not a
        /// DesktopApplicationWindow, or it has no native window.
        /// </summary>
        private IntPtr GetElementHostHandle()
        {
            // The null-conditional stops at control; Element is dereferenced and must not be null.
            DesktopApplicationWindow hostingWindow = control?.Element.Host as DesktopApplicationWindow;

            Window nativeWindow = hostingWindow?.NativeWindow;

            if (nativeWindow == null)
            {
                // No window.  Nothing to see here.
                return IntPtr.Zero;
            }

            return nativeWindow.Handle;
        }

        private Desktop Desktop
        {
            get { return Manager.Current.Desktop; }
        }

        /// <summary>
        /// This methods takes a rect, an enter/leave side, and distance multiple to calcualte a point that
        /// can be used to enter/leave an element. The enter/leave methods above, call this method to get the 
        /// point to move the mouse from/to.
        /// </summary>
        /// <param name="rect">The element rect the mouse will enter/leave</param>
        /// <param name="offset">On which side should the mouse start/end the enter/leave movement</param>
        /// <param name="distanceMultiple">Distance multiple to create the enter/leave point from the element rect</param>
        /// <returns>Point used for enter/leave</returns>
        static private Point CalculateEnterLeavePoint(Rectangle rect, OffsetReference offset, int distanceMultiple)
        {
            //calculate elment center
            Point elementCenter = Win32.Mouse.CalculateOffset(rect, new Point(0, 0), OffsetReference.AbsoluteCenter);

            // The start is the requested edge or corner point, and it is pushed outward from
            // there.
            Point edgePointValue = Win32.Mouse.CalculateOffset(rect, new Point(0, 0), offset);

            int xChange = 0;
            int yChange = 0;

            //which is our edge point
            switch (offset)
            {
                // The center cannot serve as an entry side because there is no outward direction
                // from it.
                case OffsetReference.AbsoluteCenter:
                    throw new System.ArgumentException("AbsoluteCenter is not a valid enter or leave offset!");

                case OffsetReference.TopCenter:
                    yChange = rect.Height / 2;
                    break;
                case OffsetReference.BottomCenter:
                    yChange = rect.Height / 2;
                    break;
                case OffsetReference.LeftCenter:
                    xChange = rect.Width / 2;
                    break;
                case OffsetReference.RightCenter:
                    xChange = rect.Width / 2;
                    break;
                default: // corners
                    // For corners, the x step uses half the height and the y step half the width,
                    // so the push is diagonal only when the element is square.
                    xChange = rect.Height / 2;
                    yChange = rect.Width / 2;
                    break;
            }

            //account for distance multiple
            xChange = xChange * distanceMultiple;
            // With a 100x40 rectangle and multiple 3, TopCenter moves 60 pixels up and LeftCenter
            // moves 150 pixels left of the edge.
            yChange = yChange * distanceMultiple;

            // Cases not listed here leave the edge point unchanged, because those points were
            // never pushed.
            switch (offset)
            {
                case OffsetReference.BottomCenter:
                    edgePointValue.Offset(0, yChange);
                    break;
                case OffsetReference.TopCenter:
                    edgePointValue.Offset(0, -1 * yChange);
                    break;
                case OffsetReference.LeftCenter:
                    edgePointValue.Offset(-1 * xChange, 0);
                    break;
                case OffsetReference.RightCenter:
                    edgePointValue.Offset(xChange, 0);
                    break;
                case OffsetReference.TopLeftCorner:
                    edgePointValue.Offset(xChange * -1, yChange * -1);
                    break;
                case OffsetReference.TopRightCorner:
                    edgePointValue.Offset(xChange, yChange * -1);
                    break;
                case OffsetReference.BottomLeftCorner:
                    edgePointValue.Offset(xChange * -1, yChange);
                    break;
                case OffsetReference.BottomRightCorner:
                    edgePointValue.Offset(xChange, yChange);
                    break;
            }

            return edgePointValue;
        }

        /// <summary>
        /// Retruns the center of the passed in rectangle.  If the rectangle is Rectangle.Empty,
        /// this methods returns Point.Empty.
        /// </summary>
        private Point GetCenterPoint(Rectangle rectangle)
        {
            // If the user didn't explicitly specify the start point, we will use the center of the element.
            Point? pointToClick;
            // An empty rectangle maps to Point.Empty instead of computing a center from zero size.
            if (rectangle == Rectangle.Empty)
                pointToClick = Point.Empty;
            else
                pointToClick = Win32.Mouse.CalculateOffset(rectangle, new Point(0, 0), OffsetReference.AbsoluteCenter);

            return (Point)pointToClick;
        }
        #endregion
    }
}
