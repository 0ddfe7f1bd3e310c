/*
 * Flags that limit which registry value types a read accepts, plus options for expansion and for
 * zeroing output on failure.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using System;

    [Flags]
    public enum RegGetValueFlags : uint
    {
        RRF_RT_REG_NONE = 0x00000001,
        RRF_RT_REG_SZ = 0x00000002,
        RRF_RT_REG_EXPAND_SZ = 0x00000004,
        RRF_RT_REG_BINARY = 0x00000008,
        RRF_RT_REG_DWORD = 0x00000010,
        RRF_RT_REG_MULTI_SZ = 0x00000020,
        RRF_RT_REG_QWORD = 0x00000040,

        /// <summary>
        /// Accepts binary or DWORD data: 0x08 | 0x10 = 0x18.
        /// </summary>
        RRF_RT_DWORD = (RRF_RT_REG_BINARY | RRF_RT_REG_DWORD),
        RRF_RT_QWORD = (RRF_RT_REG_BINARY | RRF_RT_REG_QWORD),

        RRF_RT_ANY = 0x0000FFFF,

        RRF_NOEXPAND = 0x10000000,
        RRF_ZEROONFAILURE = 0x20000000,
    }
}
