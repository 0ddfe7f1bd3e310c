/*
 * Unicode sequential layout that exposes only the image path and command line of process
 * parameters.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct RTL_USER_PROCESS_PARAMETERS
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] // 0x00 - 0x0F
        public byte[] Reserved1;

        /// <summary>
        /// The strings start after 16 bytes plus ten UINT_PTR slots.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x0A)]
        public UINT_PTR[] Reserved2;

        public UNICODE_STRING ImagePathName;
        public UNICODE_STRING CommandLine;
    }
}
