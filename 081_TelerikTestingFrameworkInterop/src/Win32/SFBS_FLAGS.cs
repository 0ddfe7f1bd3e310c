/*
 * Byte-size formatting choices: round to the nearest shown digit, or truncate hidden decimals.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using System;

    [Flags]
    public enum SFBS_FLAGS
    {
        SFBS_FLAGS_ROUND_TO_NEAREST_DISPLAYED_DIGIT = 0x00000001,
        SFBS_FLAGS_TRUNCATE_UNDISPLAYED_DECIMAL_DIGITS = 0x00000002
    }
}
