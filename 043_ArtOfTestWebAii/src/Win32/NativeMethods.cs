using System;
using System.Runtime.InteropServices;

namespace ArtOfTest.WebAii.Win32
{
    /// <summary>
    /// The user32 calls of the dialog performers and the dialog matches that the common library's
    /// declarations lack (Windows only).
    /// </summary>
    public static class NativeMethods
    {
        public static class User32
        {
            /// <summary>
            /// Called for each child window; returning false ends the enumeration.
            /// </summary>
            public delegate bool EnumWindowsProc(IntPtr handle, int lParam);

            /// <summary>
            /// Sends a message whose lParam is a string (WM_SETTEXT).
            /// </summary>
            [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam);

            /// <summary>
            /// The child control of the dialog with the control ID (IntPtr.Zero when there is none).
            /// </summary>
            [DllImport("user32.dll")]
            public static extern IntPtr GetDlgItem(IntPtr hDlg, int nIDDlgItem);

            [DllImport("user32.dll")]
            public static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowsProc lpEnumFunc, IntPtr lParam);

            /// <summary>
            /// A value of the window's data (-12, GWL_ID: the control ID).
            /// </summary>
            [DllImport("user32.dll")]
            public static extern uint GetWindowLong(IntPtr hWnd, int nIndex);

            /// <summary>
            /// Gives the window the keyboard focus (the execution engine's active browser).
            /// </summary>
            [DllImport("user32.dll")]
            public static extern IntPtr SetFocus(IntPtr hWnd);

            /// <summary>
            /// The thread that created the window, and its process (the application the engine attaches to).
            /// </summary>
            [DllImport("user32.dll")]
            public static extern int GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);
        }
    }

    public static class Constants
    {
        public enum WindowMessages
        {
            WM_SETTEXT = 0x000C,
        }
    }
}
