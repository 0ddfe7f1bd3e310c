using System;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Conversions between week days, day masks and weeks of the month.
    /// </summary>
    public static class RecurrenceExtensions
    {
        public static RecurrenceDays GetRecurrenceDay(this DayOfWeek dayOfWeek)
        {
            return (RecurrenceDays)(1 << (int)dayOfWeek);
        }

        public static bool HasDay(this RecurrenceDays mask, RecurrenceDays day)
        {
            return day != RecurrenceDays.None && (mask & day) == day;
        }

        public static RecurrenceDays AddDay(this RecurrenceDays mask, RecurrenceDays day)
        {
            return mask | day;
        }

        public static int ToInt32(this WeekOfMonth weekOfMonth)
        {
            return (int)weekOfMonth;
        }
    }
}
