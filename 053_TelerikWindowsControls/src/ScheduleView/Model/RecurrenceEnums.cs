using System;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Days of the week as bit flags, so days combine with bitwise OR.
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
        EveryDay = Sunday | Monday | Tuesday | Wednesday | Thursday | Friday | Saturday,
        WeekDays = Monday | Tuesday | Wednesday | Thursday | Friday,
        WeekendDays = Sunday | Saturday,
    }

    /// <summary>
    /// The unit a recurrence pattern steps by.
    /// </summary>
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

    /// <summary>
    /// The choices of the recurrence dialog.
    /// </summary>
    public enum RecurrenceType
    {
        Minutely,
        Hourly,
        Daily,
        WeekDays,
        Weekly,
        Monthly,
        MonthlyNth,
        Yearly,
        YearlyNth
    }

    /// <summary>
    /// How a recurrence ends.
    /// </summary>
    public enum RecurrenceRangeType
    {
        NoEndDate,
        RepeatUntil,
        MaxOccurrences
    }

    /// <summary>
    /// The week of the month of an Nth-weekday pattern.
    /// </summary>
    public enum WeekOfMonth
    {
        Last = -1,
        First = 1,
        Second = 2,
        Third = 3,
        Fourth = 4
    }

    /// <summary>
    /// What an occurrence stands for: the appointment itself, one of its generated occurrences, or a changed occurrence.
    /// </summary>
    public enum RecurrenceState
    {
        Master,
        Occurrence,
        Exception
    }

    /// <summary>
    /// Whether an edit applies to one occurrence or to the whole series.
    /// </summary>
    public enum RecurrenceMode
    {
        Occurrence,
        Series
    }

    /// <summary>
    /// The importance of an appointment.
    /// </summary>
    public enum Importance
    {
        None,
        High,
        Low
    }
}
