using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// How a series repeats: the frequency and interval, the days it falls on and where it ends.
    /// </summary>
    public class RecurrencePattern : ICopyable<RecurrencePattern>
    {
        private readonly CultureInfo culture;

        public RecurrencePattern()
            : this(CultureInfo.CurrentCulture)
        {
        }

        public RecurrencePattern(CultureInfo culture)
        {
            this.culture = culture ?? CultureInfo.CurrentCulture;
            this.Interval = 1;
        }

        public RecurrenceFrequency Frequency { get; set; }

        /// <summary>
        /// The number of frequency units between two repetitions.
        /// </summary>
        public int Interval { get; set; }

        public RecurrenceDays DaysOfWeekMask { get; set; }

        /// <summary>
        /// The days of the month of a monthly or yearly pattern.
        /// </summary>
        public int[] DaysOfMonth { get; set; }

        /// <summary>
        /// The month (1-12) of a yearly pattern.
        /// </summary>
        public int? MonthOfYear { get; set; }

        /// <summary>
        /// The position of the day among the month's days of <see cref="DaysOfWeekMask"/>: 1 the first, -1 the last.
        /// </summary>
        public int? DayOrdinal { get; set; }

        public int? MaxOccurrences { get; set; }

        public DateTime? RecursUntil { get; set; }

        public DayOfWeek? FirstDayOfWeek { get; set; }

        public RecurrencePattern Copy()
        {
            var copy = new RecurrencePattern(this.culture);
            copy.CopyFrom(this);
            return copy;
        }

        public void CopyFrom(RecurrencePattern other)
        {
            this.Frequency = other.Frequency;
            this.Interval = other.Interval;
            this.DaysOfWeekMask = other.DaysOfWeekMask;
            this.DaysOfMonth = other.DaysOfMonth == null ? null : (int[])other.DaysOfMonth.Clone();
            this.MonthOfYear = other.MonthOfYear;
            this.DayOrdinal = other.DayOrdinal;
            this.MaxOccurrences = other.MaxOccurrences;
            this.RecursUntil = other.RecursUntil;
            this.FirstDayOfWeek = other.FirstDayOfWeek;
        }

        /// <summary>
        /// Whether the pattern can make a series: a frequency and a positive interval, days of the week for a weekly
        /// pattern, a count of at least one, and days, months and ordinals in their ranges.
        /// </summary>
        public static bool IsValidPattern(RecurrencePattern pattern)
        {
            if (pattern == null || pattern.Frequency == RecurrenceFrequency.None || pattern.Interval < 1)
            {
                return false;
            }

            if (pattern.Frequency == RecurrenceFrequency.Weekly && pattern.DaysOfWeekMask == RecurrenceDays.None)
            {
                return false;
            }

            if ((pattern.MaxOccurrences != null && pattern.MaxOccurrences < 1)
                || (pattern.MonthOfYear != null && (pattern.MonthOfYear < 1 || pattern.MonthOfYear > 12))
                || (pattern.DayOrdinal != null && (pattern.DayOrdinal == 0 || pattern.DayOrdinal < -1 || pattern.DayOrdinal > 5)))
            {
                return false;
            }

            return pattern.DaysOfMonth == null || pattern.DaysOfMonth.All(d => d >= 1 && d <= 31);
        }

        /// <summary>
        /// The shortest time between the starts of two occurrences, which an occurrence may not outlast: the interval
        /// in minutes, hours or days, the smallest gap between the chosen days of a weekly pattern, the shortest
        /// month or year (or the smallest gap between chosen days of the month, the wrap to the next month or year
        /// included).
        /// </summary>
        public TimeSpan GetMaxDaysDuration()
        {
            int interval = Math.Max(this.Interval, 1);
            switch (this.Frequency)
            {
                case RecurrenceFrequency.Secondly:
                    return TimeSpan.FromSeconds(interval);
                case RecurrenceFrequency.Minutely:
                    return TimeSpan.FromMinutes(interval);
                case RecurrenceFrequency.Hourly:
                    return TimeSpan.FromHours(interval);
                case RecurrenceFrequency.Daily:
                    return TimeSpan.FromDays(interval);
                case RecurrenceFrequency.Weekly:
                    var days = Enumerable.Range(0, 7).Where(d => this.DaysOfWeekMask.HasDay(((DayOfWeek)d).GetRecurrenceDay())).ToList();
                    if (days.Count < 2)
                    {
                        return TimeSpan.FromDays(7 * interval);
                    }

                    int gap = days.Zip(days.Skip(1), (a, b) => b - a).Min();
                    return TimeSpan.FromDays(Math.Min(gap, 7 * interval - (days.Last() - days.First())));
                case RecurrenceFrequency.Monthly:
                case RecurrenceFrequency.Yearly:
                    bool monthly = this.Frequency == RecurrenceFrequency.Monthly;
                    var monthDays = this.DaysOfMonth != null && this.DayOrdinal == null ? this.DaysOfMonth.OrderBy(d => d).ToList() : new List<int>();
                    if (monthDays.Count < 2)
                    {
                        return TimeSpan.FromDays((monthly ? 28 : 365) * interval);
                    }

                    // The wrap from the last chosen day to the first one of the next month (a day past the 28th may be
                    // its month's last) or year.
                    int wrap = monthly ? 28 * interval - (Math.Min(monthDays.Last(), 28) - monthDays.First())
                        : 365 * interval - (monthDays.Last() - monthDays.First());
                    return TimeSpan.FromDays(Math.Min(monthDays.Zip(monthDays.Skip(1), (a, b) => b - a).Min(), wrap));
                default:
                    return TimeSpan.MaxValue;
            }
        }

        /// <summary>
        /// The starts of the series that begins at <paramref name="start"/>, from <paramref name="from"/> up to
        /// <paramref name="to"/> (both inclusive). MaxOccurrences counts from the series start.
        /// </summary>
        public IEnumerable<DateTime> GetOccurrences(DateTime start, DateTime from, DateTime to)
        {
            int count = 0;
            foreach (DateTime occurrence in this.Expand(start))
            {
                if (this.MaxOccurrences != null && count >= this.MaxOccurrences.Value)
                {
                    yield break;
                }

                if (occurrence > to || (this.RecursUntil != null && occurrence > this.RecursUntil.Value))
                {
                    yield break;
                }

                count++;
                if (occurrence >= from)
                {
                    yield return occurrence;
                }
            }
        }

        private IEnumerable<DateTime> Expand(DateTime start)
        {
            int interval = Math.Max(this.Interval, 1);
            switch (this.Frequency)
            {
                case RecurrenceFrequency.Secondly:
                    return this.Step(start, d => d.AddSeconds(interval));
                case RecurrenceFrequency.Minutely:
                    return this.Step(start, d => d.AddMinutes(interval));
                case RecurrenceFrequency.Hourly:
                    return this.Step(start, d => d.AddHours(interval));
                case RecurrenceFrequency.Daily:
                    return this.Step(start, d => d.AddDays(interval));
                case RecurrenceFrequency.Weekly:
                    return this.ExpandWeekly(start, interval);
                case RecurrenceFrequency.Monthly:
                    return this.ExpandMonthly(start, interval, false);
                case RecurrenceFrequency.Yearly:
                    return this.ExpandMonthly(start, interval, true);
                default:
                    return new[] { start };
            }
        }

        private IEnumerable<DateTime> Step(DateTime start, Func<DateTime, DateTime> next)
        {
            for (DateTime current = start; ; current = next(current))
            {
                if (this.DaysOfWeekMask == RecurrenceDays.None || this.DaysOfWeekMask.HasDay(current.DayOfWeek.GetRecurrenceDay()))
                {
                    yield return current;
                }

                if ((DateTime.MaxValue - current).TotalDays <= Math.Max(this.Interval, 1) + 1)
                {
                    yield break;
                }
            }
        }

        private IEnumerable<DateTime> ExpandWeekly(DateTime start, int interval)
        {
            DayOfWeek firstDay = this.FirstDayOfWeek ?? this.culture.DateTimeFormat.FirstDayOfWeek;
            RecurrenceDays mask = this.DaysOfWeekMask == RecurrenceDays.None ? start.DayOfWeek.GetRecurrenceDay() : this.DaysOfWeekMask;
            DateTime weekStart = CalendarHelper.GetFirstDayOfWeek(start.Date, firstDay);
            for (; weekStart < DateTime.MaxValue.AddDays(-7 * (interval + 1)); weekStart = weekStart.AddDays(7 * interval))
            {
                for (int i = 0; i < 7; i++)
                {
                    DateTime day = weekStart.AddDays(i) + start.TimeOfDay;
                    if (day >= start && mask.HasDay(day.DayOfWeek.GetRecurrenceDay()))
                    {
                        yield return day;
                    }
                }
            }
        }

        private IEnumerable<DateTime> ExpandMonthly(DateTime start, int interval, bool yearly)
        {
            DateTime month = new DateTime(start.Year, yearly ? (this.MonthOfYear ?? start.Month) : start.Month, 1);
            int monthsStep = yearly ? 12 * interval : interval;
            for (; month.Year < DateTime.MaxValue.Year - interval; month = month.AddMonths(monthsStep))
            {
                foreach (DateTime day in this.DaysInMonth(month, start))
                {
                    DateTime occurrence = day + start.TimeOfDay;
                    if (occurrence >= start)
                    {
                        yield return occurrence;
                    }
                }
            }
        }

        private IEnumerable<DateTime> DaysInMonth(DateTime month, DateTime start)
        {
            int daysInMonth = DateTime.DaysInMonth(month.Year, month.Month);
            if (this.DayOrdinal != null)
            {
                RecurrenceDays mask = this.DaysOfWeekMask == RecurrenceDays.None ? start.DayOfWeek.GetRecurrenceDay() : this.DaysOfWeekMask;
                var matching = Enumerable.Range(0, daysInMonth).Select(i => month.AddDays(i)).Where(d => mask.HasDay(d.DayOfWeek.GetRecurrenceDay())).ToList();
                int ordinal = this.DayOrdinal.Value;
                int index = ordinal < 0 ? matching.Count + ordinal : ordinal - 1;
                if (index >= 0 && index < matching.Count)
                {
                    yield return matching[index];
                }

                yield break;
            }

            int[] days = this.DaysOfMonth != null && this.DaysOfMonth.Length > 0 ? this.DaysOfMonth : new[] { start.Day };
            foreach (int day in days.OrderBy(d => d))
            {
                if (day >= 1 && day <= daysInMonth)
                {
                    yield return month.AddDays(day - 1);
                }
            }
        }
    }
}
