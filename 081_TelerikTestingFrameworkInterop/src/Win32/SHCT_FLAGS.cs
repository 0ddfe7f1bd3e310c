/*
 * Options for starting a shell-created thread, one bit each from 0x1 to 0x2000. STA and MTA COM
 * initialization use separate bits, 0x8 and 0x1000.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using System;

    [Flags]
    public enum SHCT_FLAGS : uint
    {
        CTF_INSIST     = 0x00000001,
        CTF_THREAD_REF = 0x00000002,
        CTF_PROCESS_REF = 0x00000004,
        CTF_COINIT_STA = 0x00000008,
        CTF_FREELIBANDEXIT = 0x00000010,
        CTF_REF_COUNTED = 0x00000020,
        CTF_WAIT_ALLOWCOM = 0x00000040,
        CTF_UNUSED = 0x00000080,
        CTF_INHERITWOW64 = 0x00000100,
        CTF_WAIT_NO_REENTRANCY = 0x00000200,
        CTF_KEYBOARD_LOCALE = 0x00000400,
        CTF_OLEINITIALIZE = 0x00000800,
        CTF_COINIT_MTA = 0x00001000,
        CTF_NOADDREFLIB = 0x00002000
    }
}
