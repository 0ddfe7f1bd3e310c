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

        /// <summary>
        /// The time to the nearest whole second, so the rounding noise of a pixel-to-time sum goes.
        /// </summary>
        public static TimeSpan Round(TimeSpan time)
        {
            return TimeSpan.FromSeconds(Math.Round(time.TotalSeconds, MidpointRounding.AwayFromZero));
        }

        public static TimeSpan AddDays(this TimeSpan time, double days)
        {
            return time + TimeSpan.FromDays(days);
        }
    }
}
