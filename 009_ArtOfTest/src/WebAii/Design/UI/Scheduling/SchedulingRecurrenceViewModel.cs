using System;
using System.Globalization;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// The recurrence page of the scheduling wizard: the scheduler's recurrence dialog model over a run that starts at
    /// ExecutionTime, with the week starting on the day the wizard passes. It also turns a job's Schedule into a
    /// recurrence pattern and back, field by field as the scheduling service reads it (written from the wizard's code
    /// and page).
    /// </summary>
    public class SchedulingRecurrenceViewModel : RecurrenceDialogViewModel
    {
        private SchedulingRecurrenceViewModel(IAppointment appointment, CultureInfo culture)
            : base(appointment, AppointmentViewMode.Edit, new WizardPageHost(), culture, null)
        {
        }

        /// <summary>
        /// The run's start, in local time; the appointment of the dialog starts and ends there.
        /// </summary>
        public DateTime? ExecutionTime
        {
            get
            {
                return this.Start;
            }
            set
            {
                if (value.HasValue && value.Value != this.Start)
                {
                    this.Start = value.Value;
                    this.OnPropertyChanged("ExecutionTime");
                }
            }
        }

        public static SchedulingRecurrenceViewModel CreateView(DayOfWeek firstDayOfWeek)
        {
            DateTime now = DateTime.Now;
            return new SchedulingRecurrenceViewModel(new Appointment { Start = now, End = now }, CreateCulture(firstDayOfWeek));
        }

        public static SchedulingRecurrenceViewModel CreateViewByRunSchedule(DayOfWeek firstDayOfWeek, Schedule schedule)
        {
            DateTime start = schedule.TimeToRun.ToLocalTime();
            Appointment appointment = new Appointment { Start = start, End = start };
            appointment.RecurrenceRule = new RecurrenceRule(CreatePatternByRunSchedule(schedule));
            return new SchedulingRecurrenceViewModel(appointment, CreateCulture(firstDayOfWeek));
        }

        public static RecurrencePattern CreatePatternByRunSchedule(Schedule schedule)
        {
            return new RecurrencePattern
            {
                Frequency = (RecurrenceFrequency)schedule.Frequency,
                Interval = schedule.Interval,
                DaysOfWeekMask = (RecurrenceDays)schedule.DaysOfWeekMask,
                FirstDayOfWeek = schedule.FirstDayOfWeek,
                DaysOfMonth = schedule.DayOfMonth == null ? null : new[] { schedule.DayOfMonth.Value },
                DayOrdinal = schedule.DayOrdinal,
                MonthOfYear = schedule.MonthOfYear,
                MaxOccurrences = schedule.MaxOccurrences,
                RecursUntil = schedule.RecursUntil
            };
        }

        /// <summary>
        /// Marks the schedule recurring by the pattern; a schedule keeps one day of the month, the pattern's first.
        /// </summary>
        public static Schedule UpdateScheduleRecurringInfo(RecurrencePattern pattern, Schedule schedule)
        {
            schedule.IsRecurring = true;
            schedule.Frequency = (int)pattern.Frequency;
            schedule.Interval = pattern.Interval;
            schedule.DaysOfWeekMask = (int)pattern.DaysOfWeekMask;
            schedule.FirstDayOfWeek = pattern.FirstDayOfWeek ?? CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            schedule.DayOfMonth = pattern.DaysOfMonth != null && pattern.DaysOfMonth.Length > 0 ? pattern.DaysOfMonth[0] : (int?)null;
            schedule.DayOrdinal = pattern.DayOrdinal;
            schedule.MonthOfYear = pattern.MonthOfYear;
            schedule.MaxOccurrences = pattern.MaxOccurrences;
            schedule.RecursUntil = pattern.RecursUntil;
            return schedule;
        }

        /// <summary>
        /// The rule of the page's choices, or null when they make no valid pattern.
        /// </summary>
        public RecurrenceRule CreateRecurrenceRule()
        {
            return this.SaveRecurrence() ? this.Appointment.RecurrenceRule as RecurrenceRule : null;
        }

        /// <summary>
        /// The dialog host of the model: the wizard's page, which the wizard shows and closes itself, so the host has no
        /// window of its own to show, close or report closed.
        /// </summary>
        private class WizardPageHost : IScheduleViewDialogHost
        {
            public event EventHandler<WindowClosedEventArgs> Closed
            {
                add { }
                remove { }
            }

            public object DataContext { get; set; }

            public System.Windows.Style Style { get; set; }

            public object Content { get; set; }

            public void Show(bool isModal)
            {
            }

            public void Close()
            {
            }
        }

        private static CultureInfo CreateCulture(DayOfWeek firstDayOfWeek)
        {
            CultureInfo culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
            culture.DateTimeFormat.FirstDayOfWeek = firstDayOfWeek;
            return culture;
        }
    }
}
