using System;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Time-of-day helpers of the schedule view.
    /// </summary>
    internal static class TimeSpanExtensions
    {
        public static TimeSpan Min(TimeSpan first, TimeSpan second)
        {
            return first < second ? first : second;
        }

        public static TimeSpan Max(TimeSpan first, TimeSpan second)
        {
            return first > second ? first : second;
        }

        public static TimeSpan AddDays(this TimeSpan time, double days)
        {
            return time + TimeSpan.FromDays(days);
        }
    }
}
