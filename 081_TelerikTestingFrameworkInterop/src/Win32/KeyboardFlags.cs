using System;

namespace Telerik.TestingFramework.Interop.Win32
{
    /// <summary>
    /// These enum for dwFlags param of UnloadKeyboardLayout and LoadKeyboardLayout. MSDN:
    /// https://msdn.microsoft.com/en-us/library/windows/desktop/ms646296(v=vs.85).aspx
    /// </summary>
    [Flags]
    public enum KeyboardLayoutFlags : uint
    {
        /// <summary>
        /// Values are single bits that can be combined with bitwise OR, as the Flags attribute
        /// allows.
        /// </summary>
        KLF_ACTIVATE = 0x00000001,

        KLF_SUBSTITUTE_OK = 0x00000002,

        KLF_REORDER = 0x00000008,

        KLF_REPLACELANG = 0x00000010,

        /// <summary>
        /// Prevents a ShellProc hook procedure of type HSHELL_LANGUAGE from being called. (A ShellProc hook procedure can
        /// monitor the nCode values that are sent to the Shell window procedure.)
        /// </summary>
        KLF_NOTELLSHELL = 0x00000080,

        KLF_SETFORPROCESS = 0x00000100,

        KLF_SHIFTLOCK = 0x00010000,

        /// <summary>
        /// The high bit 0x40000000 sits far from the other flags, so the underlying type must stay
        /// uint to hold it without sign issues.
        /// </summary>
        KLF_RESET = 0x40000000,
    }

    /// <summary>
    /// These enum for dwFlags param of keybd_event. 
    /// </summary>
    [Flags]
    public enum KeyboardEventFlags : uint
    {
        /// <summary>
        /// Flags combine with bitwise OR; for example a key release of an extended key is 0x0001 |
        /// 0x0002 = 0x0003.
        /// </summary>
        KEYEVENTF_EXTENDEDKEY = 0x0001,

        KEYEVENTF_KEYUP = 0x0002,

        KEYEVENTF_UNICODE = 0x0004,

        KEYEVENTF_SCANCODE = 0x0008,
    }
}
