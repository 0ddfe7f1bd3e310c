using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The month view: six whole weeks that hold the month of the current date, a day to each cell, with a month as
    /// its large step.
    /// </summary>
    public class MonthViewDefinition : ViewDefinitionBase
    {
        public static readonly DependencyProperty AllowCustomAppointmentSizeProperty =
            DependencyProperty.Register("AllowCustomAppointmentSize", typeof(bool), typeof(MonthViewDefinition), new PropertyMetadata(false));

        private const int WeeksShown = 6;

        private readonly DateGroupDescription dateGroupDescription = new MonthViewGroupDescription();

        static MonthViewDefinition()
        {
            TitleProperty.OverrideMetadata(typeof(MonthViewDefinition), new FrameworkPropertyMetadata("Month"));
            VisibleDaysProperty.OverrideMetadata(typeof(MonthViewDefinition), new FrameworkPropertyMetadata(WeeksShown * 7));
            LargeChangeIntervalProperty.OverrideMetadata(typeof(MonthViewDefinition), new FrameworkPropertyMetadata(new DateTimeInterval(0, 0, 1, 0)));
        }

        /// <summary>
        /// Whether appointments keep the height their template gives them instead of the height of a cell's row.
        /// </summary>
        public bool AllowCustomAppointmentSize
        {
            get { return (bool)this.GetValue(AllowCustomAppointmentSizeProperty); }
            set { this.SetValue(AllowCustomAppointmentSizeProperty, value); }
        }

        /// <summary>
        /// The month view groups by weeks: each week of the range is one row of day cells.
        /// </summary>
        protected override DateGroupDescription DateGroupDescription
        {
            get { return this.dateGroupDescription; }
        }

        /// <summary>
        /// Days run across a week's row and a day's appointments stack down its cell, as the group header's month
        /// layout places them.
        /// </summary>
        public override Orientation GetOrientation()
        {
            return Orientation.Horizontal;
        }

        protected internal override ITickProvider GetMinorTickLength()
        {
            return new FixedTickProvider(new DateTimeInterval(0, 1));
        }

        protected internal override ITickProvider GetMajorTickLength()
        {
            return new FixedTickProvider(new DateTimeInterval(0, 1));
        }

        /// <summary>
        /// The first day of the week that holds the first of the current month.
        /// </summary>
        protected override DateTime GetVisibleRangeStart(DateTime currentDate, CultureInfo culture, DayOfWeek? firstDayOfWeek)
        {
            DayOfWeek firstDay = firstDayOfWeek ?? (culture ?? CultureInfo.CurrentCulture).DateTimeFormat.FirstDayOfWeek;
            return CalendarHelper.GetFirstDayOfWeek(new DateTime(currentDate.Year, currentDate.Month, 1), firstDay);
        }

        protected override Freezable CreateInstanceCore()
        {
            return new MonthViewDefinition();
        }
    }
}
