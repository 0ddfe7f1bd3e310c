using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    using System.Linq.Expressions;

    /// <summary>
    /// Represents a ViewDefinition used in a RadScheduleView control, which is displayed as a 
    /// calendar-like layout showing appointments hour by hour.
    /// </summary>
    /// <remarks>If grouping criteria is applied a GroupHeader is shown above the content 
    /// for every group.</remarks>
    public class DayViewDefinition : MultidayViewDefinition
    {
        /// <summary>
        /// Identifies the <see cref="ShowWeekGroupHeadersProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowWeekGroupHeadersProperty =
            DependencyProperty.Register("ShowWeekGroupHeaders",
                typeof(bool),
                typeof(DayViewDefinition),
                new PropertyMetadata(
                    false,
                    new PropertyChangedCallback(OnShowWeekGroupHeadersPropertyChanged)));

        /// <summary>
        /// Identifies the <see cref="WeekGroupHeaderStringFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty WeekGroupHeaderStringFormatProperty =
            DependencyProperty.Register(
                "WeekGroupHeaderStringFormat",
                typeof(string),
                typeof(DayViewDefinition),
                new PropertyMetadata(
                    "Week {0}, {1:MMM yyyy}",
                    new PropertyChangedCallback(OnWeekGroupHeaderStringFormatPropertyChanged)));

        /// <summary>
        /// Identifies the <see cref="ShowAllDayAreaProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowAllDayAreaProperty =
            DependencyProperty.Register("ShowAllDayArea",
                typeof(bool),
                typeof(DayViewDefinition),
                new PropertyMetadata(
                    false,
                    new PropertyChangedCallback(OnShowAllDayAreaPropertyChanged)));

        /// <summary>
        /// Identifies the <see cref="EnableSmallAppointmentRenderingProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EnableSmallAppointmentRenderingProperty =
            DependencyProperty.Register("EnableSmallAppointmentRendering",
                typeof(bool),
                typeof(DayViewDefinition),
                new PropertyMetadata(
                    false, 
                    new PropertyChangedCallback(OnEnableSmallAppointmentRenderingPropertyChanged)));


        private const string DAY = "Day";
        private const int VISIBLEDAYS = 1;
        private static readonly DateTimeInterval LARGECHANGEINTERVAL = DateTimeInterval.FromDays(1);

        /// <summary>
        /// These metadata overrides give the day view its defaults: stretched group headers, the
        /// "Day" title, one visible day and a one-day large change step. The changes apply to this
        /// type only.
        /// </summary>
        static DayViewDefinition()
        {
            StretchGroupHeadersProperty.OverrideMetadata(typeof(DayViewDefinition), 
                new FrameworkPropertyMetadata(true));

            TitleProperty.OverrideMetadata(typeof(DayViewDefinition), 
                new FrameworkPropertyMetadata(DAY));

            VisibleDaysProperty.OverrideMetadata(typeof(DayViewDefinition), 
                new FrameworkPropertyMetadata(VISIBLEDAYS));

            LargeChangeIntervalProperty.OverrideMetadata(typeof(DayViewDefinition), 
                new FrameworkPropertyMetadata(LARGECHANGEINTERVAL));
        }

        /// <summary>
        /// Gets or sets whether there should be one appointment slot per minor tick of the timeruler or every appointment 
        /// should fit in its exactly required space.
        /// </summary>
        public bool EnableSmallAppointmentRendering
        {
            get
            {
                return (bool)this.GetValue(DayViewDefinition.EnableSmallAppointmentRenderingProperty);
            }
            set
            {
                this.SetValue(DayViewDefinition.EnableSmallAppointmentRenderingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the string used to format the content of the group headers when they are grouped by <see cref="DateTime"/>.
        /// Defaults to <c>Week {0}, {1:MMM yyyy}</c> 
        /// </summary>
        /// <remarks>
        /// The first parameter is used for the number of the week.
        /// The second one is used for the first day of the week.
        /// </remarks>
        public string WeekGroupHeaderStringFormat
        {
            get
            {
                return (string)this.GetValue(DayViewDefinition.WeekGroupHeaderStringFormatProperty);
            }
            set
            {
                this.SetValue(DayViewDefinition.WeekGroupHeaderStringFormatProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets a boolean indicating whether the week headers should be displayed.
        /// </summary>
        public bool ShowWeekGroupHeaders
        {
            get
            {
                return (bool)this.GetValue(DayViewDefinition.ShowWeekGroupHeadersProperty);
            }
            set
            {
                this.SetValue(DayViewDefinition.ShowWeekGroupHeadersProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a boolean indicating whether the all day area should be displayed.
        /// </summary>
        public bool ShowAllDayArea
        {
            get
            {
                return (bool)this.GetValue(DayViewDefinition.ShowAllDayAreaProperty);
            }
            set
            {
                this.SetValue(DayViewDefinition.ShowAllDayAreaProperty, value);
            }
        }

        /// <summary>
        /// Gets a boolean indicating whether the <see cref="ShowAllDayArea"/> property is set.
        /// </summary>
        /// <remarks>
        /// If it is set, the <see cref="SchedulerPresenter"/> should show all day appointments in the all
        /// day area header.
        /// </remarks>
        internal override bool GetShowAllDayArea()
        {
            return this.ShowAllDayArea;
        }

        /// <summary>
        /// Gets a boolean indicating whether appointments minor than the minor timeruler tick should be rounded to the length of the tick.
        /// </summary>
        internal override bool GetShouldRoundAppointmentToMinorTickLength()
        {
            // When enabled, appointments shorter than a minor tick are rounded up to a full tick.
            return this.EnableSmallAppointmentRendering;
        }
                
        /// <summary>
        /// Gets the content of the formatted visible range text.
        /// </summary>
        protected internal override string FormatVisibleRangeText(
            System.IFormatProvider formatInfo, DateTime rangeStart, DateTime rangeEnd, DateTime currentDate)
        {
            // The title shows only the current date, such as "5 March 2024" in an English culture.
            // The range bounds are ignored because the view covers a single day.
            return currentDate.ToString("d MMMM yyyy", formatInfo);
        }

        /// <summary>
        /// Gets the content of the formatted week group header text.
        /// </summary>
        /// <param name="formatInfo">An <see cref="IFormatProvider"/> providing culture specific info.</param>
        /// <param name="dates">All the dates in the given week.</param>
        /// <param name="weekNumber">The week number of the first day of the week.</param>
        protected internal override string FormatWeekGroupHeaderName(System.IFormatProvider formatInfo, IList<DateTime> dates, int weekNumber)
        {
            if (dates.Count > 0)
            {
                // Arguments are {0} week number, {1} first date and {2} last date of the week.
                // With the default format, week 10 starting in March 2024 gives "Week 10, Mar
                // 2024". This call passes no format provider, so the current culture is used
                // instead of formatInfo.
                return string.Format(this.WeekGroupHeaderStringFormat, weekNumber, dates[0], dates[dates.Count - 1]);
            }

            // An empty date list has no first or last date, so it falls back to the base text.
            return base.FormatWeekGroupHeaderName(formatInfo, dates, weekNumber);
        }

        /// <summary>
        /// Gets a <see cref="Boolean"/>, indicating whether the week headers should be displayed as a header above the group headers.
        /// </summary>
        /// <returns>
        /// If true, the scheduler should display groups in a week level.
        /// </returns>
        protected internal override bool GetShowWeekGroupHeaders()
        {
            return this.ShowWeekGroupHeaders;
        }

        protected override Slot CreateRecurringSlot(IDateSpan from, IDateSpan to, DayOfWeek firstDayOfWeek)
        {
            // Spans are shifted back by the day start time so that a day running past midnight is
            // treated as one calendar day when dates and times are split below. The shift is added
            // back when the slot is built.
            TimeSpan startTime = this.GetDayStartTime();

            DateSpan fromTicks = from.Translate(-startTime);
            DateSpan toTicks = to.Translate(-startTime);

            // The dates give the span of days and the times give the daily window; each is taken
            // as the union of both spans.
            DateTime minDate = DateTimeExtensions.Min(fromTicks.Start.Date, toTicks.Start.Date);
            DateTime maxDate = DateTimeExtensions.Max(fromTicks.End.Date, toTicks.End.Date); 
            TimeSpan minTime = TimeSpanExtensions.Min(fromTicks.Start.TimeOfDay, toTicks.Start.TimeOfDay);
            TimeSpan maxTime = TimeSpanExtensions.Max(fromTicks.End.TimeOfDay, toTicks.End.TimeOfDay);

            // The first occurrence sits on the earliest day and covers the widest time window. For
            // example, 09:00 to 10:00 on day 1 and 11:00 to 12:00 on day 3 give 09:00 to 12:00 on
            // day 1.
            Slot slot = new Slot(minDate.Add(minTime) + startTime, minDate.Add(maxTime) + startTime);

            // The count includes both end days, so day 1 to day 3 gives 3 days. A single day needs
            // no recurrence pattern.
            int numberOfDays = (maxDate - minDate).Days + 1; 
            if (numberOfDays > 1)
            {
                slot.RecurrencePattern = new RecurrencePattern {
                    Frequency = RecurrenceFrequency.Daily, 
                    MaxOccurrences = numberOfDays
                };
            }

            return slot;
        }

        protected override Freezable CreateInstanceCore()
        {
            // Freezable cloning must produce a DayViewDefinition so the day-specific metadata
            // defaults apply to the copy.
            return new DayViewDefinition();
        }

        private static void OnShowWeekGroupHeadersPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DayViewDefinition view = d as DayViewDefinition;

            if (view != null)
            {
                view.OnPropertyChanged(() => view.ShowWeekGroupHeaders);
            }
        }

        private static void OnWeekGroupHeaderStringFormatPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DayViewDefinition view = d as DayViewDefinition;

            if (view != null)
            {
                view.OnPropertyChanged(() => view.WeekGroupHeaderStringFormat);
            }
        }

        private static void OnShowAllDayAreaPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DayViewDefinition view = d as DayViewDefinition;

            if (view != null)
            {
                view.OnPropertyChanged(() => view.ShowAllDayArea);
            }
        }
        
        private static void OnEnableSmallAppointmentRenderingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DayViewDefinition view = d as DayViewDefinition;

            if (view != null)
            {
                view.OnPropertyChanged(() => view.EnableSmallAppointmentRendering);
            }
        }
    }
}
