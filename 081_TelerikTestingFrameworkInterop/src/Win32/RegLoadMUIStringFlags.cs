/*
 * Single option bit 0, which allows a loaded string to be truncated.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using System;

    [Flags]
    public enum RegLoadMUIStringFlags : uint
    {
        REG_MUI_STRING_TRUNCATE = 1 << 0,
    }
}
