using System.Diagnostics;
using System.Security;

namespace Telerik.TestingFramework.Interop.Win32
{
    /// <summary>
    /// This structure represent a last-input information. MSDN:
    /// https://msdn.microsoft.com/en-us/library/windows/desktop/ms646272(v=vs.85).aspx
    /// </summary>
    [DebuggerDisplay("{dwTime}")]
    public struct LASTINPUTINFO
    {
        /// <summary>
        /// Must be set to the size of this structure before the native call reads it, since the
        /// callee uses it to check the layout.
        /// </summary>
        public uint cbSize;

        public uint dwTime;
    }
}
