/*
 * Registry save format options with the values 1, 2 and 4.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    public enum RegSaveKeyFlags : uint
    {
        REG_STANDARD_FORMAT = 1 << 0,
        REG_LATEST_FORMAT = 1 << 1,
        REG_NO_COMPRESSION = 1 << 2
    }
}
