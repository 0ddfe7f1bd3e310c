using System;
using System.Runtime.InteropServices;

namespace ArtOfTest.Common.Win32.NativeMethods
{
    /// <summary>
    /// A message that a WH_CALLWNDPROC hook sees before the window procedure gets it (user32's CWPSTRUCT): its
    /// parameters, its number and the window it goes to.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CWPSTRUCT
    {
        public IntPtr lParam;
        public IntPtr wParam;
        public int message;
        public IntPtr hwnd;
    }
}
