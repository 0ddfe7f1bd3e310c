/*
 * Implements one wizard step where the user picks a job's start time and, optionally, a recurrence
 * pattern, then writes both into the job's schedule. Initialize must run first: it stores the
 * wizard and job, reuses or builds the recurrence view model, and binds it as DataContext. When a
 * button is pressed, OnPrePrompt validates the input and makes sure a local scheduling server is
 * connected. OnPostPrompt then copies the chosen time and pattern into _job.Schedule and hands
 * control back through the wizard's Next or Back. The radio-button handlers switch which
 * recurrence detail panel is shown.
 */
using ArtOfTest.WebAii.Design.Execution.LocalExecution;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.Windows.Controls.ScheduleView;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// Interaction logic for ScheduleStartTimeRecurringControl.xaml
    /// </summary>
    public partial class ScheduleStartTimeRecurringControl : ModalDialogContentBase
    {
        /// <summary>
        /// Read by InitializeButtonStates to enable or disable the No (Back) button.
        /// </summary>
        public bool BackButtonEnabled { get; set; }

        private ScheduleTestListWizard _wizard;
        private Job _job;
        private SchedulingRecurrenceViewModel _viewModel;
        /// <summary>
        /// Becomes true after the first qualifying time pick in dpExecutionTime_SelectionChanged,
        /// and nothing in this class clears it.
        /// </summary>
        private bool _hasSelectedTime;

        public ScheduleStartTimeRecurringControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets up _wizard, _job and _viewModel, which Title, OnPrePrompt and OnPostPrompt use, so
        /// it has to be called before them.
        /// </summary>
        internal void Initialize(ScheduleTestListWizard parent, Job run, SchedulingRecurrenceViewModel recurrenceViewModel)
        {
            _wizard = parent;
            _job = run;
            DateTime firstDayOfWeek;
            // The week start is taken from the scheduler's current date when a viewer and
            // scheduler exist, otherwise from today, using the current culture's first day of the
            // week.
            if (_wizard.Viewer?.Scheduler != null)
            {
                firstDayOfWeek = CalendarHelper.GetFirstDayOfWeek(_wizard.Viewer.Scheduler.CurrentDate, System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek);
            }
            else
            {
                firstDayOfWeek = CalendarHelper.GetFirstDayOfWeek(DateTime.Now, System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek);
            }

            // A view model passed in is used as is, and the computed firstDayOfWeek is then
            // ignored.
            this._viewModel = recurrenceViewModel ?? SchedulingRecurrenceViewModel.CreateView(firstDayOfWeek.DayOfWeek);
            // The schedule stores UTC (see OnPostPrompt), so it is shown here in local time.
            _viewModel.ExecutionTime = run.Schedule.TimeToRun.ToLocalTime();
            this.DataContext = _viewModel;
            // Only the recurring case changes the controls; a non-recurring job leaves the
            // checkbox and pattern panel in their existing state.
            if (run.Schedule.IsRecurring)
            {
				cbIsRecurring.IsChecked = true;
				RecurrencePatterns.IsEnabled = true;
			}

        }

        private void cbIsRecurring_Checked(object sender, RoutedEventArgs e)
        {
            RecurrencePatterns.IsEnabled = true;
        }

        private void cbIsRecurring_Unchecked(object sender, RoutedEventArgs e)
        {
			RecurrencePatterns.IsEnabled = false;
        }

		/// <summary>
		/// Checks run only for Yes. The method returns true right after a warning is shown and
		/// false otherwise. The server startup below also runs for No and other results.
		/// </summary>
		public override bool OnPrePrompt(DialogResult prompt)
		{
			if (prompt == DialogResult.Yes)
			{
				if (!dpExecutionTime.SelectedValue.HasValue)
				{
					MessageBoxes.ShowWarningDialog("Please select run start time.", MessageBoxButtons.OK);
					return true;
				}
				// Only weekly recurrence is checked: it needs at least one selected week day.
				if (cbIsRecurring.IsChecked.Value && _viewModel.RecurrenceType == RecurrenceType.Weekly)
				{
					if (_viewModel.WeekDays.FirstOrDefault((day) => day.IsSelected) == null)
					{
						MessageBoxes.ShowWarningDialog("Cannot schedule weekly recurrence without selected week day.", MessageBoxButtons.OK);
						return true;
					}
				}
			}
			//Start thread that tries to start Test Runner GUI if needed
			try
			{
				// Not awaited, so the prompt does not wait for the Test Runner to start.
				Task.Run(() => SchedulingClient.StartIfNotRunningAsync());
			}
			catch (Exception e)
			{
				ArtOfTest.Common.TraceInfo.TestStudio.WriteException(e, "Couldn't start the Test Runner GUI");
			}

			// Blocks the calling thread until StartupLocalServerAsync completes, including its
			// one-second delay. Running it inside Task.Run lets its awaits resume on pool threads
			// rather than on the blocked caller's context.
			Task.Run(async () => {
				await StartupLocalServerAsync();
			}).Wait();

			return false;
		}

        private async Task StartupLocalServerAsync()
        {
            // Connects only if the scheduling channel is closed, settings exist, and the schedule
            // server is not remote; otherwise it returns at once.
            if (!Communicator.IsSchedulingServiceChannelOpen &&
                    Orchestrator.Current.ActiveSettings != null &&
                    !Orchestrator.Current.ActiveSettings.IsScheduleServerRemote)
            {
                await new LocalSchedulingServer().ConnectToSchedulingServerAsync();
                await Task.Run(async () =>
                {
                    await Communicator.RefreshSchedulingServerAsync();
                });
                await Task.Delay(1000);
            }
        }

        /// <summary>
        /// Yes stores the time and recurrence and then moves forward. No goes back. Any other
        /// result does nothing.
        /// </summary>
        public override void OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
            if (prompt == DialogResult.Yes)
            {
                // Seconds and finer parts are dropped first. The new DateTime has Unspecified
                // kind, and ToUniversalTime treats that as local time. Example: local 14:30:45.5
                // becomes 14:30:00, then UTC.
                _job.Schedule.TimeToRun = StripUnusedTimeParts(dpExecutionTime.SelectedValue.Value).ToUniversalTime();
                RecurrenceRule recurrenceInfo = null;
                if (cbIsRecurring.IsChecked.Value)
                {
                    // TimeToRun is set before this call, so the schedule passed in already holds
                    // the new start time. The returned schedule replaces the job's schedule.
                    recurrenceInfo = _viewModel.CreateRecurrenceRule();
                    _job.Schedule = SchedulingRecurrenceViewModel.UpdateScheduleRecurringInfo(recurrenceInfo.Pattern, _job.Schedule);
                }
                else
                {
                    // recurrenceInfo stays null here, and Next receives that null.
                    _job.Schedule.IsRecurring = false;
                }

                _wizard.Next(this, _job, _viewModel, recurrenceInfo);
            }
            else if (prompt == DialogResult.No)
            {
                _wizard.Back(this);
            }
        }

        public override string Title
        {
            get
            {
                return _wizard.DialogTitle;
            }
        }

        public override bool CanResize
        {
            get
            {
                return false;
            }
        }

        public override DialogResult[] GetButtons()
        {
            // Back is listed before Next; their captions come from OverrideButtonText.
            return new[]
            {
                DialogResult.No, DialogResult.Yes
            };
        }

		public override string OverrideButtonText(DialogResult button)
		{
			switch (button)
			{
				case DialogResult.Yes:
					return "Next >>";
				case DialogResult.No:
					return "<< Back";
			}
			// Buttons other than Yes and No get no replacement text.
			return string.Empty;
		}

        public override void InitializeButtonStates()
        {
            OnButtonStateChanged(DialogResult.No, BackButtonEnabled);
        }

        private DateTime StripUnusedTimeParts(DateTime dateTime)
        {
            // Keeps year through minute and zeroes the seconds. Milliseconds are also lost because
            // the constructor takes none.
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0);
        }

        /// <summary>
        /// Each of the six group handlers shows its own detail panel and hides the other five, so
        /// one panel is visible at a time.
        /// </summary>
        private void MinutelyGroupRB_Checked(object sender, RoutedEventArgs e)
        {
            MinutlyDetails.Visibility = Visibility.Visible;   
            HourlyDetails.Visibility = Visibility.Hidden;
            DailyDetails.Visibility = Visibility.Hidden;
            WeeklyDetails.Visibility = Visibility.Hidden;
            MonthlyDetails.Visibility = Visibility.Hidden;
            YearlyDetails.Visibility = Visibility.Hidden;
        }

        private void HourlyGroupRB_Checked(object sender, RoutedEventArgs e)
        {
            HourlyDetails.Visibility = Visibility.Visible;
            MinutlyDetails.Visibility = Visibility.Hidden;
            DailyDetails.Visibility = Visibility.Hidden;
            WeeklyDetails.Visibility = Visibility.Hidden;
            MonthlyDetails.Visibility = Visibility.Hidden;
            YearlyDetails.Visibility = Visibility.Hidden;
        }

        private void DailyGroupRB_Checked(object sender, RoutedEventArgs e)
        {
            DailyDetails.Visibility = Visibility.Visible;
            MinutlyDetails.Visibility = Visibility.Hidden;
            HourlyDetails.Visibility = Visibility.Hidden;
            WeeklyDetails.Visibility = Visibility.Hidden;
            MonthlyDetails.Visibility = Visibility.Hidden;
            YearlyDetails.Visibility = Visibility.Hidden;
        }

        private void WeeklyGroupRB_Checked(object sender, RoutedEventArgs e)
        {
            WeeklyDetails.Visibility = Visibility.Visible;
            MinutlyDetails.Visibility = Visibility.Hidden;
            HourlyDetails.Visibility = Visibility.Hidden;
            DailyDetails.Visibility = Visibility.Hidden;
            MonthlyDetails.Visibility = Visibility.Hidden;
            YearlyDetails.Visibility = Visibility.Hidden;
        }

        private void MonthlyGroupRB_Checked(object sender, RoutedEventArgs e)
        {
            MonthlyDetails.Visibility = Visibility.Visible;
            MinutlyDetails.Visibility = Visibility.Hidden;
            HourlyDetails.Visibility = Visibility.Hidden;
            DailyDetails.Visibility = Visibility.Hidden;
            WeeklyDetails.Visibility = Visibility.Hidden;
            YearlyDetails.Visibility = Visibility.Hidden;
        }

        private void YearlyGroupRB_Checked(object sender, RoutedEventArgs e)
        {
            YearlyDetails.Visibility = Visibility.Visible;
            MinutlyDetails.Visibility = Visibility.Hidden;
            HourlyDetails.Visibility = Visibility.Hidden;
            DailyDetails.Visibility = Visibility.Hidden;
            WeeklyDetails.Visibility = Visibility.Hidden;
            MonthlyDetails.Visibility = Visibility.Hidden;
        }

        private void dpExecutionTime_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedTime = dpExecutionTime.SelectedTime;      
            // The dropdown closes when a whole-hour time is picked while it is open, for example
            // 09:00 but not 09:15. After that first close, _hasSelectedTime is true and every
            // later selection change closes it immediately.
            if ((dpExecutionTime.IsDropDownOpen && selectedTime.HasValue && selectedTime.Value.Minutes == 0) || _hasSelectedTime)
            {
                _hasSelectedTime = true;
                dpExecutionTime.IsDropDownOpen = false;
            }
        }
    }
}
