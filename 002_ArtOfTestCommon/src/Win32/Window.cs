using System;
using System.Drawing;
using System.Threading;

namespace ArtOfTest.Common.Win32
{
    /// <summary>
    /// Represents any Win32 window, by its handle: its caption, class, position and state, and the
    /// operations the framework performs on it (activate, focus, move, close, capture).
    /// </summary>
    public class Window
    {
        private const int SW_MAXIMIZE = 3;
        private const int SW_MINIMIZE = 6;
        private const int SW_RESTORE = 9;
        private const uint SWP_NOZORDER = 0x0004;
        private const uint SWP_NOREDRAW = 0x0008;
        private const uint SWP_NOACTIVATE = 0x0010;
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;

        private readonly IntPtr _handle;

        public Window(IntPtr handle)
        {
            _handle = handle;
        }

        /// <summary>
        /// The subclass of this window that reports its messages (a GenericWindow, or one attached in its place).
        /// </summary>
        private GenericWindow _wrappedWindow;
        private EventHandler<WindowsMessageEventArgs> _windowsMessageReceived;

        /// <summary>
        /// Each message the window receives; the first subscription subclasses the window.
        /// </summary>
        public event EventHandler<WindowsMessageEventArgs> WindowsMessageReceived
        {
            add
            {
                if (_wrappedWindow == null)
                {
                    AttachWrappedWindow(new GenericWindow());
                }
                _windowsMessageReceived += value;
            }
            remove { _windowsMessageReceived -= value; }
        }

        /// <summary>
        /// Subclasses the window with the given wrapper (replacing the current one); its messages are
        /// reported through WindowsMessageReceived.
        /// </summary>
        internal void AttachWrappedWindow(GenericWindow wrappedWindow)
        {
            DetachWrappedWindow();
            _wrappedWindow = wrappedWindow;
            _wrappedWindow.MessageReceived += WrappedWindow_MessageReceived;
            _wrappedWindow.AssignHandle(_handle);
        }

        /// <summary>
        /// Removes the subclass; the window's messages are no longer reported.
        /// </summary>
        public void DetachWrappedWindow()
        {
            if (_wrappedWindow == null)
            {
                return;
            }
            _wrappedWindow.MessageReceived -= WrappedWindow_MessageReceived;
            _wrappedWindow.ReleaseHandle();
            _wrappedWindow = null;
        }

        private void WrappedWindow_MessageReceived(object sender, WindowsMessageEventArgs e)
        {
            EventHandler<WindowsMessageEventArgs> handler = _windowsMessageReceived;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// The window handle (hwnd).
        /// </summary>
        public IntPtr Handle
        {
            get { return _handle; }
        }

        public string ClassName
        {
            get { return NativeMethods.User32.GetClassName(_handle, 256); }
        }

        /// <summary>
        /// The title text of the window.
        /// </summary>
        public string Caption
        {
            get { return NativeMethods.User32.GetWindowText(_handle); }
        }

        /// <summary>
        /// The window's bounds in screen coordinates.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return ((HWND)_handle).WindowRect; }
        }

        /// <summary>
        /// The window's top-left corner in screen coordinates.
        /// </summary>
        public Point Location
        {
            get { return Rectangle.Location; }
        }

        /// <summary>
        /// The window's width and height.
        /// </summary>
        public Size Size
        {
            get { return Rectangle.Size; }
        }

        public bool Exists
        {
            get { return NativeMethods.User32.IsWindow(_handle); }
        }

        /// <summary>
        /// The process that created the window; null when the window (process id 0) or that process is
        /// gone.
        /// </summary>
        public System.Diagnostics.Process OwnerProcess
        {
            get
            {
                uint processId = ((HWND)_handle).ProcessId;
                if (processId == 0)
                {
                    return null;
                }

                try
                {
                    return System.Diagnostics.Process.GetProcessById((int)processId);
                }
                catch (ArgumentException)
                {
                    return null;
                }
            }
        }

        public bool IsVisible
        {
            get { return NativeMethods.User32.IsWindowVisible(_handle) != 0; }
        }

        public bool Enabled
        {
            get { return NativeMethods.User32.IsWindowEnabled(_handle); }
        }

        public bool IsMinimized
        {
            get { return NativeMethods.User32.IsIconic(_handle); }
        }

        public bool IsMaximized
        {
            get { return NativeMethods.User32.IsZoomed(_handle); }
        }

        /// <summary>
        /// The screen rectangle given relative to this window's top-left corner.
        /// </summary>
        public Rectangle MakeRelative(Rectangle screenRectangle)
        {
            Rectangle window = Rectangle;
            return new Rectangle(screenRectangle.X - window.X, screenRectangle.Y - window.Y, screenRectangle.Width, screenRectangle.Height);
        }

        /// <summary>
        /// Whether this is the window the user works in now.
        /// </summary>
        public bool IsForegroundWindow
        {
            get { return NativeMethods.User32.GetForegroundWindow() == _handle; }
        }

        /// <summary>
        /// The direct child windows.
        /// </summary>
        public WindowCollection Children
        {
            get
            {
                WindowCollection children = new WindowCollection();
                foreach (Window w in AllChildren)
                {
                    if (NativeMethods.User32.GetParent(w.Handle) == _handle)
                    {
                        children.Add(w);
                    }
                }
                return children;
            }
        }

        /// <summary>
        /// Every descendant window, in the order Windows enumerates them.
        /// </summary>
        public WindowCollection AllChildren
        {
            get
            {
                WindowCollection all = new WindowCollection();
                foreach (HWND hwnd in NativeMethods.User32.EnumChildWindows((HWND)_handle))
                {
                    all.Add((IntPtr)hwnd);
                }
                return all;
            }
        }

        /// <summary>
        /// The centre point of the window in screen coordinates.
        /// </summary>
        public Point Center()
        {
            Rectangle r = Rectangle;
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        /// <summary>
        /// Moves and resizes the window to the given screen rectangle.
        /// </summary>
        public void Move(Rectangle rectangle, bool repaint)
        {
            uint flags = SWP_NOZORDER | SWP_NOACTIVATE | (repaint ? 0u : SWP_NOREDRAW);
            NativeMethods.User32.SetWindowPos(_handle, IntPtr.Zero, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, flags);
        }

        /// <summary>
        /// Puts the window in the z-order: at the bottom, at the top, among the top-most windows or
        /// out of them again; its place and size stay.
        /// </summary>
        public void SetPosition(WindowPosition position)
        {
            IntPtr insertAfter;
            switch (position)
            {
                case WindowPosition.Bottom:
                    insertAfter = new IntPtr(1);    // HWND_BOTTOM
                    break;
                case WindowPosition.NoTopMost:
                    insertAfter = new IntPtr(-2);   // HWND_NOTOPMOST
                    break;
                case WindowPosition.TopMost:
                    insertAfter = new IntPtr(-1);   // HWND_TOPMOST
                    break;
                default:
                    insertAfter = IntPtr.Zero;      // HWND_TOP
                    break;
            }
            NativeMethods.User32.SetWindowPos(_handle, insertAfter, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE);
        }

        /// <summary>
        /// Brings the window to the foreground and activates it.
        /// </summary>
        public void SetActive()
        {
            NativeMethods.User32.SetForegroundWindow(_handle);
        }

        /// <summary>
        /// Gives the window the keyboard focus.
        /// </summary>
        public void SetFocus()
        {
            NativeMethods.User32.SetFocus(_handle);
        }

        /// <summary>
        /// Asks the window to close (posts WM_CLOSE).
        /// </summary>
        public void Close()
        {
            NativeMethods.User32.PostMessage(_handle, (uint)NativeMethods.WindowsMessages.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
        }

        public void Minimize()
        {
            NativeMethods.User32.ShowWindow(_handle, SW_MINIMIZE);
        }

        public void Maximize()
        {
            NativeMethods.User32.ShowWindow(_handle, SW_MAXIMIZE);
        }

        public void Restore()
        {
            NativeMethods.User32.ShowWindow(_handle, SW_RESTORE);
        }

        /// <summary>
        /// Captures the whole window from the screen.
        /// </summary>
        public Bitmap GetBitmap()
        {
            return GetBitmap(Rectangle);
        }

        /// <summary>
        /// The window's rectangle in screen coordinates.
        /// </summary>
        public Rectangle GetRectangle()
        {
            return Rectangle;
        }

        /// <summary>
        /// Captures an area of the given size from the window's top-left corner.
        /// </summary>
        public Bitmap GetBitmap(Size size)
        {
            return GetBitmap(new Rectangle(Location, size));
        }

        /// <summary>
        /// Captures the given screen rectangle (usually a part of this window) from the screen.
        /// </summary>
        public Bitmap GetBitmap(Rectangle rectangle)
        {
            Bitmap bitmap = new Bitmap(Math.Max(1, rectangle.Width), Math.Max(1, rectangle.Height));
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.CopyFromScreen(rectangle.Location, Point.Empty, rectangle.Size);
            }
            return bitmap;
        }

        /// <summary>
        /// Waits until the window stops moving or resizing, checking every 500 msec for up to 5 sec.
        /// </summary>
        public void WaitForStable()
        {
            WaitForStable(500, 5000);
        }

        /// <summary>
        /// Waits until two successive checks, checkInterval msec apart, see the same window rectangle.
        /// Throws TimeoutException when the window is still changing after timeout msec.
        /// </summary>
        public void WaitForStable(int checkInterval, int timeout)
        {
            Rectangle last = Rectangle;
            bool stable = new WaitInCallingThread().For<Window>(w =>
                {
                    Rectangle now = w.Rectangle;
                    bool same = now == last;
                    last = now;
                    return same;
                }, this, timeout, checkInterval, false);
            if (!stable)
            {
                throw new TimeoutException(string.Format("Window 0x{0:X} did not become stable within {1} msec.", (long)_handle, timeout));
            }
        }

        /// <summary>
        /// Waits until the window's visibility is the one given. Throws TimeoutException on timeout.
        /// </summary>
        public void WaitForVisibility(bool visible, int timeout)
        {
            WaitForVisibility(visible, timeout, false);
        }

        /// <summary>
        /// Waits until the window's visibility is the one given, checking every 100 msec.
        /// A window that no longer exists counts as not visible. When suppressTimeoutException is
        /// true, a timeout returns false instead of throwing.
        /// </summary>
        public bool WaitForVisibility(bool visible, int timeout, bool suppressTimeoutException)
        {
            bool met = new WaitInCallingThread().For<Window>(w => (w.Exists && w.IsVisible) == visible, this, timeout, 100, false);
            if (!met && !suppressTimeoutException)
            {
                throw new TimeoutException(string.Format("Window 0x{0:X} did not become {1} within {2} msec.", (long)_handle, visible ? "visible" : "hidden", timeout));
            }
            return met;
        }

        public override string ToString()
        {
            return string.Format("0x{0:X} '{1}' ({2})", (long)_handle, Caption, ClassName);
        }
    }
}
