/*
 * Day flags and frequency units that describe a schedule's recurrence.
 */
using System;

namespace ArtOfTest.WebAii.Design.Execution.Scheduling.TelerikTypes
{
    /// <summary>
    /// Each day is one bit, so days combine with bitwise OR.
    /// </summary>
    [Flags]
    public enum RecurrenceDays
    {
        None = 0,
        Sunday = 1 << 0,
        Monday = 1 << 1,
        Tuesday = 1 << 2,
        Wednesday = 1 << 3,
        Thursday = 1 << 4,
        Friday = 1 << 5,
        Saturday = 1 << 6,
        /// <summary>
        /// ~0 shifted left 7 clears the low seven bits; inverting gives 0x7F, all seven day bits.
        /// </summary>
        EveryDay = ~(~0x00 << 7),
        WeekDays = Monday | Tuesday | Wednesday | Thursday | Friday,
        WeekendDays = Sunday | Saturday,
    }

    public enum RecurrenceFrequency
    {
        None,
        Secondly,
        Minutely,
        Hourly,
        Daily,
        Weekly,
        Monthly,
        Yearly
    }
}
