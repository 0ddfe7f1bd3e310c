/*
 * Supplies the schedule view's culture settings and the time-ruler steps that compute the visible
 * date range, build the tick index tree and generate the ruler's dates. CultureSettings keeps a
 * reference to the view and reads the first day of week and the culture on every get, so later
 * changes on the view are seen without rebuilding it. InitializeRecycleHelpers stores the range
 * for the available length. When containers have not been generated yet, it also prepares ticks
 * and dates and resets the view's time ruler lines panel. The index tree stores tick gaps with
 * hidden time taken out, and GenerateItems records the minor tick length in pixels.
 */
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls.ScheduleView;

    /// <summary>
    /// The <see cref="RadScheduleView"/> represents a calendar that organizes all occurrences and 
    /// provides fully customizable Day/Week/Month.
    /// It supports grouping by resources.
    /// </summary>
    public partial class ScheduleViewBase : Control,
        ISupportInitialize,
        IReadOnlySettings,
        IGroupingConfigurationSettings,
        IDataSourceProvider,
        IDragDropSettings,
        IWeakEventListener,
            IObjectEditor<IAppointment>,
            IObjectEditor<Occurrence>,
            IObjectGenerator<IAppointment>,
            IDialogProvider,
            ISelectionAndCurrency,
            IScrollingSettings,
            IOccurrenceIterationProvider,
            IScrollingInfo,
            IServiceProviderHost,
            IScrollingServiceCore
    {
        private class CultureSettings : ICultureSettings
        {
            private ScheduleViewBase scheduleView;

            public CultureSettings(ScheduleViewBase scheduleView)
            {
                this.scheduleView = scheduleView;
            }

            public DayOfWeek FirstDayOfWeek
            {
                get
                {
                    return this.scheduleView.GetFirstDayOfWeek();
                }
            }

            public System.Globalization.CultureInfo Culture
            {
                get
                {
                    // Consumers never receive a null culture: when the view has none set, the
                    // invariant culture is used.
                    return this.scheduleView.Culture ?? System.Globalization.CultureInfo.InvariantCulture;
                }
            }
        }

        #region Auxiliary Class

        internal partial class TimeRulerHelper
        {
            /// <summary>
            /// This is initialized when we measure internal stack panels.
            /// </summary>
            internal bool InitializeRecycleHelpers(UIElementCollection internalChildren, double availableLength)
            {
                // The same range calculation is used by TimeRulerLinesPanel.MeasureOverride, so
                // both work with the same start and end.
                IDateSpan range = this.CalculateDateRange(availableLength);
                this.Startdate = range.Start;
                this.EndDate = range.End;

                // Returns true only on the pass where ticks and dates had to be prepared from
                // scratch. Otherwise the existing containers stay valid and false is returned.
                bool recyclingReset = false;
                if (!this.ContainersGenerated)
                {
                    recyclingReset = true;
                    this.PrepareTicksAndDates();
                    // This clears the panel's item recycler. It does nothing if the panel has not
                    // measured yet, because its recycler is created on first measure.
                    this.ScheduleView.timeRulerLinesPanel.Reset();
                }

                return recyclingReset;
            }

            internal TimeSpan AdjustOffset(TimeSpan timeSpan, TimeSpan timeOfDay)
            {
                // If we round the appointment duration to day, we must align it by the part after the period end.
                TimeSpan offset = this.ScheduleView.PositioningHelper.RoundAppointmentDurationToDay ? this.ScheduleView.DayStartTimeCache - timeOfDay : TimeSpan.Zero;
                // With day rounding on, the offset is shifted by the day start minus the tick's
                // time of day. For example, a day start of 08:00 and a tick at 10:00 add -2h,
                // while a tick at 08:00 adds nothing.
                return timeSpan + offset;
            }

            /// <summary>
            /// Entry 0 holds the absolute ticks of the first tick, and each later entry holds the
            /// gap to the previous tick minus hidden time. Example: with 15h hidden per day, a
            /// non-TickData item at 08:00 on day 2 following one at 17:00 on day 1 gets 15h - 1×15h
            /// = 0.
            /// </summary>
            private static IValuesContainer GetIndexTreeByTicks(IList<ITimeRange> ticks, long hiddenTicks)
            {
                int count = ticks.Count;
                IndexTree tickIndexes = new IndexTree(count);
                if (count > 0)
                {
                    tickIndexes[0] = ticks[0].DateTime.Ticks;

                    TimeSpan previousTimeOfDay = ticks[0].DateTime.TimeOfDay;
                    long extraTicks = 0L;
                    for (int i = 1; i < count; i++)
                    {
                        if (hiddenTicks > 0L)
                        {
                            if (ticks[i] is TickData)
                            {
                                // A TickData entry loses one hidden span only when its time of day
                                // equals the first tick's time of day, which is where a trimmed
                                // day wraps. Other entries lose one span per calendar day crossed.
                                extraTicks = ticks[i].DateTime.TimeOfDay == previousTimeOfDay ? hiddenTicks : 0L;
                            }
                            else
                            {
                                extraTicks = (ticks[i].DateTime.Date - ticks[i - 1].DateTime.Date).Days * hiddenTicks;
                            }
                        }

                        tickIndexes[i] = ticks[i].DateTime.Ticks - ticks[i - 1].DateTime.Ticks - extraTicks;
                    }
                }
                return tickIndexes;
            }

            private IList<DateData> GenerateItems()
            {
                if (this.minorTickLengthProvider == null || this.majorTickLengthProvider == null || this.groupTickLengthProvider == null)
                {
                    // Without all three tick length providers, no dates can be generated, so an
                    // empty list is returned.
                    return new List<DateData>();
                }

                ScheduleViewBase scheduleView = this.ScheduleView;
                DateTime timeRulerEnd = this.TimeRulerStart.Add(this.ScheduleView.GetDuration());
                TimeRulerViewModel viewModel = new TimeRulerViewModel(
                    new DateSpan(this.TimeRulerStart, timeRulerEnd),
                    this.MinorTickLengthProvider,
                    this.MajorTickLengthProvider,
                    this.GroupTickLengthProvider,
                    scheduleView.EffectivePixelLength);

                viewModel.IsInTrimmingTimelineDaysMode = this.ScheduleView.IsInTrimmingTimelineDaysMode;
                viewModel.GenerateDates();
                // The result is the minor tick length in pixels, and 1.0 forces floating-point
                // division. Example: 30 minutes is 18,000,000,000 ticks, and at 600,000,000 ticks
                // per pixel that gives 30.0.
                this.MinorTickLength = 1.0 * viewModel.MinorTickLength.Ticks / this.ScheduleView.EffectiveTicksPerPixel;
                return viewModel.Dates;
            }
        }

        #endregion Auxiliary Class
    }
}
