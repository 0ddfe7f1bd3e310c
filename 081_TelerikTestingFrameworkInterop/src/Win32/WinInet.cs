/*
 * Imports the Unicode WinINet calls that set and read an option on an Internet handle, passing the
 * option data as a byte array sized by the fourth argument.
 */
using System;
using System.Runtime.InteropServices;

namespace Telerik.TestingFramework.Interop.Win32
{
    public static class WININET
    {
        [DllImport("wininet.dll", EntryPoint = "InternetSetOptionW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool InternetSetOption([In] HINTERNET hInternet, [In] InternetOption dwOption, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] byte[] lpBuffer, [In] UInt32 dwBufferLength);

        /// <summary>
        /// lpdwBufferLength is passed both ways: it holds the buffer capacity going in and the
        /// bytes written coming out.
        /// </summary>
        [DllImport("wininet.dll", EntryPoint = "InternetQueryOptionW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool InternetQueryOption([In] HINTERNET hInternet, [In] InternetOption dwOption, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] byte[] lpBuffer, [In, Out] ref UInt32 lpdwBufferLength);
    }
}
