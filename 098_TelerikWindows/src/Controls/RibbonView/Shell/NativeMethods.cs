namespace Telerik.Windows.Controls.RibbonView.Shell.Standard
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Which Windows the ribbon window runs on (it picks its template by it).
    /// </summary>
    internal static class Utility
    {
        public static bool IsOSWindows8OrNewer
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 2); }
        }

        public static bool IsOsWindows10OrNewer
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(10, 0); }
        }
    }

    internal enum WM
    {
        GETMINMAXINFO = 0x0024
    }

    internal enum GWL
    {
        STYLE = -16
    }

    internal enum SM
    {
        CXPADDEDBORDER = 92
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct POINT
    {
        public int X;
        public int Y;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct MINMAXINFO
    {
        public POINT PtReserved;
        public POINT PtMaxSize;
        public POINT PtMaxPosition;
        public POINT PtMinTrackSize;
        public POINT PtMaxTrackSize;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct MONITORINFO
    {
        public int CbSize;
        public RECT RcMonitor;
        public RECT RcWork;
        public int DwFlags;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct APPBARDATA
    {
        public int CbSize;
        public IntPtr HWnd;
        public int UCallbackMessage;
        public int UEdge;
        public RECT Rc;
        public IntPtr LParam;
    }

    internal static class NativeMethodsHelper
    {
        /// <summary>
        /// The Windows calls the ribbon window makes for its frame, its system menu and the taskbar.
        /// </summary>
        internal static class NativeMethods
        {
            private const int AbEdgeLeft = 0;
            private const int AbEdgeTop = 1;
            private const int AbEdgeRight = 2;
            private const int AbEdgeBottom = 3;

            [DllImport("user32.dll")]
            public static extern int GetSystemMetrics(SM index);

            [DllImport("shell32.dll")]
            public static extern IntPtr SHAppBarMessage(int message, ref APPBARDATA data);

            [DllImport("user32.dll")]
            public static extern IntPtr MonitorFromWindow(IntPtr hwnd, int flags);

            [DllImport("user32.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr FindWindow(string className, string windowName);

            public static MONITORINFO GetMonitorInfo(IntPtr monitor)
            {
                var info = new MONITORINFO { CbSize = Marshal.SizeOf(typeof(MONITORINFO)) };
                if (!GetMonitorInfoW(monitor, ref info))
                {
                    throw new System.ComponentModel.Win32Exception();
                }

                return info;
            }

            /// <summary>
            /// The screen edge a taskbar rectangle lies along: a bar starting at the screen's top left corner is
            /// on the left when taller than wide, else on top; any other bar is at the bottom when it starts
            /// further down than right, else on the right.
            /// </summary>
            public static int GetEdge(RECT rc)
            {
                if (rc.Top == rc.Left)
                {
                    return rc.Bottom > rc.Right ? AbEdgeLeft : AbEdgeTop;
                }

                return rc.Top > rc.Left ? AbEdgeBottom : AbEdgeRight;
            }

            public static IntPtr GetWindowLongPtr(IntPtr hwnd, GWL index)
            {
                return IntPtr.Size == 8 ? GetWindowLongPtr64(hwnd, index) : new IntPtr(GetWindowLong32(hwnd, index));
            }

            public static IntPtr SetWindowLongPtr(IntPtr hwnd, GWL index, IntPtr value)
            {
                return IntPtr.Size == 8 ? SetWindowLongPtr64(hwnd, index, value) : new IntPtr(SetWindowLong32(hwnd, index, value.ToInt32()));
            }

            [DllImport("user32.dll", EntryPoint = "GetMonitorInfoW", SetLastError = true)]
            [return: MarshalAs(UnmanagedType.Bool)]
            private static extern bool GetMonitorInfoW(IntPtr monitor, ref MONITORINFO info);

            [DllImport("user32.dll", EntryPoint = "GetWindowLong", SetLastError = true)]
            private static extern int GetWindowLong32(IntPtr hwnd, GWL index);

            [DllImport("user32.dll", EntryPoint = "GetWindowLongPtr", SetLastError = true)]
            private static extern IntPtr GetWindowLongPtr64(IntPtr hwnd, GWL index);

            [DllImport("user32.dll", EntryPoint = "SetWindowLong", SetLastError = true)]
            private static extern int SetWindowLong32(IntPtr hwnd, GWL index, int value);

            [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr", SetLastError = true)]
            private static extern IntPtr SetWindowLongPtr64(IntPtr hwnd, GWL index, IntPtr value);
        }
    }
}
