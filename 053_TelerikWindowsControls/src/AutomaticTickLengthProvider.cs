/*
 * Chooses the spacing between successive time-ruler ticks from how much time one pixel stands for.
 * GetNextStart tries fixed intervals from one minute up to one day, smallest first, and returns
 * the start plus the first interval whose width in pixels falls inside the Threshold. The one-day
 * interval is accepted whatever its width, so very coarse zoom levels stop there. Two shared
 * instances hold the minor and major pixel ranges, and the parameterless constructor uses the
 * minor range.
 */
using System;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    public class AutomaticTickLengthProvider : ITickProvider
    {
        /// <summary>
        /// Shared instance for minor ticks, spaced 15 to 49 pixels apart; MajorProvider below uses
        /// 50 to 200 pixels.
        /// </summary>
        public static readonly AutomaticTickLengthProvider MinorProvider = new AutomaticTickLengthProvider(new Threshold(15, 49));

        public static readonly AutomaticTickLengthProvider MajorProvider = new AutomaticTickLengthProvider(new Threshold(50, 200));

        public AutomaticTickLengthProvider() 
            : this(new Threshold(15, 49))
        {
        }

        public AutomaticTickLengthProvider(Threshold threshold)
        {
            this.Threshold = threshold;
        }

        public Threshold Threshold { get; set; }

        /// <summary>
        /// pixelLength is the time covered by one pixel. For example, with 20 seconds per pixel,
        /// MinorProvider rejects one minute (3 px) and accepts five minutes (15 px). MajorProvider
        /// goes on to 15 minutes (45 px) and accepts 30 minutes (90 px).
        /// </summary>
        public DateTime GetNextStart(TimeSpan pixelLength, DateTime currentStart)
        {
            for (TickFrequency currentFrequency = TickFrequency.OneMinute; currentFrequency <= TickFrequency.OneDay; currentFrequency++)
            {
                var next = ConvertFrequencyToTimeSpan(currentFrequency);

                // Integer division of ticks gives the interval's width in whole pixels. A zero
                // pixelLength throws DivideByZeroException.
                var nextTicksCount = next.Ticks / pixelLength.Ticks;
                if ((nextTicksCount >= this.Threshold.Minimum && nextTicksCount <= this.Threshold.Maximum) || next == TimeSpan.FromDays(1))
                {
                    return currentStart.Add(next);
                }
            }

            throw new Exception("Invalid threshold");
        }

        public string GetFormatString(IFormatProvider formatInfo, string formatString, DateTime currentStart)
        {
            return string.Format(formatInfo, formatString, currentStart);
        }

        /// <summary>
        /// Two providers are equal when their Thresholds are equal, so a new instance built with
        /// (50, 200) equals MajorProvider.
        /// </summary>
        public override bool Equals(object obj)
        {
            var otherAutomaticTickLengthProvider = obj as AutomaticTickLengthProvider;
            if (otherAutomaticTickLengthProvider != null)
            {
                return otherAutomaticTickLengthProvider.Threshold.Equals(this.Threshold);
            }

            return false;
        }

        #region Helper Methods

        private static TimeSpan ConvertFrequencyToTimeSpan(TickFrequency frequency)
        {
            switch (frequency)
            {
                case TickFrequency.OneMinute:
                    return TimeSpan.FromMinutes(1);
                case TickFrequency.FiveMinutes:
                    return TimeSpan.FromMinutes(5);
                case TickFrequency.FifteenMinutes:
                    return TimeSpan.FromMinutes(15);
                case TickFrequency.HalfHour:
                    return TimeSpan.FromMinutes(30);
                case TickFrequency.OneHour:
                    return TimeSpan.FromHours(1);
                case TickFrequency.ThreeHours:
                    return TimeSpan.FromHours(3);
                case TickFrequency.SixHours:
                    return TimeSpan.FromHours(6);
                case TickFrequency.HalfDay:
                    return TimeSpan.FromHours(12);
                case TickFrequency.OneDay:
                    return TimeSpan.FromDays(1);
                default:
                    throw new Exception("Unsupported TickFrequency");
            }
        }

        #endregion


        /// <summary>
        /// The loop in GetNextStart increments through these values, so they must stay in ascending
        /// order of duration.
        /// </summary>
        private enum TickFrequency
        {
            OneMinute,
            FiveMinutes,
            FifteenMinutes,
            HalfHour,
            OneHour,
            ThreeHours,
            SixHours,
            HalfDay,
            OneDay
        }
    }
}
