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
    }
}
