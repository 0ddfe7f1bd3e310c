/*
 * Builds the data behind a time ruler: a list of DateData groups across DateSpan, each holding
 * TickData sorted by offset. GenerateDates walks from the span's start, calls CreateData for each
 * group and steps with the group tick provider. CreateData chooses among three tick builders:
 * CreateTicks, CreateLastDayTicks for the group on the end date, or CreateTrimmedTicks when
 * trimming mode keeps only each day's start-to-end time of day. Changing PixelLength swaps the
 * group provider and regenerates the groups. The minor and major tick length fields keep whatever
 * the last tick loop computed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    public class TimeRulerViewModel : ViewModelBase
    {
        private TimeSpan pixelLength;
        private TimeSpan minorTickLength;
        private TimeSpan majorTickLength;
        private ITickProvider majorTickLengthProvider;
        private ITickProvider minorTickLengthProvider;
        private ITickProvider groupTickLengthProvider;

        /// <summary>
        /// Only stores the inputs: Dates stays empty and both tick lengths stay zero until
        /// GenerateDates runs. The group provider passed here is used until PixelLength changes.
        /// </summary>
        public TimeRulerViewModel(IDateSpan dateSpan, ITickProvider minorTickLengthProvider, ITickProvider majorTickLengthProvider, ITickProvider groupTickLengthProvider, TimeSpan pixelLength)
        {
            this.DateSpan = dateSpan;

            this.minorTickLengthProvider = minorTickLengthProvider;
            this.majorTickLengthProvider = majorTickLengthProvider;

            this.pixelLength = pixelLength;

            this.groupTickLengthProvider = groupTickLengthProvider;
            this.Dates = new List<DateData>();
        }

        #region Public

        public IDateSpan DateSpan
        {
            get;
            private set;
        }

        public TimeSpan PixelLength 
        {
            get
            {
                return this.pixelLength;
            }
            // Assigning an equal value does nothing. A new value of at least two hours selects the
            // DateTimeInterval(0, 1) provider and a smaller one selects the (1, 0) provider, the
            // same threshold LargeScaleMode uses, and Dates is rebuilt at once.
            set
            {              
                if (this.pixelLength != value)
                {
                    this.pixelLength = value;

                    var daysProvider = new FixedTickProvider(new DateTimeInterval(0, 1));
                    var hoursProvider = new FixedTickProvider(new DateTimeInterval(1, 0));

                    this.groupTickLengthProvider = this.PixelLength >= TimeSpan.FromHours(2) ? daysProvider : hoursProvider;

                    this.GenerateDates();
                }
            }
        }

        public LargeScaleMode LargeScaleMode
        {
            get
            {
                // Exactly two hours already counts as Month: 2h gives Month and 1h59m gives Day.
                return this.PixelLength >= TimeSpan.FromHours(2) ? LargeScaleMode.Month : LargeScaleMode.Day;
            }
        }

        public IList<DateData> Dates
        {
            get;
            private set;
        }

        /// <summary>
        /// Holds the length from the last minor-tick iteration of the most recent tick build, not a
        /// value shared by all ticks.
        /// </summary>
        public TimeSpan MinorTickLength
        {
            get { return this.minorTickLength; }
        }

        public TimeSpan MajorTickLength
        {
            get { return this.majorTickLength; }
        }

        internal bool IsInTrimmingTimelineDaysMode
        {
            get;
            set;
        }
        #endregion

        #region Private
      
        /// <summary>
        /// Any LargeScaleMode value other than Day or Month throws.
        /// </summary>
        public DateTime NextDate(DateTime date)
        {
            switch (this.LargeScaleMode)
            {
                case LargeScaleMode.Day:
                    return date.AddDays(1);
                case LargeScaleMode.Month:
                    return date.AddMonths(1);
                default:
                    throw new Exception("Unsupported LargeScaleMode.");
            }
        }

        /// <summary>
        /// Clears and refills Dates. Each pass adds one group and stops once a group on End's
        /// calendar date is added; otherwise it moves to the group provider's next start, cut to
        /// midnight and capped at End. Example: with Start day 1 08:00, End day 3 18:00 and a
        /// provider stepping one day, groups start at day 1 08:00, day 2 00:00 and day 3 00:00.
        /// </summary>
        public void GenerateDates()
        {
            this.Dates.Clear();
            DateTime date = this.DateSpan.Start;
           
           
            while (date <= this.DateSpan.End)
            {
                if (IsInTrimmingTimelineDaysMode)
                {
                    // In trimming mode, reaching End exactly ends the loop without adding another
                    // group.
                    if (date == this.DateSpan.End)
                    {
                        return;
                    }
                    // Puts each trimmed group at the span's start time of day in place of the
                    // midnight the step below produces, so day 2 00:00 becomes day 2 08:00 in the
                    // example above.
                    date = date.Date.Add(this.DateSpan.Start.TimeOfDay);
                }

                Dates.Add(this.CreateData(date));

                if (date.Date == DateSpan.End.Date)
                {
                    return;
                }

                date = this.MinDateTime(this.DateSpan.End,this.groupTickLengthProvider.GetNextStart(this.PixelLength, date).Date);
            }
        }

        /// <summary>
        /// Fills one group. Normally its duration runs to the next group start at midnight, capped
        /// at End, so a group from day 1 08:00 to day 2 00:00 lasts 16 hours. The group on End's
        /// date runs to End instead and gets end-inclusive ticks.
        /// </summary>
        private DateData CreateData(DateTime date)
        {
            DateData dateData = new DateData();
            dateData.DateTime = date;
            dateData.LargeScaleMode = this.LargeScaleMode;

            if (!IsInTrimmingTimelineDaysMode)
            {
                dateData.Duration = this.MinDateTime(this.DateSpan.End, this.groupTickLengthProvider.GetNextStart(this.PixelLength, date).Date).Subtract(date);
                if (date.Date == DateSpan.End.Date)
                {
                    dateData.Duration = this.DateSpan.End.Subtract(date);
                    dateData.Ticks = this.CreateLastDayTicks(dateData.Duration, dateData);
                }
                else
                {
                    dateData.Ticks = this.CreateTicks(dateData.Duration, dateData);
                }
            }
            else
            {
                // In trimming mode the group counts whole days up to the provider's next start,
                // shifted to the span's start time of day and capped at End, rounded up, so 1.5
                // days counts as 2.
                DateTime start = this.groupTickLengthProvider.GetNextStart(this.PixelLength, date).Add(this.DateSpan.Start.TimeOfDay);
                start = this.MinDateTime(this.DateSpan.End, start);

                long Duration = (long)Math.Ceiling((start - date).TotalDays);
                TimeSpan dayDuration;
                // The visible part of each day is End's time of day minus Start's. When that is
                // negative it wraps past midnight, e.g. 22:00 to 06:00 gives -16h, which becomes
                // 24h - 16h = 8h.
                dayDuration = DateSpan.End.TimeOfDay - DateSpan.Start.TimeOfDay;
                if (dayDuration < TimeSpan.Zero)
                {
                    dayDuration = TimeSpan.FromHours(24) - dayDuration.Duration();
                }

                dateData.Ticks = CreateTrimmedTicks(date, dayDuration, Duration);
                // Total length is days times the daily part, e.g. 2 days of 8h give 16h.
                dateData.Duration = TimeSpan.FromTicks(Duration * dayDuration.Ticks);
            }

            return dateData;
        }

        /// <summary>
        /// Builds each day's ticks over its own DateData, so offsets are relative to that day and
        /// each TickData points at the day, not the group. On days other than End's date, when the
        /// positive-length major ticks add up to more than the day, the last one is cut by the
        /// excess. Example: a 10h day with majors every 3 hours has majors at 0, 3, 6 and 9h, each
        /// 3h long, 12h in total, so the one at 9h is cut to 1h.
        /// </summary>
        private IEnumerable<TickData> CreateTrimmedTicks(DateTime date, TimeSpan dayDuration, long days)
        {
            List<TickData> ticks = new List<TickData>();
            for (int i = 0; i < days; i++)
            {
                DateData dayData = new DateData();
                dayData.DateTime = date.AddDays(i);
                dayData.Duration = dayDuration;
                dayData.LargeScaleMode = this.LargeScaleMode;
                dayData.Ticks = CreateLastDayTicks(dayDuration, dayData);
                if (dayData.DateTime.Date != this.DateSpan.End.Date)
                {
                    var tempTicks = dayData.Ticks.Where(t => t.Type == TickType.Major && t.Duration > TimeSpan.Zero);
                    TimeSpan totalDuration = TimeSpan.FromTicks(tempTicks.Sum(t => t.Duration.Ticks));
                    if (tempTicks.Any() && totalDuration > dayData.Duration)
                    {
                        tempTicks.Last().Duration -= totalDuration - dayData.Duration;
                    }
                }
                ticks.AddRange(dayData.Ticks);
            }

            return ticks;
        }

        /// <summary>
        /// Adds major ticks first, then minor ticks, over the half-open span from the group start
        /// to start plus duration, and sorts all of them by offset at the end. Each tick's length
        /// is the provider's next start minus the tick's own start and is not capped at the span
        /// end.
        /// </summary>
        private IEnumerable<TickData> CreateTicks(TimeSpan duration, DateData date)
        {
            List<TickData> ticks = new List<TickData>();

            DateTime majorTickDate = date.DateTime;

            while (majorTickDate < date.DateTime.Add(duration))
            {
                this.majorTickLength = majorTickLengthProvider.GetNextStart(this.PixelLength, majorTickDate) - majorTickDate;

                AddMajorTick(date, ticks, this.majorTickLength, majorTickDate - date.DateTime);

                majorTickDate = this.majorTickLengthProvider.GetNextStart(this.PixelLength, majorTickDate);
            }

            DateTime minorTickDate = date.DateTime;

            while (minorTickDate < date.DateTime.Add(duration))
            {
                this.minorTickLength = this.minorTickLengthProvider.GetNextStart(this.PixelLength, minorTickDate) - minorTickDate;

                AddMinorTick(date, ticks, this.minorTickLength, minorTickDate - date.DateTime);

                minorTickDate = this.minorTickLengthProvider.GetNextStart(this.PixelLength, minorTickDate);
            }

            ticks.Sort((first, second) => Comparer<TimeSpan>.Default.Compare(first.Offset, second.Offset));

            return ticks;
        }

        /// <summary>
        /// Returns the earlier time; on a tie both arguments hold the same value.
        /// </summary>
        private DateTime MinDateTime(DateTime time1, DateTime time2)
        {
            if (time1 < time2)
            {
                return time1;
            }
            else
            {
                return time2;
            }
        }

        /// <summary>
        /// Unlike CreateTicks, the span is closed and taken from date.DateTime and date.Duration.
        /// Steps are capped at the end time and a tick is placed exactly there, after which the
        /// equality check breaks the loop; without it the capped step would stay at the end
        /// forever. After sorting, the last tick's length is set to zero.
        /// </summary>
        private IEnumerable<TickData> CreateLastDayTicks(TimeSpan duration, DateData date)
        {
            List<TickData> ticks = new List<TickData>();

            DateTime endDateTime = date.DateTime.Add(date.Duration);
            DateTime majorTickDate = date.DateTime;

            while (majorTickDate <= endDateTime)
            {
                this.majorTickLength = majorTickLengthProvider.GetNextStart(this.PixelLength, majorTickDate) - majorTickDate;

                AddMajorTick(date, ticks, this.majorTickLength, majorTickDate - date.DateTime);

                if (majorTickDate == endDateTime)
                {
                    break;
                }
                majorTickDate = this.MinDateTime(endDateTime, this.majorTickLengthProvider.GetNextStart(this.PixelLength, majorTickDate));
            }

            DateTime minorTickDate = date.DateTime;

            while (minorTickDate <= endDateTime)
            {
                this.minorTickLength = this.minorTickLengthProvider.GetNextStart(this.PixelLength, minorTickDate) - minorTickDate;

                AddMinorTick(date, ticks, this.minorTickLength, minorTickDate - date.DateTime);

                if (minorTickDate == endDateTime)
                {
                    break;
                }
                minorTickDate = this.MinDateTime(endDateTime, this.minorTickLengthProvider.GetNextStart(this.PixelLength, minorTickDate));
            }

            ticks.Sort((first, second) => Comparer<TimeSpan>.Default.Compare(first.Offset, second.Offset));

            if (ticks.Any())
            {
                ticks.Last().Duration = TimeSpan.Zero;
            }

            return ticks;
        }

        /// <summary>
        /// A minor tick is dropped when any tick already has its offset. Majors are added first, so
        /// they win: hourly majors with 15-minute minors leave minors only at :15, :30 and :45.
        /// </summary>
        private void AddMinorTick(DateData date, List<TickData> ticks, TimeSpan minorTickLength, TimeSpan t)
        {
            if (!ticks.Any(tick => tick.Offset == t))
            {
                TickData tickData = new TickData();
                tickData.Offset = t;
                tickData.Type = TickType.Minor;
                tickData.DateData = date;
                tickData.Duration = minorTickLength;

                ticks.Add(tickData);
            }
        }

        /// <summary>
        /// There is no offset check here, so every major tick is added.
        /// </summary>
        private void AddMajorTick(DateData date, List<TickData> ticks, TimeSpan majorTickLength, TimeSpan t)
        {
                TickData tickData = new TickData();
                tickData.Offset = t;
                tickData.DateData = date;
                tickData.Duration = majorTickLength;
                tickData.Type = TickType.Major;

                ticks.Add(tickData);
        }

        #endregion
    }
}
