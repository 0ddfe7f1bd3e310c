/*
 * Compare argument layout: the high 16 bits carry option flags and the low 16 bits carry a column
 * index.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using System;

    [Flags]
    public enum SHCIDS : uint
    {
        SHCIDS_ALLFIELDS = 0x80000000,
        SHCIDS_CANONICALONLY = 0x10000000,
        SHCIDS_BITMASK = 0xFFFF0000,
        SHCIDS_COLUMNMASK = 0x0000FFFF
    }
}
