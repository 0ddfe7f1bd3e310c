using System;

namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// When a scheduled job runs: once at TimeToRun, or, when IsRecurring, by the recurrence pattern that starts there
    /// (written from its callers: the scheduling wizard and the scheduling service, which stores it as ScheduleDB).
    /// DaysOfWeekMask and Frequency hold the values of the recurrence pattern's RecurrenceDays and RecurrenceFrequency.
    /// </summary>
    public class Schedule
    {
        public bool IsRecurring { get; set; }

        public DateTime TimeToRun { get; set; }

        public int Interval { get; set; }

        public int DaysOfWeekMask { get; set; }

        public DayOfWeek FirstDayOfWeek { get; set; }

        public int Frequency { get; set; }

        public int? MaxOccurrences { get; set; }

        public int? MonthOfYear { get; set; }

        public int? DayOfMonth { get; set; }

        public int? DayOrdinal { get; set; }

        public DateTime? RecursUntil { get; set; }
    }
}
