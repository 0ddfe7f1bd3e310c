/*
 * Win32 interop declarations: the User32 SendMessage import and mouse-button message identifiers.
 */
using System;
using System.Runtime.InteropServices;

namespace ArtOfTest.WebAiiVSIP
{
    class NativeMethods
    {

        #region Interop SendMessage

        /// <summary>
        /// lParam is marshaled as a COM IUnknown, so a returned interface pointer arrives as a
        /// managed object.
        /// </summary>
        [DllImport("User32.dll")]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr
           wParam, [MarshalAs(UnmanagedType.IUnknown)] out object lParam);

        internal const int WM_LBUTTONDOWN = 0x201;
        internal const int WM_LBUTTONDBLCLK = 0x203;
        internal const int WM_RBUTTONDOWN = 0x204;
        internal const int WM_MBUTTONDOWN = 0x207;

        #endregion
    }
}
