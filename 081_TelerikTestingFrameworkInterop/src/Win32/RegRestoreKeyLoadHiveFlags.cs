/*
 * Hive load and restore options, one bit each from 1 << 0 to 1 << 10, which may be combined.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using System;

    [Flags]
    public enum RegRestoreKeyLoadHiveFlags : uint
    {
        REG_WHOLE_HIVE_VOLATILE = 1 << 0,
        REG_REFRESH_HIVE = 1 << 1,
        REG_NO_LAZY_FLUSH = 1 << 2,
        REG_FORCE_RESTORE = 1 << 3,
        REG_APP_HIVE = 1 << 4,
        REG_PROCESS_PRIVATE = 1 << 5,
        REG_START_JOURNAL = 1 << 6,
        REG_HIVE_EXACT_FILE_GROWTH = 1 << 7,
        REG_HIVE_NO_RM = 1 << 8,
        REG_HIVE_SINGLE_LOG = 1 << 9,
        /// <summary>
        /// Highest option: 1 &lt;&lt; 10 = 0x400.
        /// </summary>
        REG_BOOT_HIVE = 1 << 10
    }
}
