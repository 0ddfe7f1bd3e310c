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

        public static bool IsToday(this DateTime date)
        {
            return date.Date == DateTime.Today;
        }
    }
}
