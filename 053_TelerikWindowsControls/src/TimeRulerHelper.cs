/*
 * Maps between time ruler dates and pixel offsets, and builds the tick and date lists with their
 * index trees. The owner sets the tick providers, and any change regenerates items.
 * PrepareTicksAndDates fills both lists, builds index trees that account for trimmed hours, and
 * publishes them to the positioning data unless it is inside a group header. Offsets are measured
 * from TimeRulerStart, which falls back to the visible range start. In timeline trimming mode the
 * hidden hours of each day are subtracted.
 */
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.Windows.Controls.ScheduleView;

    public partial class ScheduleViewBase
    {
        internal partial class TimeRulerHelper
        {
            private ITickProvider minorTickLengthProvider;
            private ITickProvider majorTickLengthProvider;
            private ITickProvider groupTickLengthProvider;
            private DateTime? timeRulerStart;
            private List<ITimeRange> ticks = new List<ITimeRange>();
            private List<ITimeRange> dates = new List<ITimeRange>();

            public TimeRulerHelper(ScheduleViewBase scheduleView)
            {
                this.ScheduleView = scheduleView;
            }

            public ITickProvider MinorTickLengthProvider
            {
                get
                {
                    return this.minorTickLengthProvider;
                }

                set
                {
                    if (this.minorTickLengthProvider != value)
                    {
                        this.minorTickLengthProvider = value;
                        this.GenerateItems();
                    }
                }
            }

            public ITickProvider MajorTickLengthProvider
            {
                get
                {
                    return this.majorTickLengthProvider;
                }

                set
                {
                    if (this.majorTickLengthProvider != value)
                    {
                        this.majorTickLengthProvider = value;
                        this.GenerateItems();
                    }
                }
            }

            public ITickProvider GroupTickLengthProvider
            {
                get
                {
                    return this.groupTickLengthProvider;
                }

                set
                {
                    if (this.groupTickLengthProvider != value)
                    {
                        this.groupTickLengthProvider = value;
                        this.GenerateItems();
                    }
                }
            }

            public IValuesContainer TickIndexTree { get; set; }

            public IValuesContainer DateIndexTree { get; set; }

            public DateTime Startdate { get; set; }

            public DateTime EndDate { get; set; }
            public List<ITimeRange> Ticks
            {
                get
                {
                    return this.ticks;
                }
            }

            public List<ITimeRange> Dates
            {
                get
                {
                    return this.dates;
                }
            }
            /// <summary>
            /// Without an explicit value, the start follows the visible range. Setting it marks the
            /// containers for regeneration.
            /// </summary>
            public DateTime TimeRulerStart
            {
                get
                {
                    if (this.timeRulerStart.HasValue)
                    {
                        return this.timeRulerStart.Value;
                    }
                    return this.ScheduleView.VisibleRange.Start;
                }

                set
                {
                    this.timeRulerStart = value;
                    this.RecreateContainers();
                }
            }

            public ScheduleViewBase ScheduleView { get; set; }

            public double MinorTickLength { get; set; }

            public bool IsHorizontal
            {
                get
                {
                    return this.ScheduleView.GetOrientation() == System.Windows.Controls.Orientation.Horizontal;
                }
            }

            /// <summary>
            /// The scroll offset along the time axis: horizontal offset in horizontal orientation,
            /// vertical otherwise.
            /// </summary>
            public double Offset
            {
                get
                {
                    if (this.IsHorizontal)
                    {
                        return this.ScheduleView.HorizontalOffset;
                    }

                    return this.ScheduleView.VerticalOffset;
                }
            }

            public bool IsInsideGroupHeader { get; set; }

            private bool ContainersGenerated { get; set; }

            private bool IsGroupedByDate
            {
                get
                {
                    return this.ScheduleView.IsGroupedByDate;
                }
            }

            /// <summary>
            /// Dates are hidden when grouped by date outside month view, since the date groups
            /// already show them.
            /// </summary>
            private bool HideDates
            {
                get
                {
                    return !this.ScheduleView.IsInMonthView && this.IsGroupedByDate;
                }
            }

            public void RecreateContainers()
            {
                this.ContainersGenerated = false;
            }

            /// <summary>
            /// The offset is cut to whole pixels before it is converted. For example, 100.7 px at
            /// one minute per pixel starts the range 100 minutes after TimeRulerStart. An infinite
            /// length runs to the visible range end.
            /// </summary>
            public IDateSpan CalculateDateRange(double availableLength)
            {
                long effectiveTicksPerPixel = this.ScheduleView.EffectiveTicksPerPixel;
                DateTime startDate = this.TimeRulerStart.AddTicks((long)this.Offset * effectiveTicksPerPixel);

                if (double.IsInfinity(availableLength))
                {
                    return new DateSpan(startDate, this.ScheduleView.VisibleRange.End);
                }

                long endDate = (long)(availableLength * effectiveTicksPerPixel);
                return new DateSpan(startDate, startDate.AddTicks(endDate));
            }

            internal TimeSpan GetStartOffset(ITimeRange tickData)
            {
                return this.GetStartOffset(tickData.DateTime);
            }

            internal TimeSpan GetStartOffset(DateTime dateTime)
            {
                return dateTime - this.TimeRulerStart - this.GetAdditionalOffset(this.TimeRulerStart, dateTime);
            }

            /// <summary>
            /// Only trimming mode adds anything: each full day crossed removes its hidden hours.
            /// With days from 8:00 to 18:00, 14 hours per day are hidden, so a gap of 2.5 days
            /// floors to 2 days and gives 28 hours.
            /// </summary>
            internal TimeSpan GetAdditionalOffset(DateTime startDate, DateTime endDate)
            {
                TimeSpan additionalOffset = TimeSpan.Zero;
                if (this.ScheduleView.IsInTrimmingTimelineDaysMode)
                {
                    var allowedPeriod = this.ScheduleView.DayEndTimeCache - this.ScheduleView.DayStartTimeCache;
                    var disabledPeriodPerDay = TimeSpan.FromHours(24) - allowedPeriod;

                    long daysCount = (long)Math.Floor((endDate - startDate).TotalDays);
                    additionalOffset = TimeSpan.FromTicks(daysCount * disabledPeriodPerDay.Ticks);
                }
                
                return additionalOffset;
            }

            /// <summary>
            /// The offset counts only visible time. Whole visible days are added first; if the
            /// remainder passes the day end, it spills into the next day. With days from 8:00 to
            /// 18:00, a start at 16:00 and an offset of 5 h give 1 day and a remainder of -5 h,
            /// which lands at 11:00 the next day.
            /// </summary>
            internal DateTime GetTimelineDateFromOffset(DateTime startDate, long offset)
            {
                TimeSpan allowedPeriod = this.ScheduleView.DayEndTimeCache - this.ScheduleView.DayStartTimeCache;

                long daysCount = offset / allowedPeriod.Ticks;
                DateTime tempDate = startDate.AddDays(daysCount);

                long additionalOffset = offset - allowedPeriod.Ticks * daysCount;
                TimeSpan timeOfDay = tempDate.TimeOfDay;
                if (timeOfDay.Ticks + additionalOffset > this.ScheduleView.DayEndTimeCache.Ticks)
                {
                    daysCount++;
                    additionalOffset -= allowedPeriod.Ticks;
                }

                tempDate = startDate.Add(TimeSpan.FromTicks(additionalOffset)).AddDays(daysCount);
                return tempDate;
            }

            /// <summary>
            /// Integer division truncates to whole pixels before the scroll offset is subtracted.
            /// </summary>
            internal double ConvertOffsetToPixels(TimeSpan offset)
            {
                return (offset.Ticks / this.ScheduleView.EffectiveTicksPerPixel) - this.Offset;
            }

            internal double GetDurationInPixels(TickData tickData)
            {
                return this.GetDurationInPixels(tickData.Duration.Ticks);
            }

            internal double GetDurationInPixels(long ticks)
            {
                // Long division, so any partial pixel is dropped.
                return ticks / this.ScheduleView.EffectiveTicksPerPixel;
            }

            /// <summary>
            /// Dates are kept only when not hidden, and ticks are flattened from every generated
            /// item. In trimming mode, the hidden period per day is 24 hours minus the visible
            /// span, and the index trees use it to skip that time.
            /// </summary>
            internal void PrepareTicksAndDates()
            {
                this.ticks.Clear();
                this.dates.Clear();
                var unorderedItems = this.GenerateItems();

                if (!this.HideDates)
                {
                    this.dates.AddRange(unorderedItems);
                }

                this.ticks.AddRange(unorderedItems.SelectMany(item => item.Ticks));

                this.ContainersGenerated = true;

                long disabledPeriod = 0;
                if (this.ScheduleView.IsInTrimmingTimelineDaysMode)
                {
                    var availablePeriodPerDay = TimeSpan.FromHours(24);
                    disabledPeriod = availablePeriodPerDay.Ticks - (this.ScheduleView.DayEndTimeCache - this.ScheduleView.DayStartTimeCache).Ticks;
                }

                this.TickIndexTree = GetIndexTreeByTicks(this.ticks, disabledPeriod);
                this.DateIndexTree = GetIndexTreeByTicks(this.dates, disabledPeriod);

                if (!this.IsInsideGroupHeader)
                {
                    this.ScheduleView.PositioningData.TimeRulerIndexTree = this.TickIndexTree;
                    this.ScheduleView.PositioningData.Ticks = this.ticks;
                }
            }
        }
    }
}
