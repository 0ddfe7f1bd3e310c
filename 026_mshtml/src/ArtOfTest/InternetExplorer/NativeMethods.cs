using System;
using System.Runtime.InteropServices;

namespace ArtOfTest.InternetExplorer
{
    class NativeMethods
    {
        /// <summary>
        /// PreserveSig is false, so a failing HRESULT becomes an exception rather than a null
        /// result.
        /// </summary>
        [DllImport("ole32.dll", CharSet = CharSet.Unicode, ExactSpelling = true, PreserveSig = false)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public static extern object CoGetClassObject([In][MarshalAs(UnmanagedType.LPStruct)]Guid rclsid, CLSCTX dwClsContext, IntPtr pServerInfo, [In, MarshalAs(UnmanagedType.LPStruct)] Guid riid);

        /// <summary>
        /// The HRESULT is discarded; callers detect failure by a null session.
        /// </summary>
        [DllImport("urlmon.dll")]
        public static extern void CoInternetGetSession(uint dwSessionMode, ref IInternetSession ppIInternetSession, uint dwReserved);

        /// <summary>
        /// Reads the cookies WinINet holds for a URL (HttpOnly ones too with INTERNET_COOKIE_HTTPONLY); false when
        /// the buffer is too small, with the size needed in lpdwSize.
        /// </summary>
        [DllImport("wininet.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool InternetGetCookieEx(string lpszUrl, string lpszCookieName, System.Text.StringBuilder lpszCookieData, ref int lpdwSize, int dwFlags, IntPtr lpReserved);

        /// <summary>
        /// Sets a cookie for a URL; the result is an InternetCookieState (0 when it failed).
        /// </summary>
        [DllImport("wininet.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int InternetSetCookieEx(string lpszUrl, string lpszCookieName, string lpszCookieData, int dwFlags, IntPtr dwReserved);
    }
}
