using System;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Date helpers of the schedule view.
    /// </summary>
    internal static class DateTimeExtensions
    {
        public static DateTime Min(DateTime first, DateTime second)
        {
            return first < second ? first : second;
        }

        public static DateTime Max(DateTime first, DateTime second)
        {
            return first > second ? first : second;
        }

        public static DateTime AddInterval(this DateTime date, Telerik.Windows.Controls.ScheduleView.DateTimeInterval interval)
        {
            return interval.AddTo(date);
        }

        public static DateTime SubtractInterval(this DateTime date, Telerik.Windows.Controls.ScheduleView.DateTimeInterval interval)
        {
            return interval.SubtractFrom(date);
        }

        public static bool IsToday(this DateTime date)
        {
            return date.Date == DateTime.Today;
        }
    }
}
