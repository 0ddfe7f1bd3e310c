using System;
using System.Runtime.InteropServices;

namespace ArtOfTest.WebAii.Win32
{
    /// <summary>
    /// The user32 calls of the dialog performers that the common library's declarations lack.
    /// </summary>
    internal static class NativeMethods
    {
        internal static class User32
        {
            /// <summary>
            /// Sends a message whose lParam is a string (WM_SETTEXT).
            /// </summary>
            [DllImport("user32.dll", CharSet = CharSet.Unicode)]
            internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam);
        }
    }

    internal static class Constants
    {
        internal enum WindowMessages
        {
            WM_SETTEXT = 0x000C,
        }
    }
}
