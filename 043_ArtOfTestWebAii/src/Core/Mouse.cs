using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Win32
{
    /// <summary>
    /// The mouse of Desktop: clicks, moves, hovers, drags and wheel turns at screen points
    /// (sent to the desktop through user32).
    /// </summary>
    public class Mouse
    {
        protected readonly Desktop _desktop;

        internal Mouse(Desktop desktop)
        {
            _desktop = desktop;
            MouseMoveIntervalTime = 10;
        }

        /// <summary>
        /// Milliseconds between the steps of a mouse move.
        /// </summary>
        public int MouseMoveIntervalTime { get; set; }

        /// <summary>
        /// True while the mouse is used by the framework itself (a dialog performer): its actions are
        /// not to be annotated.
        /// </summary>
        public bool ShouldSkipActionAnnotation { get; set; }

        /// <summary>
        /// True while the recorder's freeze mode holds the highlight where it is: the recording surface then takes
        /// the mouse as standing at FreezeModeClientX/FreezeModeClientY (client coordinates of the recorded window,
        /// set by the recorder's window when the mode starts) instead of following the pointer.
        /// </summary>
        public static bool FreezeMode { get; set; }

        public static int FreezeModeClientX { get; set; }

        public static int FreezeModeClientY { get; set; }

        public void Click(MouseClickType clickType, int x, int y, int wheelDelta = 120)
        {
            ClickImpl(clickType, x, y, wheelDelta);
        }

        public void Click(MouseClickType clickType, Point point)
        {
            ClickImpl(clickType, point.X, point.Y);
        }

        /// <summary>
        /// Clicks at the center of the rectangle.
        /// </summary>
        public void Click(MouseClickType clickType, Rectangle rectangle)
        {
            ClickImpl(clickType, rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height / 2);
        }

        /// <summary>
        /// Clicks the point at offset from the reference point of the rectangle (as HoverOver does).
        /// </summary>
        public void Click(MouseClickType clickType, Rectangle rectangle, Point offset, ArtOfTest.Common.OffsetReference reference)
        {
            Point point = CalculateOffset(rectangle, offset, reference);
            ClickImpl(clickType, point.X, point.Y);
        }

        public void TurnWheel(int delta, int x, int y)
        {
            ClickImpl(MouseClickType.Wheel, x, y, delta);
        }

        /// <summary>
        /// Turns the wheel delta clicks where the pointer is: Forward/Up scroll the content up,
        /// Backward/Down scroll it down, Left/Right turn the horizontal wheel.
        /// </summary>
        public void TurnWheel(int delta, ArtOfTest.WebAii.Core.MouseWheelTurnDirection direction)
        {
            int amount = delta * WheelClick;
            switch (direction)
            {
                case ArtOfTest.WebAii.Core.MouseWheelTurnDirection.Backward:
                case ArtOfTest.WebAii.Core.MouseWheelTurnDirection.Down:
                    mouse_event(Wheel, 0, 0, -amount, UIntPtr.Zero);
                    break;
                case ArtOfTest.WebAii.Core.MouseWheelTurnDirection.Left:
                    mouse_event(HorizontalWheel, 0, 0, -amount, UIntPtr.Zero);
                    break;
                case ArtOfTest.WebAii.Core.MouseWheelTurnDirection.Right:
                    mouse_event(HorizontalWheel, 0, 0, amount, UIntPtr.Zero);
                    break;
                default:
                    mouse_event(Wheel, 0, 0, amount, UIntPtr.Zero);
                    break;
            }
            _desktop.AutoRefreshDomIfNeeded();
        }

        public void HoverOver(Point point)
        {
            HoverOver(point.X, point.Y);
        }

        /// <summary>
        /// Hovers over the center of the rectangle.
        /// </summary>
        public void HoverOver(Rectangle rectangle)
        {
            HoverOver(CalculateOffset(rectangle, Point.Empty, ArtOfTest.Common.OffsetReference.AbsoluteCenter));
        }

        /// <summary>
        /// Hovers over the point at offset from the reference point of the rectangle.
        /// </summary>
        public void HoverOver(Rectangle rectangle, Point offset, ArtOfTest.Common.OffsetReference reference)
        {
            HoverOver(CalculateOffset(rectangle, offset, reference));
        }

        /// <summary>
        /// The screen point at offset from a reference point of the rectangle (a corner, the middle
        /// of a side or the center); the offset is added to it.
        /// </summary>
        public static Point CalculateOffset(Rectangle rectangle, Point offset, ArtOfTest.Common.OffsetReference reference)
        {
            int x;
            int y;
            switch (reference)
            {
                case ArtOfTest.Common.OffsetReference.BottomLeftCorner:
                    x = rectangle.Left; y = rectangle.Bottom;
                    break;
                case ArtOfTest.Common.OffsetReference.TopRightCorner:
                    x = rectangle.Right; y = rectangle.Top;
                    break;
                case ArtOfTest.Common.OffsetReference.BottomRightCorner:
                    x = rectangle.Right; y = rectangle.Bottom;
                    break;
                case ArtOfTest.Common.OffsetReference.TopCenter:
                    x = rectangle.Left + rectangle.Width / 2; y = rectangle.Top;
                    break;
                case ArtOfTest.Common.OffsetReference.RightCenter:
                    x = rectangle.Right; y = rectangle.Top + rectangle.Height / 2;
                    break;
                case ArtOfTest.Common.OffsetReference.LeftCenter:
                    x = rectangle.Left; y = rectangle.Top + rectangle.Height / 2;
                    break;
                case ArtOfTest.Common.OffsetReference.BottomCenter:
                    x = rectangle.Left + rectangle.Width / 2; y = rectangle.Bottom;
                    break;
                case ArtOfTest.Common.OffsetReference.AbsoluteCenter:
                    x = rectangle.Left + rectangle.Width / 2; y = rectangle.Top + rectangle.Height / 2;
                    break;
                default:
                    x = rectangle.Left; y = rectangle.Top;
                    break;
            }
            return new Point(x + offset.X, y + offset.Y);
        }

        public void Move(Point from, Point to)
        {
            HoverOver(from.X, from.Y, false);
            const int steps = 10;
            for (int i = 1; i <= steps; i++)
            {
                Thread.Sleep(MouseMoveIntervalTime);
                HoverOver(from.X + (to.X - from.X) * i / steps, from.Y + (to.Y - from.Y) * i / steps, false);
            }
        }

        public void DragDrop(Point from, Point to)
        {
            ClickImpl(MouseClickType.LeftDown, from.X, from.Y);
            Move(from, to);
            ClickImpl(MouseClickType.LeftUp, to.X, to.Y);
        }

        /// <summary>
        /// Drags from the point at the start offset from the start rectangle's reference point and
        /// drops at the point at the end offset from the end rectangle's reference point.
        /// </summary>
        public void DragDrop(Rectangle startRectangle, int startOffsetX, int startOffsetY, ArtOfTest.Common.OffsetReference startReference,
            Rectangle endRectangle, int endOffsetX, int endOffsetY, ArtOfTest.Common.OffsetReference endReference)
        {
            DragDrop(CalculateOffset(startRectangle, new Point(startOffsetX, startOffsetY), startReference),
                CalculateOffset(endRectangle, new Point(endOffsetX, endOffsetY), endReference));
        }

        /// <summary>
        /// The same drag, with moveIntervalTime milliseconds between the steps of the move (in place
        /// of MouseMoveIntervalTime) and a pause of holdTime milliseconds after the button goes down.
        /// </summary>
        public void DragDrop(Rectangle startRectangle, int startOffsetX, int startOffsetY, ArtOfTest.Common.OffsetReference startReference,
            Rectangle endRectangle, int endOffsetX, int endOffsetY, ArtOfTest.Common.OffsetReference endReference, int moveIntervalTime, int holdTime)
        {
            Point from = CalculateOffset(startRectangle, new Point(startOffsetX, startOffsetY), startReference);
            Point to = CalculateOffset(endRectangle, new Point(endOffsetX, endOffsetY), endReference);
            int interval = MouseMoveIntervalTime;
            try
            {
                MouseMoveIntervalTime = moveIntervalTime;
                ClickImpl(MouseClickType.LeftDown, from.X, from.Y);
                Thread.Sleep(holdTime);
                Move(from, to);
                ClickImpl(MouseClickType.LeftUp, to.X, to.Y);
            }
            finally
            {
                MouseMoveIntervalTime = interval;
            }
        }

        internal virtual void ClickImpl(MouseClickType clickType, int x, int y, int wheelDelta = 120, bool relativeCoordinates = true)
        {
            SetCursorPos(x, y);
            switch (clickType)
            {
                case MouseClickType.LeftClick:
                    Send(LeftDown); Send(LeftUp);
                    break;
                case MouseClickType.LeftDoubleClick:
                    Send(LeftDown); Send(LeftUp); Send(LeftDown); Send(LeftUp);
                    break;
                case MouseClickType.MultipleLeftClicks:
                    Send(LeftDown); Send(LeftUp); Send(LeftDown); Send(LeftUp); Send(LeftDown); Send(LeftUp);
                    break;
                case MouseClickType.LeftDown:
                    Send(LeftDown);
                    break;
                case MouseClickType.LeftUp:
                    Send(LeftUp);
                    break;
                case MouseClickType.RightClick:
                    Send(RightDown); Send(RightUp);
                    break;
                case MouseClickType.RightDoubleClick:
                    Send(RightDown); Send(RightUp); Send(RightDown); Send(RightUp);
                    break;
                case MouseClickType.RightDown:
                    Send(RightDown);
                    break;
                case MouseClickType.RightUp:
                    Send(RightUp);
                    break;
                case MouseClickType.MiddleClick:
                    Send(MiddleDown); Send(MiddleUp);
                    break;
                case MouseClickType.MiddleDoubleClick:
                    Send(MiddleDown); Send(MiddleUp); Send(MiddleDown); Send(MiddleUp);
                    break;
                case MouseClickType.MiddleDown:
                    Send(MiddleDown);
                    break;
                case MouseClickType.MiddleUp:
                    Send(MiddleUp);
                    break;
                case MouseClickType.Wheel:
                    mouse_event(Wheel, 0, 0, wheelDelta, UIntPtr.Zero);
                    break;
            }
            _desktop.AutoRefreshDomIfNeeded();
        }

        internal virtual void HoverOver(int x, int y, bool useExecutionDelay = true, bool relativeCoordinates = true)
        {
            if (useExecutionDelay && _desktop.Manager.Settings.ExecutionDelay > 0)
            {
                Thread.Sleep(_desktop.Manager.Settings.ExecutionDelay);
            }
            SetCursorPos(x, y);
        }

        /// <summary>
        /// Searches the rectangle, within the radius of its center, for the point where the
        /// cursor takes the given shape.
        /// </summary>
        public virtual Point DetectHotSpot(Rectangle rectangle, System.Windows.Forms.Cursor hotSpotCursor, int radius)
        {
            Point center = new Point(rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height / 2);
            for (int r = 0; r <= radius; r++)
            {
                for (int dx = -r; dx <= r; dx++)
                {
                    foreach (int dy in new int[] { -r, r })
                    {
                        Point p = new Point(center.X + dx, center.Y + dy);
                        HoverOver(p.X, p.Y, false);
                        if (GetCursorHandle() == hotSpotCursor.Handle)
                        {
                            return p;
                        }
                    }
                }
            }
            return Point.Empty;
        }

        public virtual IntPtr GetCursorHandle()
        {
            CURSORINFO info = new CURSORINFO();
            info.cbSize = Marshal.SizeOf(typeof(CURSORINFO));
            return GetCursorInfo(ref info) ? info.hCursor : IntPtr.Zero;
        }

        private static void Send(int flags)
        {
            mouse_event(flags, 0, 0, 0, UIntPtr.Zero);
        }

        private const int LeftDown = 0x0002;
        private const int LeftUp = 0x0004;
        private const int RightDown = 0x0008;
        private const int RightUp = 0x0010;
        private const int MiddleDown = 0x0020;
        private const int MiddleUp = 0x0040;
        private const int Wheel = 0x0800;
        private const int HorizontalWheel = 0x1000;
        private const int WheelClick = 120;

        [StructLayout(LayoutKind.Sequential)]
        private struct CURSORINFO
        {
            public int cbSize;
            public int flags;
            public IntPtr hCursor;
            public Point ptScreenPos;
        }

        [DllImport("user32.dll")]
        private static extern bool SetCursorPos(int x, int y);

        [DllImport("user32.dll")]
        private static extern void mouse_event(int dwFlags, int dx, int dy, int dwData, UIntPtr dwExtraInfo);

        [DllImport("user32.dll")]
        private static extern bool GetCursorInfo(ref CURSORINFO pci);
    }
}
