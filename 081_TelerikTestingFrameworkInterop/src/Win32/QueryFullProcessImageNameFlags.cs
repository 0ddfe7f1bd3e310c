namespace Telerik.TestingFramework.Interop.Win32
{
    using System;

    [Flags]
    public enum QueryFullProcessImageNameFlags : uint
    {
        /// <summary>
        /// With no flag set, the caller gets the Win32-format path.
        /// </summary>
        PROCESS_NAME_NATIVE = 0x00000001,     // return the native ("NT-style") path in the kernel's format.
    }
}
