using System;
using System.Globalization;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The week view: the seven days of the week of the current date, from the first day of the week, with a week as
    /// its large step.
    /// </summary>
    public class WeekViewDefinition : DayViewDefinition
    {
        static WeekViewDefinition()
        {
            TitleProperty.OverrideMetadata(typeof(WeekViewDefinition), new FrameworkPropertyMetadata("Week"));
            VisibleDaysProperty.OverrideMetadata(typeof(WeekViewDefinition), new FrameworkPropertyMetadata(7));
            LargeChangeIntervalProperty.OverrideMetadata(typeof(WeekViewDefinition), new FrameworkPropertyMetadata(new DateTimeInterval(0, 0, 0, 1)));
        }

        protected override DateTime GetVisibleRangeStart(DateTime currentDate, CultureInfo culture, DayOfWeek? firstDayOfWeek)
        {
            DayOfWeek firstDay = firstDayOfWeek ?? (culture ?? CultureInfo.CurrentCulture).DateTimeFormat.FirstDayOfWeek;
            return ScheduleView.CalendarHelper.GetFirstDayOfWeek(currentDate.Date, firstDay);
        }

        protected override Freezable CreateInstanceCore()
        {
            return new WeekViewDefinition();
        }
    }
}
