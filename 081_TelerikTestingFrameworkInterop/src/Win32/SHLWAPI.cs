namespace Telerik.TestingFramework.Interop.Win32
{
    using System.Runtime.InteropServices;

    public static class SHLWAPI
    {
        /// <summary>
        /// True when the path names an existing folder (a share root counts as one).
        /// </summary>
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool PathIsDirectory(string pszPath);
    }
}
