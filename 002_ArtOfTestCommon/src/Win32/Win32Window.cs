using System;
using System.Windows.Forms;

namespace ArtOfTest.Common.Win32
{
    /// <summary>
    /// Represents a Win32 window that belongs to the current application and is
    /// used by the Common Tester Project for internal Win32 functions.
    /// </summary>
    /// <remarks>
    /// You should never use this class to manipulate Win32 windows that you do not own, for that instead you 
    /// should use the ArtOfTest.Common.Win32.Window class
    /// Only use the Win32Window class if you allocated the handle and know it would be appropriate to destruct it.
    /// </remarks>
    class Win32Window : IWin32Window
    {
        /// <summary>
        /// Wraps the same handle so that Center can reuse Window's geometry instead of querying the
        /// handle again.
        /// </summary>
        private Window _window;
        private IntPtr _handle = IntPtr.Zero;

        /// <summary>
        /// Constructor for our Win32Window
        /// </summary>
        /// <param name="handle">Hwnd for this window</param>
        public Win32Window(IntPtr handle)
        {
            _handle = handle;
            // The Window wrapper is built once here, so later Center calls always reflect this
            // handle.
            _window = new Window(_handle);
        }

        /// <summary>
        /// Returns the handle of the current Win32Window
        /// </summary>
        public IntPtr Handle
        {
            get { return _handle; }
        }

        /// <summary>
        /// Returns the centerpoint of this Win32Window
        /// </summary>
        public System.Drawing.Point Center(System.Drawing.Rectangle rectangle)
        {
            int x = 0;
            int y = 0;
            System.Drawing.Point center = _window.Center();

            // Integer division drops the odd pixel, so a 201-wide rectangle is offset by 100.
            x = center.X - rectangle.Width / 2;
            y = center.Y - rectangle.Height / 2;

            return new System.Drawing.Point(x, y);
        }
    }
}
