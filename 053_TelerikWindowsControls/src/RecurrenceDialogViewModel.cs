/*
 * Backs the dialog that edits an appointment's recurrence. The constructor loads the appointment's
 * rule pattern, or a default weekly pattern on the start weekday, into bindable properties through
 * InitializeViewModel. On confirm, CreateRecurrencePattern rebuilds and validates a
 * RecurrencePattern from the chosen recurrence type and range type, and SaveRecurrence writes the
 * rule, start and end back to the appointment. Start, End, Duration and RecursUntil are coupled
 * through their setters, so the order of assignments matters. A class command binding sends the
 * delete-recurrence-rule command from any SchedulerDialog to the matching view model.
 */
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Input;
    using Telerik.Windows.Controls.ScheduleView;

    /// <summary>
    /// Represents the recurrence dialog's view model
    /// </summary>
    public class RecurrenceDialogViewModel : SchedulerDialogViewModel, IDataErrorInfo
    {
        /// <summary>
        /// The default maximum occurrences.
        /// </summary>
        public static readonly int DefaultMaxOccurrences = 10;

        /// <summary>
        /// Culture used for day and month names, the first day of the week, new patterns and the
        /// default day of month.
        /// </summary>
        private CultureInfo culture;
        /// <summary>
        /// Day numbers used by the Monthly and Yearly types; InitializeViewModel never leaves this
        /// null.
        /// </summary>
        private int[] daysOfMonth;
        private DateTime end;
        private int interval;
        private int maxOccurrences;
        private int monthOfYear;
        /// <summary>
        /// Day mask used by the Nth types; it also picks which WeekDays items start selected.
        /// </summary>
        private RecurrenceDays nthRecurrenceDay;
        private List<NameValueItem<RecurrenceDays>> nthRecurrenceDays;
        private RecurrenceRangeType recurrenceRangeType;
        private RecurrenceType recurrenceType;
        private DateTime recursUntil;
        private DateTime start;
        private WeekOfMonth weekOfMonth;

        static RecurrenceDialogViewModel()
        {
            // The binding is registered on the SchedulerDialog type, so every dialog of that type
            // handles the command. Both handlers pass the sender and a delegate to
            // DoWithViewModel.
            CommandManager.RegisterClassCommandBinding(typeof(SchedulerDialog), new CommandBinding(RadScheduleViewCommands.DeleteRecurrenceRule, OnDeleteRecurrenceRuleCommand, OnQueryDeleteRecurrenceRuleCommand));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RecurrenceDialogViewModel"/> class.
        /// </summary>
        ///<param name="culture">The culture.</param>
        ///<param name="appointment">The appointment.</param>
        ///<param name="viewMode">The view mode.</param>
        ///<param name="dialogHost">The dialog host.</param>
        ///<param name="confirmDialogClose">The method that is used to confirm the dialog close.</param>
        public RecurrenceDialogViewModel(IAppointment appointment, AppointmentViewMode viewMode, IScheduleViewDialogHost dialogHost, CultureInfo culture, Func<SchedulerDialogViewModel, bool?, bool> confirmDialogClose)
            : base(dialogHost, confirmDialogClose)
        {
            // Appointment and culture must be set before InitializeViewModel runs, because it
            // reads both.
            this.Appointment = appointment;
            this.culture = culture;
            this.InitializeViewModel();
            // IsReadOnly is worked out from the view mode only; CanConfirm and CanDeleteRecurrence
            // both check it.
            this.ViewMode = viewMode;

            this.IsReadOnly = viewMode == AppointmentViewMode.ReadOnly;
        }

        /// <summary>
        /// Gets the view mode of the recurrence dialog.
        /// </summary>
        public AppointmentViewMode ViewMode { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the dialog is in a read-only mode.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        /// <summary>
        /// Gets or sets the day of month.
        /// </summary>
        /// <value>The day of month.</value>
        public int[] DaysOfMonth
        {
            get
            {
                return this.daysOfMonth;
            }
            set
            {
                // Arrays are compared by reference, so assigning a new array with the same
                // contents still raises the notification, while changing the current array in
                // place raises nothing.
                if (this.daysOfMonth != value)
                {
                    this.daysOfMonth = value;
                    this.OnPropertyChanged("DaysOfMonth");
                }
            }
        }

        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        /// <value>The duration.</value>
        public TimeSpan Duration
        {
            get
            {
                // Rounded to whole minutes with Math.Round's default to-even rule: a gap of 90.6
                // minutes gives 91, and 90.5 gives 90.
                return TimeSpan.FromMinutes(Math.Round((this.end - this.start).TotalMinutes));
            }
            set
            {
                // Keeps Start and moves End; the End setter then raises the Duration notification.
                this.End = this.Start + value;
            }
        }

        /// <summary>
        /// Gets or sets the end.
        /// </summary>
        /// <value>The end.</value>
        public DateTime End
        {
            get
            {
                return this.end;
            }
            set
            {
                if (this.end != value)
                {
                    this.end = value;
                    this.OnPropertyChanged("End");
                    // RecursUntil keeps its date and takes End's time of day: an until value of
                    // day D at 00:00 becomes D 10:30 when End moves to 10:30.
                    this.RecursUntil = this.RecursUntil.Date.Add(this.end.TimeOfDay);
                }

                // Raised even when End did not change, so a Duration assignment that lands on the
                // same End still notifies.
                this.OnPropertyChanged("Duration");
            }
        }

        /// <summary>
        /// Gets or sets the interval.
        /// </summary>
        /// <value>The interval.</value>
        public int Interval
        {
            get
            {
                return this.interval;
            }
            set
            {
                if (this.interval != value)
                {
                    this.interval = value;
                    this.OnPropertyChanged("Interval");
                }
            }
        }

        /// <summary>
        /// Gets or sets the max occurrences.
        /// </summary>
        /// <value>The max occurrences.</value>
        public int MaxOccurrences
        {
            get
            {
                return this.maxOccurrences;
            }
            set
            {
                if (this.maxOccurrences != value)
                {
                    this.maxOccurrences = value;
                    this.OnPropertyChanged("MaxOccurrences");
                }
            }
        }

        /// <summary>
        /// Gets or sets the month of year.
        /// </summary>
        /// <value>The month of year.</value>
        public int MonthOfYear
        {
            get
            {
                return this.monthOfYear;
            }
            set
            {
                if (this.monthOfYear != value)
                {
                    this.monthOfYear = value;
                    this.OnPropertyChanged("MonthOfYear");
                }
            }
        }

        /// <summary>
        /// Gets the names of months.
        /// </summary>
        /// <value>The names of months.</value>
        public IDictionary<int, string> NamesOfMonths { get; private set; }

        /// <summary>
        /// Gets or sets the nth recurrence day.
        /// </summary>
        /// <value>The nth recurrence day.</value>
        public RecurrenceDays NthRecurrenceDay
        {
            get
            {
                return this.nthRecurrenceDay;
            }
            set
            {
                if (this.nthRecurrenceDay != value)
                {
                    this.nthRecurrenceDay = value;
                    this.OnPropertyChanged("NthRecurrenceDay");
                }
            }
        }

        /// <summary>
        /// Gets the nth recurrence days.
        /// </summary>
        /// <value>The nth recurrence days.</value>
        public IList<NameValueItem<RecurrenceDays>> NthRecurrenceDays
        {
            get
            {
                return this.nthRecurrenceDays;
            }
        }

        /// <summary>
        /// Gets or sets the type of the range.
        /// </summary>
        /// <value>The type of the range.</value>
        public RecurrenceRangeType RecurrenceRangeType
        {
            get
            {
                return this.recurrenceRangeType;
            }
            set
            {
                if (this.recurrenceRangeType != value)
                {
                    this.recurrenceRangeType = value;
                    // Any switch away from MaxOccurrences resets the count to
                    // DefaultMaxOccurrences, so a count from an earlier choice is not kept. This
                    // is why InitializeViewModel sets the range type after MaxOccurrences.
                    if (this.recurrenceRangeType != RecurrenceRangeType.MaxOccurrences)
                    {
                        this.MaxOccurrences = DefaultMaxOccurrences;
                    }

                    this.OnPropertyChanged("RecurrenceRangeType");
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the recurrence.
        /// </summary>
        /// <value>The type of the recurrence.</value>
        public RecurrenceType RecurrenceType
        {
            get
            {
                return this.recurrenceType;
            }
            set
            {
                if (this.recurrenceType != value)
                {
                    this.recurrenceType = value;
                    this.OnPropertyChanged("RecurrenceType");
                }
            }
        }

        /// <summary>
        /// Gets or sets the recurs until.
        /// </summary>
        /// <value>The recurs until.</value>
        public DateTime RecursUntil
        {
            get
            {
                return this.recursUntil;
            }
            set
            {
                if (this.recursUntil != value)
                {
                    this.recursUntil = value;
                    this.OnPropertyChanged("RecursUntil");
                }
            }
        }

        /// <summary>
        /// Gets or sets the start.
        /// </summary>
        /// <value>The start.</value>
        public DateTime Start
        {
            get
            {
                return this.start;
            }
            set
            {
                if (this.start != value)
                {
                    // The offset is old minus new, so subtracting it from start gives exactly the
                    // new value, and subtracting it from End moves End by the same amount. This
                    // keeps the length: 09:00–10:00 moved to 11:00 gives duration −2h, start 11:00
                    // and End 12:00.
                    var oldDate = this.start;

                    var duration = oldDate - value;
                    this.start -= duration;
                    this.OnPropertyChanged("Start");

                    this.End -= duration;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the remove recurrence button is enabled.
        /// </summary>
        public bool IsRemoveRecurrenceButtonEnabled
        {
            get { return this.Appointment == null || (this.Appointment != null && !this.Appointment.IsRecurring()); }
        }

        /// <summary>
        /// Gets the week days.
        /// </summary>
        /// <value>The week days.</value>
        public IList<NameValueItem<RecurrenceDays>> WeekDays { get; private set; }

        /// <summary>
        /// Gets or sets the week of month.
        /// </summary>
        /// <value>The week of month.</value>
        public WeekOfMonth WeekOfMonth
        {
            get
            {
                return this.weekOfMonth;
            }
            set
            {
                if (this.weekOfMonth != value)
                {
                    this.weekOfMonth = value;
                    this.OnPropertyChanged("WeekOfMonth");
                }
            }
        }

        /// <summary>
        /// Gets the week of months.
        /// </summary>
        /// <value>The week of months.</value>
        public IList<NameValueItem<WeekOfMonth>> WeekOfMonths { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the dialog can remove the recurrence.
        /// </summary>
        public bool CanDeleteRecurrence
        {
            // Also the CanExecute result for the delete-recurrence-rule command, and the guard in
            // DeleteRecurrence.
            get { return this.Appointment != null && this.Appointment.IsRecurring() && !this.IsReadOnly; }
        }

        /// <summary>
        /// Gets the Appointment of this dialog view model.
        /// </summary>
        public IAppointment Appointment { get; private set; }

        /// <summary>
        /// Gets the error message of this view model.
        /// </summary>
        public string Error
        {
            get
            {
                // Only the days of month are checked, so this matches the indexer's DaysOfMonth
                // entry.
                return this.ValidateDaysOfMonth();
            }
        }

        /// <summary>
        /// Gets the error message for the property with the given name.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                // Any other property name returns null, which IDataErrorInfo treats as no error.
                switch (columnName)
                {
                    case "DaysOfMonth":
                        return this.ValidateDaysOfMonth();
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Saves the recurrence.
        /// </summary>
        public bool SaveRecurrence()
        {
            // A null pattern means validation failed; the appointment is then left unchanged and
            // false is returned.
            RecurrencePattern pattern = this.CreateRecurrencePattern();
            if (pattern != null)
            {
                // The rule is built by the appointment from the pattern. Start and End are copied
                // afterwards from the dialog's values.
                this.Appointment.RecurrenceRule = this.CreateRule(pattern);
                this.Appointment.Start = this.Start;
                this.Appointment.End = this.End;

                if (this.Appointment.RecurrenceRule != null)
                {
                    foreach (var exception in this.Appointment.RecurrenceRule.Exceptions)
                    {
                        var date = exception.ExceptionDate;
                        // Each exception keeps its date and takes Start's time of day, so
                        // exceptions line up with occurrence start times. With Start moved from
                        // 09:00 to 14:00, an exception on day D at 09:00 becomes D 14:00.
                        exception.ExceptionDate = new DateTime(date.Year, date.Month, date.Day, this.Start.Hour, this.Start.Minute, this.Start.Second, this.Start.Millisecond);
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Deletes the recurrence.
        /// </summary>
        public bool DeleteRecurrence()
        {
            if (this.CanDeleteRecurrence)
            {
                // Clearing the rule is the whole delete; the appointment's start and end are not
                // touched.
                this.Appointment.RecurrenceRule = null;

                return true;
            }

            // Reached for a null, non-recurring or read-only appointment.
            return false;
        }

        /// <summary>
        /// Raises the <see cref="E:ConfirmCommand"/> event.
        /// </summary>
        protected override void OnConfirmed(EventArgs eventArgs)
        {
            // The save result is not checked here; CanConfirm already requires
            // CreateRecurrencePattern to return a pattern.
            this.SaveRecurrence();
            base.OnConfirmed(eventArgs);
        }

        /// <summary>
        /// Determines whether this instance can confirm.
        /// </summary>
        protected override bool CanConfirm()
        {
            // Builds and validates a full pattern on every query, so confirmation stays disabled
            // while any field is invalid.
            return !this.IsReadOnly && base.CanConfirm() && this.CreateRecurrencePattern() != null;
        }

        private static List<NameValueItem<RecurrenceDays>> CreateNthRecurrenceDays(CultureInfo culture)
        {
            // The three group entries come first, then the seven single days in the culture's week
            // order. With the None mask none is selected, giving ten items.
            List<NameValueItem<RecurrenceDays>> results = new List<NameValueItem<RecurrenceDays>>(new[] {
                new NameValueItem<RecurrenceDays>(RecurrenceDays.EveryDay, LocalizationManager.GetString("EveryDay")),
                new NameValueItem<RecurrenceDays>(RecurrenceDays.WeekDays, LocalizationManager.GetString("WeekDays")),
                new NameValueItem<RecurrenceDays>(RecurrenceDays.WeekendDays, LocalizationManager.GetString("WeekendDays"))
            });

            results.AddRange(CreateWeekDays(culture, RecurrenceDays.None));
            return results;
        }

        private static List<NameValueItem<RecurrenceDays>> CreateWeekDays(CultureInfo culture, RecurrenceDays dayOfWeekMask)
        {
            var result = new List<NameValueItem<RecurrenceDays>>();
            IDictionary<DayOfWeek, string> namesOfDays = CalendarHelper.GetNamesOfDays(culture);
            // The order follows the culture's first day of week. An item starts selected when the
            // mask contains its day, so a Monday|Friday mask selects two of the seven.
            foreach (DayOfWeek dayOfWeek in CalendarHelper.GetDaysOfWeekStartWithFirstDayOfWeek(GetFirstDayOfWeekInUse(culture)))
            {
                RecurrenceDays recurrenceDay = dayOfWeek.GetRecurrenceDay();

                NameValueItem<RecurrenceDays> dayOfWeekItem = new NameValueItem<RecurrenceDays>(recurrenceDay, namesOfDays[dayOfWeek], dayOfWeekMask.HasDay(recurrenceDay));

                result.Add(dayOfWeekItem);
            }

            return result;
        }

        private static DayOfWeek GetFirstDayOfWeekInUse(CultureInfo culture)
        {
            return culture.DateTimeFormat.FirstDayOfWeek;
        }

        private static List<NameValueItem<WeekOfMonth>> CreateWeekOfMonths()
        {
            List<NameValueItem<WeekOfMonth>> result = new List<NameValueItem<WeekOfMonth>>(new[] {
                new NameValueItem<WeekOfMonth>(WeekOfMonth.First, LocalizationManager.GetString("First")),
                new NameValueItem<WeekOfMonth>(WeekOfMonth.Second, LocalizationManager.GetString("Second")),
                new NameValueItem<WeekOfMonth>(WeekOfMonth.Third, LocalizationManager.GetString("Third")),
                new NameValueItem<WeekOfMonth>(WeekOfMonth.Fourth, LocalizationManager.GetString("Fourth")),
                new NameValueItem<WeekOfMonth>(WeekOfMonth.Last, LocalizationManager.GetString("Last"))
            });

            return result;
        }

        private static WeekOfMonth FromIntToWeekOfMonth(int dayOrdinal)
        {
            // A negative ordinal maps to Last, above four to Fourth, and otherwise it is cast
            // directly: −1 gives Last, 7 gives Fourth, 2 gives (WeekOfMonth)2.
            if (dayOrdinal < 0)
            {
                return WeekOfMonth.Last;
            }

            if (dayOrdinal > 4)
            {
                return WeekOfMonth.Fourth;
            }

            return (WeekOfMonth)dayOrdinal;
        }

        private static RecurrenceRangeType GetRangeType(RecurrencePattern range)
        {
            // A count takes precedence over an end date. Int32.MaxValue and DateTime.MaxValue are
            // read as no limit, so a pattern with only those falls to NoEndDate.
            if (range.MaxOccurrences != null && range.MaxOccurrences < Int32.MaxValue)
            {
                return RecurrenceRangeType.MaxOccurrences;
            }

            if (range.RecursUntil != null && range.RecursUntil != DateTime.MaxValue)
            {
                return RecurrenceRangeType.RepeatUntil;
            }

            return RecurrenceRangeType.NoEndDate;
        }

        private static RecurrenceType GetTypeFromRule(RecurrencePattern pattern)
        {
            if (pattern != null)
            {
                switch (pattern.Frequency)
                {
                    case RecurrenceFrequency.Minutely:
                        return RecurrenceType.Minutely;
                    case RecurrenceFrequency.Hourly:
                        return RecurrenceType.Hourly;
                    case RecurrenceFrequency.Daily:
                        // A daily or weekly rule with interval 1 on weekdays is shown as WeekDays.
                        // Since CreateRecurrencePattern writes WeekDays back as Weekly, a daily
                        // weekdays rule is saved as weekly.
                        if (pattern.Interval == 1 && pattern.DaysOfWeekMask == RecurrenceDays.WeekDays)
                        {
                            return RecurrenceType.WeekDays;
                        }

                        return RecurrenceType.Daily;
                    case RecurrenceFrequency.Weekly:
                        if (pattern.Interval == 1 && pattern.DaysOfWeekMask == RecurrenceDays.WeekDays)
                        {
                            return RecurrenceType.WeekDays;
                        }

                        return RecurrenceType.Weekly;
                    case RecurrenceFrequency.Monthly:
                        // Monthly and yearly rules with explicit days of month are by date;
                        // without them they are the Nth, weekday-in-week forms.
                        if (pattern.DaysOfMonth != null && pattern.DaysOfMonth.Length > 0)
                        {
                            return RecurrenceType.Monthly;
                        }

                        return RecurrenceType.MonthlyNth;
                    case RecurrenceFrequency.Yearly:
                        if (pattern.DaysOfMonth != null && pattern.DaysOfMonth.Length > 0)
                        {
                            return RecurrenceType.Yearly;
                        }

                        return RecurrenceType.YearlyNth;
                }
            }

            // Reached for a null pattern or any frequency not listed above.
            return RecurrenceType.Weekly;
        }

        private static WeekOfMonth GetWeekOfMonth(DateTimeOffset date, int[] dayOfMonth)
        {
            // Counts how often the date's weekday occurs while walking from day 1 over the sum of
            // the dayOfMonth values. With [15] and day 1 a Wednesday, Wednesdays fall on 1, 8 and
            // 15, so a Wednesday date counts 3.
            int result = 0;
            DateTime firstDay = new DateTime(date.Year, date.Month, 1);
            for (int i = 0; i < dayOfMonth.Length; i++)
            {
                for (int j = 0; j < dayOfMonth[i]; j++)
                {
                    if (firstDay.DayOfWeek == date.DayOfWeek)
                    {
                        result++;
                    }

                    firstDay = firstDay.AddDays(1);
                }
            }

            // Counts above four map to Last; for example a day-29 date that is the fifth match of
            // its weekday.
            return result > 4 ? WeekOfMonth.Last : (WeekOfMonth)result;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1030:UseEventsWhereAppropriate")]
        private static void OnDeleteRecurrenceRuleCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Runs the instance's delete handler, which deletes and then closes through the base
            // confirmation.
            DoWithViewModel<RecurrenceDialogViewModel>(sender, vm => vm.DeleteRecurrenceRuleCommand(e));
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1030:UseEventsWhereAppropriate")]
        private static void OnQueryDeleteRecurrenceRuleCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is enabled only when the view model can delete a recurring, editable
            // appointment's rule.
            DoWithViewModel<RecurrenceDialogViewModel>(sender, vm => e.CanExecute = vm.CanDeleteRecurrence);
        }

        private IRecurrenceRule CreateRule(RecurrencePattern pattern)
        {
            return this.Appointment.CreateRecurrenceRule(pattern);
        }

        private RecurrencePattern CreateRecurrencePattern()
        {
            // The recurrence type decides which pattern fields are filled. Fields a type does not
            // set keep whatever the new pattern holds by default.
            RecurrencePattern result = new RecurrencePattern(this.culture);

            // Create the pattern
            switch (this.RecurrenceType)
            {
                case RecurrenceType.Minutely:
                    result.Interval = this.Interval;
                    result.Frequency = RecurrenceFrequency.Minutely;
                    break;
                case RecurrenceType.Hourly:
                    result.Interval = this.Interval;
                    result.Frequency = RecurrenceFrequency.Hourly;
                    break;
                case RecurrenceType.Daily:
                    result.Interval = this.Interval;
                    result.DaysOfWeekMask = RecurrenceDays.EveryDay;
                    result.Frequency = RecurrenceFrequency.Daily;
                    break;
                case RecurrenceType.WeekDays:
                    // WeekDays always uses interval 1 and ignores Interval; GetTypeFromRule maps
                    // such a rule back to WeekDays.
                    result.Frequency = RecurrenceFrequency.Weekly;
                    result.DaysOfWeekMask = RecurrenceDays.WeekDays;
                    result.Interval = 1;
                    break;
                case RecurrenceType.Weekly:
                    result.Frequency = RecurrenceFrequency.Weekly;
                    result.Interval = this.Interval;
                    // The mask comes from the selected WeekDays items, not from NthRecurrenceDay.
                    result.DaysOfWeekMask = this.GetRecurrenceDays();
                    result.FirstDayOfWeek = GetFirstDayOfWeekInUse(this.culture);
                    break;
                case RecurrenceType.Monthly:
                    result.Frequency = RecurrenceFrequency.Monthly;
                    result.Interval = this.Interval;
                    result.DaysOfMonth = this.DaysOfMonth;
                    break;
                case RecurrenceType.MonthlyNth:
                    result.Frequency = RecurrenceFrequency.Monthly;
                    // DayOrdinal holds WeekOfMonth's integer form; FromIntToWeekOfMonth maps it
                    // back when the dialog reopens.
                    result.DayOrdinal = this.WeekOfMonth.ToInt32();
                    result.DaysOfWeekMask = this.NthRecurrenceDay;
                    result.Interval = this.Interval;
                    break;
                case RecurrenceType.Yearly:
                    // The yearly types set no Interval from the dialog.
                    result.Frequency = RecurrenceFrequency.Yearly;
                    result.MonthOfYear = this.MonthOfYear;
                    result.DaysOfMonth = this.DaysOfMonth;
                    break;
                case RecurrenceType.YearlyNth:
                    result.Frequency = RecurrenceFrequency.Yearly;
                    result.DayOrdinal = this.WeekOfMonth.ToInt32();
                    result.DaysOfWeekMask = this.NthRecurrenceDay;
                    result.MonthOfYear = this.MonthOfYear;
                    break;
                default:
                    // Thrown for a recurrence type value not listed above.
                    throw new ArgumentException("RecurrenceType");
            }

            // Fill the range
            switch (this.RecurrenceRangeType)
            {
                // With NoEndDate, neither MaxOccurrences nor RecursUntil is set on the pattern.
                case RecurrenceRangeType.MaxOccurrences:
                    result.MaxOccurrences = this.MaxOccurrences;
                    break;
                case RecurrenceRangeType.RepeatUntil:
                    result.RecursUntil = this.RecursUntil;
                    break;
                case RecurrenceRangeType.NoEndDate:
                default:
                    break;
            }

            // Invalid input produces null rather than an exception; SaveRecurrence and CanConfirm
            // both rely on that.
            if (!this.IsValidRecurrencePattern(result))
            {
                return null;
            }

            return result;
        }

        private void InitializeViewModel()
        {
            // This local shadows the start field, and the defaults derived below read it.
            DateTime start = this.Appointment.Start;

            RecurrencePattern pattern;

            if (this.Appointment.RecurrenceRule != null)
            {
                pattern = this.Appointment.RecurrenceRule.Pattern.Copy();
            }
            else
            {
                // Without a rule, the default repeats every week on the appointment's start
                // weekday.
                pattern = new RecurrencePattern(this.culture)
                          {
                              Frequency = RecurrenceFrequency.Weekly,
                              Interval = 1,
                              DaysOfWeekMask = this.Appointment.Start.DayOfWeek.GetRecurrenceDay(),
                              FirstDayOfWeek = GetFirstDayOfWeekInUse(this.culture)
                          };
            }

            // Start must come before Duration: the Start setter shifts End from its old value,
            // then Duration sets End to Start plus the length. For an appointment from 09:00 to
            // 10:30 this gives Start 09:00, Duration 90 minutes and End 10:30.
            this.Start = start;
            this.Duration = this.Appointment.End - this.Appointment.Start;
            // A pattern without a count falls back to DefaultMaxOccurrences.
            this.MaxOccurrences = pattern.MaxOccurrences != null ? pattern.MaxOccurrences.GetValueOrDefault() : DefaultMaxOccurrences;
            if (pattern.RecursUntil != null)
            {
                this.RecursUntil = pattern.RecursUntil.Value;
            }
            else
            {       
                // With no end date, the until value is End plus one day per later occurrence, at
                // least one. A count of 10 gives End + 9 days; a count of 1 or 0 gives End + 1
                // day.
                var daysBetweenOccurrences = Math.Max(this.MaxOccurrences - 1, 1);
                this.RecursUntil = this.End.AddDays(daysBetweenOccurrences);
            }
           
            // Must follow MaxOccurrences, because this setter can reset the count.
            this.RecurrenceRangeType = GetRangeType(pattern);
            this.Interval = pattern.Interval;
            this.RecurrenceType = GetTypeFromRule(pattern);
            // The default is a single-element array holding start's day of month in the culture's
            // calendar.
            this.DaysOfMonth = pattern.DaysOfMonth == null ? new[] { culture.Calendar.GetDayOfMonth(start) } : pattern.DaysOfMonth;
            // A zero mask falls back to start's weekday.
            this.NthRecurrenceDay = pattern.DaysOfWeekMask == 0 ? start.DayOfWeek.GetRecurrenceDay() : pattern.DaysOfWeekMask;
            this.MonthOfYear = pattern.MonthOfYear != null ? pattern.MonthOfYear.GetValueOrDefault() : start.Month;
            // Depends on DaysOfMonth being assigned on the line above when the pattern has no
            // ordinal.
            this.WeekOfMonth = pattern.DayOrdinal != null ? FromIntToWeekOfMonth(pattern.DayOrdinal.Value) : GetWeekOfMonth(start, this.DaysOfMonth);
            // Built from NthRecurrenceDay, so a weekly rule's days start selected.
            // GetRecurrenceDays reads the selection back on save.
            this.WeekDays = CreateWeekDays(this.culture, this.NthRecurrenceDay);
            this.NamesOfMonths = CalendarHelper.GetNamesOfMonths(this.culture);
            this.WeekOfMonths = CreateWeekOfMonths();
            // These list properties are assigned without change notifications.
            this.nthRecurrenceDays = CreateNthRecurrenceDays(this.culture);
        }

        private RecurrenceDays GetRecurrenceDays()
        {
            RecurrenceDays result = RecurrenceDays.None;
            // ORs together every selected item; with nothing selected the result is
            // RecurrenceDays.None.
            foreach (NameValueItem<RecurrenceDays> day in this.WeekDays)
            {
                if (day.IsSelected)
                {
                    result = result.AddDay(day.Value);
                }
            }

            return result;
        }

        private bool IsValidDuration(RecurrencePattern pattern)
        {
            TimeSpan span = pattern.GetMaxDaysDuration();
            // Rejects an appointment whose length exceeds the span returned by GetMaxDaysDuration
            // for this pattern.
            if (this.Duration > span)
            {
                return false;
            }

            return true;
        }

        private bool IsValidRecurrencePattern(RecurrencePattern pattern)
        {
            // The checks run in order and stop at the first failure: the pattern's own check, End
            // before Start, an until date before Start, length, then days of month.
            if (!RecurrencePattern.IsValidPattern(pattern))
            {
                return false;
            }

            if (this.Duration < TimeSpan.Zero)
            {
                return false;
            }

            if (this.RecurrenceRangeType == RecurrenceRangeType.RepeatUntil && this.RecursUntil < this.Start)
            {
                return false;
            }

            if (!this.IsValidDuration(pattern))
            {
                return false;
            }

            // A null DaysOfMonth fails every type at the final return, not just the date-based
            // ones.
            if (this.DaysOfMonth != null)
            {
                // An empty array is rejected only for Monthly and Yearly; the default branch
                // returns true first.
                bool isValid = this.DaysOfMonth.Length != 0;
                switch (this.RecurrenceType)
                {
                    case RecurrenceType.Monthly:
                        {
                            for (int i = 0; i < this.DaysOfMonth.Length; i++)
                            {
                                // Each day must be between 1 and 31 whatever the month, so [31]
                                // passes for Monthly.
                                isValid = this.DaysOfMonth[i] > 0 && this.DaysOfMonth[i] < 32 ? isValid : false;
                            }

                            break;
                        }
                    case RecurrenceType.Yearly:
                        {
                            // Checked against the real length of MonthOfYear in Start's year:
                            // February in a non-leap year gives 28, so [29] fails.
                            // DateTime.DaysInMonth throws for a month outside 1 to 12.
                            int daysInMonth = DateTime.DaysInMonth(this.Start.Year, this.MonthOfYear);
                            int i;
                            for (i = 0; i < this.DaysOfMonth.Length; i++)
                            {
                                isValid = this.DaysOfMonth[i] > daysInMonth || this.DaysOfMonth[i] <= 0 ? false : isValid;
                            }

                            break;
                        }
                    default:
                        return true;
                }

                return isValid;
            }

            return false;
        }

        private void DeleteRecurrenceRuleCommand(EventArgs e)
        {
            this.DeleteRecurrence();
            // Calls the base confirmation directly to skip this class's OnConfirmed, which would
            // save and recreate the rule just deleted.
            base.OnConfirmed(e);
        }

        private string ValidateDaysOfMonth()
        {
            // A non-null message marks an error under IDataErrorInfo; null means DaysOfMonth is
            // acceptable.
            if (this.DaysOfMonth == null)
            {
                return @"Value '' could not be converted.";
            }

            return null;
        }
    }
}
