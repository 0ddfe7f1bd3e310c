/*
 * The combining mode uses the low two bits, selected by mask 3. APPCOMPAT equals that mask, and
 * ALLITEMS is a separate bit, 0x4000.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using System;

    [Flags]
    public enum SIATTRIBFLAGS : int
    {
        SIATTRIBFLAGS_AND = 0x00000001,
        SIATTRIBFLAGS_OR = 0x00000002,
        SIATTRIBFLAGS_APPCOMPAT = 0x00000003,
        SIATTRIBFLAGS_MASK = 0x00000003,
        SIATTRIBFLAGS_ALLITEMS = 0x00004000
    }
}
