/*
 * Display name options. SHGDN_NORMAL is 0, so a bit test cannot detect it.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using System;

    [Flags]
    public enum SHGDNF : uint
    {
        SHGDN_NORMAL = 0x00000000,
        SHGDN_INFOLDER = 0x00000001,
        SHGDN_FOREDITING = 0x00001000,
        SHGDN_FORADDRESSBAR = 0x00004000,
        SHGDN_FORPARSING = 0x00008000
    }
}
