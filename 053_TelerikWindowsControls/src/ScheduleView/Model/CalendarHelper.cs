using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Week and name look-ups of a culture's calendar.
    /// </summary>
    public static class CalendarHelper
    {
        /// <summary>
        /// The day on or before <paramref name="date"/> that falls on <paramref name="firstDayOfWeek"/>, at the time of <paramref name="date"/>.
        /// </summary>
        public static DateTime GetFirstDayOfWeek(DateTime date, DayOfWeek firstDayOfWeek)
        {
            int offset = ((int)date.DayOfWeek - (int)firstDayOfWeek + 7) % 7;
            return date.AddDays(-offset);
        }

        public static IDictionary<DayOfWeek, string> GetNamesOfDays(CultureInfo culture)
        {
            return Enum.GetValues(typeof(DayOfWeek)).Cast<DayOfWeek>().ToDictionary(d => d, d => culture.DateTimeFormat.GetDayName(d));
        }

        public static IEnumerable<DayOfWeek> GetDaysOfWeekStartWithFirstDayOfWeek(DayOfWeek firstDayOfWeek)
        {
            return Enumerable.Range(0, 7).Select(i => (DayOfWeek)(((int)firstDayOfWeek + i) % 7));
        }

        /// <summary>
        /// The month names keyed by month number (1-12).
        /// </summary>
        public static IDictionary<int, string> GetNamesOfMonths(CultureInfo culture)
        {
            return Enumerable.Range(1, 12).ToDictionary(m => m, m => culture.DateTimeFormat.GetMonthName(m));
        }
    }
}
