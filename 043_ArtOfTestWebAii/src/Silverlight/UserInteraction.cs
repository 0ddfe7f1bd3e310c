namespace ArtOfTest.WebAii.Silverlight
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Wpf;
    using ArtOfTest.WebAii.Win32;
    using Common.Win32;
    using Telerik.TestingFramework.Interop.Win32;
    using HWND = Telerik.TestingFramework.Interop.Win32.HWND;

    /// <summary>
    /// Drives mouse and keyboard input against one element. All points are worked out from the
    /// element's current screen rectangle at the moment of each call, so moving the element between
    /// calls is allowed.
    /// </summary>
    public class UserInteraction
    {
        FrameworkElement _element;

        /// <summary>
        /// Only the element itself creates this helper, and it stays bound to that one element for
        /// its whole life.
        /// </summary>
        internal UserInteraction(FrameworkElement element)
        {
            _element = element;
        }

        /// <summary>
        /// Use this method to initiate drag and drop operations. 
        /// The drag and drop operation will be initiated from the 
        /// center of this element. Note that this coordinates of 
        /// the drop point are relative to the center of the element.
        /// </summary>
        /// <param name="x">The absolute X coordinate relative to the elements center.</param>
        /// <param name="y">The absolute Y coordinate relative to the elements center.</param>
        public void DragTo(int x, int y)
        {
            DragTo(x, y, 0, 0, OffsetReference.AbsoluteCenter);
        }

        /// <summary>
        /// Use this method to initiate drag and drop operations.
        /// The drag and drop operation will be initiated from the 
        /// center of this element. Note that this coordinates of 
        /// the drop point are relative to the center of the element.
        /// </summary>
        /// <param name="x">The absolute X coordinate relative to the elements center.</param>
        /// <param name="y">The absolute Y coordinate relative to the elements center.</param>
        /// <param name="xOffset">The X offset relative to the element. This value determines
        /// the start (mouse down) location which will be relative to the element.</param>
        /// <param name="yOffset">The Y offset relative to the element. This value determines
        /// the start (mouse down) location which will be relative to the element.</param>
        /// <param name="offsetRef">The specified reference is used to specify the origin of 
        /// the absolute offset.</param>
        public void DragTo(int x, int y, int xOffset, int yOffset, OffsetReference offsetRef)
        {
            DragTo(x, y, xOffset, yOffset, offsetRef, false);
        }

        /// <summary>
        /// Use this method to initiate drag and drop operations.
        /// The drag and drop operation will be initiated from the 
        /// center of this element. Note that this coordinates of 
        /// the drop point are relative to the center of the element.
        /// </summary>
        /// <param name="x">The absolute X coordinate relative to the elements center.</param>
        /// <param name="y">The absolute Y coordinate relative to the elements center.</param>
        /// <param name="xOffset">The X offset relative to the element. This value determines
        /// the start (mouse down) location which will be relative to the element.</param>
        /// <param name="yOffset">The Y offset relative to the element. This value determines
        /// the start (mouse down) location which will be relative to the element.</param>
        /// <param name="offsetRef">The specified reference is used to specify the origin of 
        /// the absolute offset.</param>
        /// <param name="skipValidateDropLocation">Don't validate drop location.</param>
        public void DragTo(int x, int y, int xOffset, int yOffset, OffsetReference offsetRef, bool skipValidateDropLocation)
        {
            // The rectangle is scaled before the offset is applied, so the start point and drop
            // point share the same corrected coordinates.
            Rectangle rect = _element.GetScreenRectangle();
            Utils.AdjustRectViaPrimaryMonitorScaleFactorForDpiAwareWindows(ref rect, GetElementHostHandle());

            Point startPoint = Mouse.CalculateOffset(
                rect,
                new Point(xOffset, yOffset),
                offsetRef);
            ValidateMouseLocationIfNeeded(startPoint);

            // The drop point is the start point moved by (x, y), so it depends on the start offset
            // and reference as well as on x and y.
            Point endPoint = startPoint;
            endPoint.Offset(x, y);
            
            if (!skipValidateDropLocation)
            {
                ValidateMouseLocationIfNeeded(endPoint);
            }
            
            // Focus is set after both points are worked out and checked, so a failed check leaves
            // focus where it was.
            _element.Application.SetWindowFocus();
            Desktop.Mouse.DragDrop(startPoint, endPoint);
        }

        /// <summary>
        /// Use this method to perform drag and drop operations. 
        /// Center of the element is used for the drag-start and the 
        /// for the drop target. This method will take into
        /// consideration the hotspot of the element being dragged.
        /// The element must be pinned.
        /// </summary>
        /// <param name="dropTarget">The target to drop this node</param>
        public void DragTo(FrameworkElement dropTarget)
        {
            DragTo(0, 0, OffsetReference.AbsoluteCenter, dropTarget, 0, 0, OffsetReference.AbsoluteCenter);
        }

        /// <summary>
        /// Use this method to perform drag and drop operations.
        /// This method takes two offsets: 
        /// startOffsetX, startOffsetY: x and y offsets to use as start point of the drag operation. 
        /// endOffsetX, endOffsetY: x and y offsets to use as end point of the drag operation. 
        /// 
        /// Depending on the start and end OffsetReferences each of the points will be calculated
        /// relative to that reference. This method will take into
        /// consideration the hotspot of the element being dragged.
        /// The element must be pinned.
        /// </summary>
        /// <param name="startOffsetX">The x offset of the start point relative to this element.</param>
        /// <param name="startOffsetY">The Y offset of the start point relative to this element.</param>
        /// <param name="startOffsetReference"></param>
        /// <param name="dropTarget">The Rectangle where to drop this element</param>
        /// <param name="endOffsetX">The x offset of the end point relative to this element.</param>
        /// <param name="endOffsetY">The Y offset of the end point relative to this element.</param>
        /// <param name="endOffsetReference">The target to drop this node</param>
        public void DragTo(int startOffsetX, int startOffsetY, OffsetReference startOffsetReference, FrameworkElement dropTarget,
            int endOffsetX, int endOffsetY, OffsetReference endOffsetReference)
        {
            DragTo(startOffsetX, startOffsetY, startOffsetReference, ActionPointUnitType.Pixel, dropTarget,
                endOffsetX, endOffsetY, endOffsetReference, ActionPointUnitType.Pixel, false);
        }

        /// <summary>
        /// Use this method to perform drag and drop operations.
        /// This method takes two offsets: 
        /// startOffsetX, startOffsetY: x and y offsets to use as start point of the drag operation. 
        /// endOffsetX, endOffsetY: x and y offsets to use as end point of the drag operation. 
        /// 
        /// Depending on the start and end OffsetReferences each of the points will be calculated
        /// relative to that reference. This method will take into
        /// consideration the hotspot of the element being dragged.
        /// The element must be pinned.
        /// </summary>
        /// <param name="startOffsetX">The x offset of the start point relative to this element.</param>
        /// <param name="startOffsetY">The Y offset of the start point relative to this element.</param>
        /// <param name="startOffsetReference"></param>
        /// <param name="startUnitType"></param>
        /// <param name="dropTarget">The Rectangle where to drop this element</param>
        /// <param name="endOffsetX">The x offset of the end point relative to this element.</param>
        /// <param name="endOffsetY">The Y offset of the end point relative to this element.</param>
        /// <param name="endOffsetReference">The target to drop this node</param>
        /// <param name="endUnitType"></param>
        /// <param name="skipValidateDropLocation">Don't validate drop location.</param>
        public void DragTo(int startOffsetX, int startOffsetY, OffsetReference startOffsetReference, ActionPointUnitType startUnitType, FrameworkElement dropTarget,
            int endOffsetX, int endOffsetY, OffsetReference endOffsetReference, ActionPointUnitType endUnitType, bool skipValidateDropLocation)
        {
            // Percentages are turned into pixels of the element's own size before any screen work.
            // At 50% of a 120 pixel wide element the X offset is 60; the result is cut down to a
            // whole pixel.
            if (startUnitType == ActionPointUnitType.Percentage)
            {
                var currentRect = _element.GetRectangle();
                startOffsetX = (int)((startOffsetX * currentRect.Width) / 100f);
                startOffsetY = (int)((startOffsetY * currentRect.Height) / 100f);
            }

            // The end percentage uses the drop target's size, not the dragged element's, so 100%
            // reaches the far edge of the target.
            if (endUnitType == ActionPointUnitType.Percentage)
            {
                var rect = dropTarget.GetRectangle();
                endOffsetX = (int)((endOffsetX * rect.Width) / 100f);
                endOffsetY = (int)((endOffsetY * rect.Height) / 100f);
            }

            Rectangle startRect = _element.GetScreenRectangle();
            Utils.AdjustRectViaPrimaryMonitorScaleFactorForDpiAwareWindows(ref startRect, GetElementHostHandle());
            
            var startPoint = Mouse.CalculateOffset(
                startRect,
                new Point(startOffsetX, startOffsetY),
                startOffsetReference);
            ValidateMouseLocationIfNeeded(startPoint);

            var endRect = dropTarget.GetScreenRectangle();
            // The target rectangle is scaled with the dragged element's host handle, which assumes
            // both live in the same window.
            Utils.AdjustRectViaPrimaryMonitorScaleFactorForDpiAwareWindows(ref endRect, GetElementHostHandle());

            var endPoint = Mouse.CalculateOffset(
                endRect,
                new Point(endOffsetX, endOffsetY),
                endOffsetReference);
           
            if (!skipValidateDropLocation)
            {
                ValidateMouseLocationIfNeeded(endPoint);
            }
            
            _element.Application.SetWindowFocus();
            Desktop.Mouse.DragDrop(startPoint, endPoint);
        }

        /// <summary>
        /// Use this method to perform drag and drop operations. 
        /// Center of the element is always used as the start point for the drag operation.
        /// If autoDetectStartHotSpot is true it will be used as a hotSpotCursor, 
        /// otherwise the specifited hotSpotCursor will be used and it is nessesary to set the
        /// right value for the cursorRadius.
        /// </summary>
        /// <param name="x">The x offset of the end point of the drag</param>
        /// <param name="y">The Y offset of the end point of the drag</param>
        /// <param name="autoDetectStartHotSpot">Specifies whether to use circular hotspot detection</param>
        public void DragTo(int x, int y, bool autoDetectStartHotSpot)
        {
            DragTo(x, y, autoDetectStartHotSpot, null, 50);
        }

        /// <summary>
        /// Use this method to perform drag and drop operations. 
        /// Center of the element is always used as the start point for the drag operation.
        /// If autoDetectStartHotSpot is true it will be used as a hotSpotCursor, 
        /// otherwise the specifited hotSpotCursor will be used and it is nessesary to set the
        /// right value for the cursorRadius.
        /// </summary>
        /// <param name="x">The x offset of the end point of the drag</param>
        /// <param name="y">The Y offset of the end point of the drag</param>
        /// <param name="autoDetectStartHotSpot">Specifies whether to use circular hotspot detection</param>
        /// <param name="hotSpotCursor">The cursor image that will be used.</param>
        /// <param name="radius">The radius inside which the cursor will be searched.</param>
        public void DragTo(int x, int y, bool autoDetectStartHotSpot, Cursor hotSpotCursor, int radius)
        {
            DragTo(x, y, autoDetectStartHotSpot, hotSpotCursor, radius, false);
        }

        /// <summary>
        /// Use this method to perform drag and drop operations. 
        /// Center of the element is always used as the start point for the drag operation.
        /// If autoDetectStartHotSpot is true it will be used as a hotSpotCursor, 
        /// otherwise the specifited hotSpotCursor will be used and it is nessesary to set the
        /// right value for the cursorRadius.
        /// </summary>
        /// <param name="x">The x offset of the end point of the drag</param>
        /// <param name="y">The Y offset of the end point of the drag</param>
        /// <param name="autoDetectStartHotSpot">Specifies whether to use circular hotspot detection</param>
        /// <param name="hotSpotCursor">The cursor image that will be used.</param>
        /// <param name="radius">The radius inside which the cursor will be searched.</param>
        /// <param name="skipValidateDropLocation">Don't validate drop location.</param>
        public void DragTo(int x, int y, bool autoDetectStartHotSpot, Cursor hotSpotCursor, int radius, bool skipValidateDropLocation)
        {
            // Without hotspot detection the cursor and radius are ignored and the drag starts from
            // the center with the drop check always run; skipValidateDropLocation has no effect on
            // this path.
            if (autoDetectStartHotSpot == false)
            {
                // The hotspot path instead sets focus before detection, because the detection
                // samples the cursor over the live screen.
                this.DragTo(x, y);
            }
            else
            {
                _element.Application.SetWindowFocus();
                // This path does no DPI adjustment, so its points are raw screen coordinates.
                Rectangle rect = _element.GetScreenRectangle();

                Point startPoint = Desktop.Mouse.DetectHotSpot(rect, hotSpotCursor, radius);
                ValidateMouseLocationIfNeeded(startPoint);

                Point endPoint = startPoint;
                endPoint.Offset(x, y);

                if (!skipValidateDropLocation)
                {
                    ValidateMouseLocationIfNeeded(endPoint);
                }
                    
                Desktop.Mouse.DragDrop(startPoint, endPoint);
            }
        }

        /// <summary>
        /// Use this method to simulate mouse click on this 
        /// element. The click will be performed at the center of the
        /// element.
        /// </summary>
        public void Click()
        {
            this.Click(MouseClickType.LeftClick);
        }

        /// <summary>
        /// The point is an absolute screen position; it is neither scaled nor checked against the
        /// element.
        /// </summary>
        public void ClickPoint(Point absolutePoint)
        {
            this.ClickPoint(MouseClickType.LeftClick, absolutePoint);
        }

        public void ClickPoint(MouseClickType clickType, Point absolutePoint)
        {
            _element.Application.SetWindowFocus();
            Desktop.Mouse.Click(clickType, absolutePoint);
        }

        /// <summary>
        /// Use this method to simulate any type of mouse click on this 
        /// element. The click will be performed at the center of the
        /// element.
        /// </summary>
        /// <param name="clickType">Click type to perform.</param>
        public void Click(MouseClickType clickType)
        {
            Click(clickType, new Point(0, 0), OffsetReference.AbsoluteCenter);
        }

        /// <summary>
        /// Use this method to simulate mouse click on the elements's
        /// top left corner.  
        /// </summary>
        /// <param name="clickType">Click type to perform.</param>
        /// <param name="offsetPoint">Offset to the specified reference. Pass in a 0 negative value to substruct.</param>
        public void Click(MouseClickType clickType, Point offsetPoint)
        {
            Click(clickType, offsetPoint, OffsetReference.TopLeftCorner);
        }

        /// <summary>
        /// Use this method to simulate mouse click on this 
        /// element.
        /// </summary>
        /// <param name="clickType">Click type to perform.</param>
        /// <param name="x">The x offset of the click relative to the reference</param>
        /// <param name="y">The y offset of the click relative to the reference</param>
        /// <param name="reference">enum OffsetReference, to specify where the click should be preformed
        /// relative to the element's rectanle using the element.Width and element.Height</param>
        public void Click(MouseClickType clickType, int x, int y, OffsetReference reference)
        {
            Click(clickType, new Point(x, y), reference);
        }

        public void Click(MouseClickType clickType, int x, int y, OffsetReference reference, ActionPointUnitType unitType)
        {
            if (unitType == ActionPointUnitType.Percentage)
            {
                System.Drawing.RectangleF rect = _element.GetRectangle();
                x = (int)((x * rect.Width) / 100f);
                y = (int)((y * rect.Height) / 100f);
            }

            Click(clickType, new Point(x, y), reference);
        }

        public void Click(MouseClickType clickType, int x, int y, OffsetReference reference, 
            ActionPointUnitType unitType, Keys modifierKeys)
        {
            // Modifiers are pressed Alt, Control, Shift and released in reverse order, so the
            // shortcut seen by the application stays nested. If the click throws, the keys stay
            // held down.
            if ((modifierKeys & Keys.Alt) != 0)
            {
                // Hold the ALT key
                Desktop.KeyBoard.KeyDown(Keys.Menu);
            }

            if ((modifierKeys & Keys.Control) != 0)
            {
                // Hold the CTRL key
                Desktop.KeyBoard.KeyDown(Keys.ControlKey);
            }

            if ((modifierKeys & Keys.Shift) != 0)
            {
                // Hold the Shift key
                Desktop.KeyBoard.KeyDown(Keys.ShiftKey);
            }

            // Now perform the click
            this.Click(clickType, x, y, reference, unitType);

            if ((modifierKeys & Keys.Shift) != 0)
            {
                // Release the Shift key
                Desktop.KeyBoard.KeyUp(Keys.ShiftKey);
            }

            if ((modifierKeys & Keys.Control) != 0)
            {
                // Release the Contrl key
                Desktop.KeyBoard.KeyUp(Keys.ControlKey);
            }


            if ((modifierKeys & Keys.Alt) != 0)
            {
                // Release the alt key.
                Desktop.KeyBoard.KeyUp(Keys.Menu);
            }
        }

        /// <summary>
        /// Use this method to simulate mouse click on this 
        /// element.
        /// </summary>
        /// <param name="clickType">Click type to perform.</param>
        /// <param name="offsetPoint">The point to click.</param>
        /// <param name="reference">Coordinate system of the specified point.</param>
        public void Click(MouseClickType clickType, Point offsetPoint, OffsetReference reference)
        {
            _element.Application.SetWindowFocus();
            Rectangle rect = Rectangle.Empty;
            // Retries reading the screen rectangle up to five times; the counter only drops inside
            // the catch, so a successful pass leaves through the break and the fifth failure
            // rethrows the last exception.
            for (int i = 5; i > 0;)
            {
                try
                {
                    rect = _element.GetScreenRectangle();

                    // DPI correction is applied here only on Windows 8.1 or later and only for WPF
                    // window hosts, unlike the drag paths, which always call the adjustment.
                    if (Utils.IsWin81OrLater())
                    {
                        if (_element?.Host != null && _element.Host is WpfWindow)
                        {
                            Utils.AdjustRectViaPrimaryMonitorScaleFactorForDpiAwareWindows(ref rect, GetElementHostHandle());
                        }
                    }

                    // Silverlight hosts get their rectangle and offset scaled around the
                    // application bounds origin, so the element keeps its position relative to the
                    // plugin window. For example, with bounds X 100, rect X 300 and a factor of 2,
                    // X becomes (300 - 100) / 2 + 100 = 200.
                    if (_element?.Host is SilverlightApp)
                    {
                        var monitorScaleFactor = Utils.GetMonitorScaleFactor(USER32.MonitorFromWindow((HWND)((SilverlightApp)_element.Host).Window.Handle, DefaultMonitorCode.NEARESTMONITOR));
                        rect.X = (int)((rect.X - ((SilverlightApp)_element.Application).Bounds.X) / monitorScaleFactor + ((SilverlightApp)_element.Application).Bounds.X);
                        rect.Y = (int)((rect.Y - ((SilverlightApp)_element.Application).Bounds.Y) / monitorScaleFactor + ((SilverlightApp)_element.Application).Bounds.Y);
                        rect.Width = (int)(rect.Width / monitorScaleFactor);
                        rect.Height = (int)(rect.Height / monitorScaleFactor);
                        // The caller's offset is divided by the same factor so it stays
                        // proportional to the shrunken rectangle; an offset of 10 at factor 2
                        // becomes 5.
                        offsetPoint.X = (int)(offsetPoint.X / monitorScaleFactor);
                        offsetPoint.Y = (int)(offsetPoint.Y / monitorScaleFactor);
                    }
                    break;
                }
                catch (Exception ex)
                {
                    // With i starting at 5 this allows four silent failures; the fifth makes i
                    // zero and is thrown to the caller.
                    if (--i < 1)
                        throw ex;
                }
            }

            Point absolutePoint = Mouse.CalculateOffset(rect, offsetPoint, reference);
            ValidateMouseLocationIfNeeded(absolutePoint);

            Desktop.Mouse.Click(clickType, absolutePoint);
        }

        /// <summary>
        /// With firstPointIsElementCenter the mouse starts at the element center and visits every
        /// path point; otherwise it hovers at the first point and moves through the rest. The path
        /// must hold at least one point.
        /// </summary>
        public void MouseMove(List<Point> path, int delayBetweenPathPoints, bool firstPointIsElementCenter)
        {
            _element.Application.SetWindowFocus();
            
            // This check comes after focus is set, so an empty path still brings the window
            // forward before the exception.
            if (path.Count == 0)
            {
                throw new ArgumentException("The path contains no points.");
            }

            Point currentMouseLoc = Point.Empty;
            int startPoint = 0;

            if (firstPointIsElementCenter)
            {
                currentMouseLoc = UserInteractionHelper.GetCenterPoint(_element.GetScreenRectangle());
            }
            else
            {
                startPoint = 1;
                currentMouseLoc = path.First();
            }

            // The start point is an absolute screen point, like the path points.
            Desktop.Mouse.HoverOver(currentMouseLoc);

            // A one-point path without the center start is complete once the hover is done.
            if (!firstPointIsElementCenter && path.Count == 1)
            {
                return;
            }

            for (int i = startPoint; i < path.Count; i++)
            {
                Desktop.Mouse.Move(currentMouseLoc, path[i]);
                
                // The delay follows each segment, the last included, so the total time is the
                // number of moves times delayBetweenPathPoints.
                System.Threading.Thread.Sleep(delayBetweenPathPoints);

                currentMouseLoc = path[i];
            }
        }

        /// <summary>
        /// Enter starts outside the given side and ends at the center; public callers use a
        /// multiple of 3 half-sizes.
        /// </summary>
        internal void MouseEnter(OffsetReference enterSide, int distanceMultiple)
        {
            // Set focus to the browser window
            _element.Application.SetWindowFocus();

            Rectangle rect = _element.GetScreenRectangle();

            // Calculate the point to enter from.
            Point enterPoint = CalculateEnterLeavePoint(rect, enterSide, distanceMultiple);

            // Do the actual move.
            Desktop.Mouse.Move(enterPoint, Mouse.CalculateOffset(
                    rect,
                    new Point(0, 0),
                    OffsetReference.AbsoluteCenter));
        }

        public void MouseEnter(OffsetReference enterSide)
        {
            MouseEnter(enterSide, 3);
        }

        /// <summary>
        /// Leave goes the other way, from the center outward; public callers use a multiple of 2.
        /// </summary>
        internal void MouseLeave(OffsetReference leaveSide, int distanceMultiple)
        {
            // Set focus to the browser window
            _element.Application.SetWindowFocus();

            Rectangle rect = _element.GetScreenRectangle();

            // Calculate the point to leave from.
            Point leavePoint = CalculateEnterLeavePoint(rect, leaveSide, distanceMultiple);

            // Do the actual move.
            Desktop.Mouse.Move(
                Mouse.CalculateOffset(
                    rect,
                    new Point(0, 0),
                    OffsetReference.AbsoluteCenter),
                leavePoint);
        }

        public void MouseLeave(OffsetReference leaveSide)
        {
            MouseLeave(leaveSide, 2);
        }

        /// <summary>
        /// Use this method to hover over this element.
        /// </summary>
        public void HoverOver()
        {
            HoverOver(_element.GetScreenRectangle());
        }

        /// <summary>
        /// Use this method to hover over this element at specified
        /// location. 
        /// </summary>
        /// <param name="p">The point to hover at. This point is relative
        /// to the element where (0,0) is the top left corner of the element</param>
        /// <remarks>Note that this point is relative to the element's top left
        /// corner. The (0,0) point hovers at the top left corner. (Element.Width, Element.Height) hovers at the 
        /// bottom right corner of the element</remarks>  
        public void HoverOver(Point p)
        {
            HoverOver(p.X, p.Y, OffsetReference.TopLeftCorner);
        }

        /// <summary>
        /// Use this method to specify exact where you would like to hover over on this 
        /// element.
        /// </summary>
        /// <param name="x">The x offset of DOM element relative to the reference</param>
        /// <param name="y">The y offset of DOM element relative to the reference.</param>
        /// <param name="reference">enum OffsetReference, to specify where the click should be preformed
        /// relative to the element's rectanle using the element.Width and element.Height</param>
        /// <remarks>Reference for (x, y) offsets is TopLeft point</remarks>  
        public void HoverOver(int x, int y, OffsetReference reference)
        {
            HoverOver(x, y, reference, ActionPointUnitType.Pixel);
        }

        /// <summary>
        /// The percentage here uses the element's own size, and the hover is not DPI adjusted,
        /// unlike the click.
        /// </summary>
        public void HoverOver(int x, int y, OffsetReference reference, ActionPointUnitType unitType)
        {
            _element.Application.SetWindowFocus();

            if (unitType == ActionPointUnitType.Percentage)
            {
                System.Drawing.RectangleF rect = _element.GetRectangle();
                x = (int)((x * rect.Width) / 100f);
                y = (int)((y * rect.Height) / 100f);
            }

            Desktop.Mouse.HoverOver(_element.GetScreenRectangle(),
                new Point(x, y), reference);
        }

        /// <summary>
        /// Use this method to emulate different types of mouse scrolling.
        /// </summary>
        /// <param name="delta">Wheel delta to apply to current page</param>
        /// <param name="direction">Direction in which to turn the wheel. 
        /// Wheel down causes the content to scroll down.
        /// Wheel up causes the content to scroll up.
        /// Wheel left causes the content to scroll left.
        /// Wheel right causes the content to scroll right.
        /// When the 'ScrollOnlyActiveWindow' option is set,
        /// scrolling messages will be sent directly to the active 
        /// window instead. This achieves dramatically faster scrolling
        /// of web pages.
        /// </param>
        /// <param name="clickFirst"> A mouse left click is required to focus the element before scroll, if the element is not focused.</param>
        public void TurnMouseWheel(int delta, MouseWheelTurnDirection direction, bool clickFirst)
        {
            // Either a click or a hover puts the pointer over the element first, since the wheel
            // acts on what lies under the cursor.
            if (clickFirst)
            {
                Click();
            }
            else
            {
                HoverOver();
            }
            // Now turn the wheel
            Desktop.Mouse.TurnWheel(delta, direction);
        }

        /// <summary>
        /// Use this method to hover over this element.
        /// </summary>
        internal void HoverOver(Rectangle rect)
        {
            _element.Application.SetWindowFocus();
            Desktop.Mouse.HoverOver(rect);
        }

        /// <summary>
        /// Use this method to type some text. The text can include
        /// any characters supported by the <see cref="Keys"/> class.
        /// Keys can be specified as Special keys by surronding them
        /// by the '{}' characters. For eample:
        /// SendKeys("This is a test of the keyboard support{ENTER}", 300);
        /// The above example will type the following string (including the 
        /// ENTER key): This is a test of the keyboard support. Note that
        /// the string '{DEL}' will be interpereted as the 'DELETE' key code
        /// specified in the <see cref="Keys"/> class.
        /// </summary>
        /// <param name="text">The string of characters to type.</param>
        /// <param name="keyPressTime">How much time to hold each key</param>
        /// <param name="clickFirst"> A mouse left click is required to focus the element before typing, if the element is not focused.</param>
        public void TypeText(string text, int keyPressTime, bool clickFirst)
        {
            if (clickFirst)
            {
                Click();
            }
            else
            {
                HoverOver();
            }
            Desktop.KeyBoard.TypeText(text, keyPressTime);
        }

        /// <summary>
        /// This shorter form always clicks first to give the element focus.
        /// </summary>
        public void TypeText(string text, int keyPressTime)
        {
            TypeText(text, keyPressTime, true);
        }

        /// <summary>
        /// Clicks the element and types the text, each key held the keyboard's KeyDownDelay.
        /// </summary>
        public void TypeText(string text)
        {
            TypeText(text, Desktop.KeyBoard.KeyDownDelay, true);
        }

        /// <summary>
        /// Use this method to type some text. The text can include
        /// any characters supported by the <see cref="Keys"/> class.
        /// Keys can be specified as Special keys by surronding them
        /// by the '{}' characters. For eample:
        /// SendKeys("This is a test of the keyboard support{ENTER}", 300);
        /// The above example will type the following string (including the 
        /// ENTER key): This is a test of the keyboard support. Note that
        /// the string '{DEL}' will be interpereted as the 'DELETE' key code
        /// specified in the <see cref="Keys"/> class.
        /// </summary>
        /// <param name="text">The string of characters to type.</param>
        /// <param name="keyPressTime">How much time to hold each key</param>
        /// <param name="clickFirst"> A mouse left click is required to focus the element before typing, if the element is not focused.</param>
        public void TypeText(string text, int keyPressTime, int holdTime, bool clickFirst, bool supportUnicode = true)
        {
            // The element is made clickable before the click, so typing does not go to some other
            // control that covers it.
            if (clickFirst)
            {
                // Make sure this node is clickable
                _element.EnsureClickable();

                Click();
            }
            else
            {
                HoverOver();
            }

            Desktop.KeyBoard.TypeText(text, keyPressTime, holdTime, supportUnicode);
        }

        /// <summary>
        /// Simulates a key being held down. To release the key Call UnpressKey method.
        /// </summary>
        /// <param name="key">The key to act on</param>
        public void KeyDown(Keys key)
        {
            _element.Application.SetWindowFocus();
            Desktop.KeyBoard.KeyDown(key);
        }


        /// <summary>
        /// Release a key previousy hold using <see cref="KeyDown"/> method.
        /// </summary>
        /// <param name="key">The key to act on</param>
        public void KeyUp(Keys key)
        {
            _element.Application.SetWindowFocus();
            Desktop.KeyBoard.KeyUp(key);
        }

        /// <summary>
        /// Press the specified key for specified specified amount of time in milliseconds.
        /// </summary>
        /// <param name="key">The key to act on</param>
        /// <param name="holdFor">How long to hold the key.</param>
        public void KeyPress(Keys key, int holdFor)
        {
            _element.Application.SetWindowFocus();
            Desktop.KeyBoard.KeyPress(key, holdFor);
        }

        /// <summary>
        /// Press the specified key, held the keyboard's KeyDownDelay.
        /// </summary>
        public void KeyPress(Keys key)
        {
            KeyPress(key, Desktop.KeyBoard.KeyDownDelay);
        }

        /// <summary>
        /// Detects the HotSpot point for the element. The optional paramters can be used to 
        /// supply a cursor to look for inside this element (the image of the cursor).
        /// </summary>
        /// <returns>The HotSpot for the cursor</returns>
        public Point DetectHotSpot(int searchRadius)
        {
            return this.DetectHotSpot( searchRadius, null);
        }
        
        /// <summary>
        /// Detects the HotSpot point for the element. The optional paramters can be used to 
        /// supply a cursor to look for inside this element (the image of the cursor).
        /// </summary>
        /// <param name="searchRadius"></param>
        /// <param name="cursor"></param>
        /// <returns>The HotSpot for the cursor as a point inside the element range.</returns>
        public Point DetectHotSpot(int searchRadius, Cursor cursor)
        {
            _element.Application.SetWindowFocus();

            return Desktop.Mouse.DetectHotSpot(_element.GetScreenRectangle(),
                cursor, searchRadius);
        }

        /// <summary>
        /// Returns IntPtr.Zero when the host is not a WPF window or has no window, and that value
        /// is what the DPI adjustment then receives.
        /// </summary>
        private IntPtr GetElementHostHandle()
        {
            var wpfWindow = _element?.Host as WpfWindow;
            var win32Window = wpfWindow?.Window as Window;
            var handle = win32Window?.Handle ?? IntPtr.Zero;
            return handle;
        }

        /// <summary>
        /// Locations are only checked when the element asks for it; otherwise any point, including
        /// one off screen, goes straight to the mouse.
        /// </summary>
        private void ValidateMouseLocationIfNeeded(Point point)
        {
            if (_element.EnableValidateMouseLocation)
            {
                _element.Application.ValidateMouseLocation(point);
            }
        }

        /// <summary>
        /// Every input goes through the desktop of the element's own application, so keys and mouse
        /// act on the session that owns the element.
        /// </summary>
        private ArtOfTest.WebAii.Core.Desktop Desktop => _element.Application.Desktop;

        #region Static Helpers

        /// <summary>
        /// Used to calculate the entering side point of the rectangle provided.
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        private static Point CalculateEnterLeavePoint(Rectangle rect, OffsetReference offset, int distanceMultiple)
        {
            // Get the center of the element
            Point leavePoint = ArtOfTest.WebAii.Win32.Mouse.CalculateOffset(
                rect,
                new Point(0, 0),
                OffsetReference.AbsoluteCenter);


            // Get the entering point of the element
            Point enterPoint = Mouse.CalculateOffset(
                rect,
                new Point(0, 0),
                offset);

            int moveX = 0;
            int moveY = 0;

            // AbsoluteCenter is rejected because a move from the center to the center would never
            // cross the element's border.
            switch (offset)
            {
                case OffsetReference.AbsoluteCenter:
                    throw new ArgumentException("AbsoluteCenter is not a valid enter or leave offset!");
                case OffsetReference.TopCenter:
                case OffsetReference.BottomCenter:
                    moveY = rect.Height/2;
                    break;
                case OffsetReference.RightCenter:
                case OffsetReference.LeftCenter:
                    moveX = rect.Width/2;
                    break;
                default:
                    // For corner references the multipliers are taken crosswise, height for X and
                    // width for Y, so on a non-square element the diagonal approach distance
                    // differs from its half-width and half-height.
                    moveX = rect.Height/2;
                    moveY = rect.Width/2;
                    break;
            }

            // The approach distance is a multiple of half the element's size. For a 40 pixel tall
            // element entered from the top with multiple 3, the start point is 20 * 3 = 60 pixels
            // above the top edge.
            moveY *= distanceMultiple;
            moveX *= distanceMultiple;

            // Each side moves the point outward, away from the element, so the move to or from the
            // center always crosses the edge on that side.
            switch (offset)
            {
                case OffsetReference.BottomCenter:
                    enterPoint.Offset(0, moveY);
                    break;
                case OffsetReference.TopCenter:
                    enterPoint.Offset(0, -1*moveY);
                    break;
                case OffsetReference.LeftCenter:
                    enterPoint.Offset(-1*moveX, 0);
                    break;
                case OffsetReference.RightCenter:
                    enterPoint.Offset(moveX, 0);
                    break;
                case OffsetReference.TopLeftCorner:
                    enterPoint.Offset(moveX*-1, moveY*-1);
                    break;
                case OffsetReference.TopRightCorner:
                    enterPoint.Offset(moveX, moveY*-1);
                    break;
                case OffsetReference.BottomLeftCorner:
                    enterPoint.Offset(moveX*-1, moveY);
                    break;
                case OffsetReference.BottomRightCorner:
                    enterPoint.Offset(moveX, moveY);
                    break;
            }

            return enterPoint;
        }
        #endregion
    }
}
