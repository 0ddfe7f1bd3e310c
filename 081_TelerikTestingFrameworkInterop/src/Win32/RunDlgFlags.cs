/*
 * Run dialog options with one bit each: 0x01, 0x02, 0x04, 0x08 and 0x20.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    public enum RunDlgFlags : uint
    {
        RFF_NOBROWSE            = 0x0001,
        RFF_NODEFAULT           = 0x0002,
        RFF_CALCDIRECTORY       = 0x0004,
        RFF_NOLABEL             = 0x0008,
        RFF_NOSEPARATEMEM       = 0x0020
    }
}
