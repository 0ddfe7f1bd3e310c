using System;
using System.Windows.Forms;
using Telerik.TestingFramework.Extensions;

namespace Telerik.TestingFramework
{
    /// <summary>
    /// Converts a numeric amount in a given TimeUnit to a TimeSpan, and back.
    /// </summary>
    public static class TimeUnitUtilities
    {
        /// <summary>
        /// The span as an amount of the unit (the inverse of TimeUnitsToTimeSpan): 90 s in minutes is 1.5.
        /// </summary>
        public static double ToTimeUnits(this TimeSpan span, TimeUnit timeUnit)
        {
            return span.TotalMilliseconds / TimeUnitsToTimeSpan(1, timeUnit).TotalMilliseconds;
        }

        public static TimeSpan TimeUnitsToTimeSpan(double units, TimeUnit timeUnit)
        {
            switch (timeUnit)
            {
                case TimeUnit.Days:
                    return TimeSpan.FromDays(units);

                case TimeUnit.Hours:
                    return TimeSpan.FromHours(units);

                case TimeUnit.Minutes:
                    return TimeSpan.FromMinutes(units);

                case TimeUnit.Seconds:
                    return TimeSpan.FromSeconds(units);

                case TimeUnit.Milliseconds:
                    return TimeSpan.FromMilliseconds(units);

                case TimeUnit.Microseconds:
                    // Sub-millisecond units are converted to ticks (100 ns each), so fractions of a
                    // millisecond are kept. For example, 2500 microseconds becomes 2.5 ms, and
                    // 20000 file-time ticks become 2 ms.
                    return TimeSpan.FromTicks((long)(((double)units) * 10d));

                case TimeUnit.NtFileTimeTicks:
                    return TimeSpan.FromTicks((long)units);

                case TimeUnit.Nanoseconds:
                    return TimeSpan.FromTicks((long)(((double)units) / 100d));

                case TimeUnit.Picoseconds:
                    return TimeSpan.FromTicks((long)(((double)units) / 100000d));

                // === Unsupported / unimplemented in all WPF, WinForms and .NET 1 - .NET 5 / 6 =====================================================

                // All of the below are either too cultural-subjective, or proprietary, or where/when "All styles" (per Microsoft)
                // indicates that the time varies as a function of the OS and of the locale, etc.
                //
                // SEE: https://docs.microsoft.com/en-us/dotnet/standard/base-types/custom-time-format-strings
                // SEE: https://msdn.microsoft.com/en-us/library/zdtaw1bw(v=vs%20100).aspx
                //
                // ... and see: https://www.onlinemathlearning.com/days-in-month.html
                //
                // SlacDays / Months / Years / DateYears / Decades / DecadesSherwoodAnchorForest / Centuries / etc.
                // ... and/or also any other cultural (or even religious, race-based, and/or purely subject measurements, such as the SystemTick,
                // "All styles", etc...
                //

                default:
                    // Any unit not listed above throws, including values added to TimeUnit later.
                    throw new NotSupportedException("The provided unit {0} is either too cultural-subjective or not otherwise supported or implemented.".FormatWith(timeUnit));
            }
        }
    }
}
