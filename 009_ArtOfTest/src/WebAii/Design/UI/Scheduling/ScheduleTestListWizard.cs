/*
 * Runs a multi-step modal wizard that builds a scheduling Job for a test list and sends it to the
 * scheduling server, either as a new queued run or as an update to an existing one. Launch
 * prepares the Job and the shared status object, starts a background check for server email
 * support, and opens either the test list selector or the start time step. Each step control calls
 * Next or Back; these close its window, move the step index and open the control that matches
 * _state. Once the machines step is done, and the notification step if email is set up,
 * ScheduleUpdateRun uploads project files when needed and queues or updates the job on a worker
 * task.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using static ArtOfTest.WebAii.Design.Execution.Scheduling.Communicator;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Repository.Commands;
using ArtOfTest.WebAii.Design.UI.Scheduling.Models;
using Telerik.TestingFramework.Extensions;
using Telerik.TestStudio.Analytics;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
	public class ScheduleTestListWizard
	{
		#region Fields
		private readonly StandaloneHost _host;
		private ResultsViewerControl _viewer;
		/// <summary>
		/// Current step; Next and Back switch on it to decide which control to open next.
		/// </summary>
		private ScheduleTestListWizardState _state;
		private ObservableCollection<TestListNode> _testListNodes;

		/// <summary>
		/// Job being built; Next replaces it with the instance each step control hands back.
		/// </summary>
		private Telerik.TestStudio.Shared.Communication.Transports.Job _job;
		private ScheduleTestListWizardStatus _wizardStatus;
		private RecurrenceRule _recurrenceRule;
		private SchedulingRecurrenceViewModel _recurrenceViewModel;
		private IEnumerable<Machine> _selectedMachines;

		/// <summary>
		/// Set when Launch receives an existing job; makes ScheduleUpdateRun call UpdateJobRun and
		/// always upload project files.
		/// </summary>
		private bool updateRun;

		private string _dialogTitle;
		private bool _displaySmtp;
		/// <summary>
		/// False when Launch was given a test list; this drops the selector from StepCount and
		/// disables Back on the start time step.
		/// </summary>
		private bool _displayTestLists;
		/// <summary>
		/// Zero-based; DialogTitle shows it one-based.
		/// </summary>
		private int _stepIndex;
		/// <summary>
		/// Background email check started by Launch; it writes _displaySmtp when it finishes.
		/// </summary>
		private Task _smtpCheckTask;
		#endregion

		public ScheduleTestListWizard(ResultsViewerControl parent)
		{
			_viewer = parent;
			_state = ScheduleTestListWizardState.TestLists;
		}
		/// <summary>
		/// _host is set only by this constructor; ScheduleUpdateRun uses it to switch the UI
		/// context after queuing.
		/// </summary>
		public ScheduleTestListWizard(StandaloneHost host) : this(host.ResultViewer)
		{
			_host = host;
		}

		internal ResultsViewerControl Viewer
		{
			get { return _viewer; }
		}

		internal string DialogTitle
		{
			get
			{
				// E.g. title "Schedule Test Lists", index 0 and four steps gives "Schedule Test
				// Lists - Step 1 of 4".
				return string.Format("{0} - Step {1} of {2}", _dialogTitle, _stepIndex + 1, StepCount);
			}
		}
		internal int StepCount
		{
			get
			{
				// Four steps: test lists, start time, machines, notification; each hidden one
				// subtracts one, so a given test list and no email set up gives 2.
				int count = 4;
				if (!_displayTestLists)
				{
					--count;
				}

				// Blocks until the email check finishes so _displaySmtp is settled before it is
				// counted; before Launch the task is null and there is no wait.
				if (_smtpCheckTask != null && _smtpCheckTask.Status != TaskStatus.RanToCompletion)
				{
					_smtpCheckTask.Wait();
				}

				if (!_displaySmtp)
				{
					count--;
				}

				return count;
			}
		}

		internal int StepIndex
		{
			get
			{
				return _stepIndex;
			}
		}

		internal void Launch(Telerik.TestStudio.Shared.Communication.Transports.Job job, ObservableCollection<TestListNode> testListNodes, TestList testList, DateTime startTime)
		{
			// First thing, calculate if send mail support is installed and configured, which is for displaying the notifications screen.
			_smtpCheckTask = Task.Run(async () =>
			{
				try
				{
					this._displaySmtp = await Communicator.SchedulingServer.IsEmailSetUp();
				}
				catch (Exception e)
				{
					TraceInfo.Execution.WriteException(e, "Unable to determine if an email plugin has been setup on the server.");
					// Any failure of the check hides the notification step.
					this._displaySmtp = false;
				}
			});

			_wizardStatus = new ScheduleTestListWizardStatus();
			// Read once here; SetJobPath and ModifyJobForTFS choose path types from it.
			_wizardStatus.IsServerRemote = Orchestrator.Current.ActiveSettings.IsScheduleServerRemote;
			// A non-null job means editing an existing scheduled run: its start time is
			// overwritten with startTime and, for recurring schedules, the recurrence view is
			// rebuilt using the current culture's first day of the week.
			if (job != null)
			{
				_job = job;
				_job.Schedule.TimeToRun = startTime;
				_wizardStatus.TestListName = job.TestList;
				if (job.Schedule != null && job.Schedule.IsRecurring)
				{
					DateTime firstDayOfWeek = CalendarHelper.GetFirstDayOfWeek(startTime, System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek);
					this._recurrenceViewModel = SchedulingRecurrenceViewModel.CreateViewByRunSchedule(firstDayOfWeek.DayOfWeek, job.Schedule);
				}
				this.updateRun = true;
				_dialogTitle = "Update scheduled to run TestLists";
			}
            else
			{
				// New job: project identity, location, server URL and source control choice come
				// from the active settings and open project.
				_job = new Telerik.TestStudio.Shared.Communication.Transports.Job
				{
					Schedule = new Telerik.TestStudio.Shared.Communication.Transports.Schedule { TimeToRun = startTime },

					ProjectInfo = new Telerik.TestStudio.Shared.Communication.Transports.ProjectInfo
					{
						ProjectId = Orchestrator.Current.ActiveSettings.ProjectGuid,
						ProjectSourceLocation = Orchestrator.Current.Project.ProjectFullPath,
						SchedulingServerUri = (Orchestrator.Current.ActiveSettings.ScheduleServerUrl),
                        UseSourceControlVersion = Orchestrator.Current.ActiveSettings.ScheduledUseTFSVersion
					}
				};

				// Source control address and remote path are filled only when the project has a
				// repository; ModifyJobForTFS needs both before it switches to a TFS path type.
				if (Orchestrator.Current.Project.RootNode.Repository != null)
				{
                    _job.ProjectInfo.SourceControlServerAddress = Orchestrator.Current.Project.RootNode.Repository.ServerInfo.ServerAddress;
                    _job.ProjectInfo.ProjectRemotePath = Orchestrator.Current.Project.RootNode.Repository.RemotePath;
				}

				_dialogTitle = "Schedule Test Lists";
				if (testList != null)
				{
					_wizardStatus.TestListName = testList.TestListName;
				}
			}
			_wizardStatus.Job = _job;
			_wizardStatus.TestList = testList;
			_testListNodes = testListNodes;

			// A given test list skips the selector and opens the start time step at index 0.
			if (testList != null)
			{
				_displayTestLists = false;
				_state = ScheduleTestListWizardState.StartTimeRecurring;
				OpenStartTimeRecurringControl();
			}
			else
			{
				_displayTestLists = true;

				OpenTestListSelector(testListNodes);
			}
		}

		internal ObservableCollection<TestListNode> TestListNodes
		{
			get { return _testListNodes; }
		}

		/// <summary>
		/// Data is read by position per state: TestLists [TestList]; StartTimeRecurring [Job,
		/// recurrence view model, RecurrenceRule]; Machines [Job, machine list]; Notification
		/// [Job].
		/// </summary>
		internal void Next(UserControl toClose, params object[] data)
		{
			toClose.ParentOfType<Window>().Close();

			_stepIndex++;

			switch (_state)
			{
				case ScheduleTestListWizardState.TestLists:
					_wizardStatus.TestList = data[0] as TestList;
					_wizardStatus.TestListName = _wizardStatus.TestList.TestListName;
					_state = ScheduleTestListWizardState.StartTimeRecurring;
					OpenStartTimeRecurringControl();
					break;
				case ScheduleTestListWizardState.StartTimeRecurring:
					_job = data[0] as Telerik.TestStudio.Shared.Communication.Transports.Job;
					_recurrenceViewModel = data[1] as SchedulingRecurrenceViewModel;
					_recurrenceRule = data[2] as RecurrenceRule;
					_state = ScheduleTestListWizardState.Machines;
					OpenRunMachinesControl();
					break;
				case ScheduleTestListWizardState.Machines:
					_job = data[0] as Telerik.TestStudio.Shared.Communication.Transports.Job;
					_selectedMachines = data[1] as IEnumerable<Machine>;
					// A fresh list replaces any earlier one, so going back and forward again does
					// not duplicate machines; names are lowercased.
					_job.MachinesToUse = new List<string>();
					foreach (var machine in _selectedMachines)
					{
						_job.MachinesToUse.Add(machine.NetworkName.ToLower());
					}

					// Without email support the notification step is skipped and the job gets
					// default NotificationSettings before scheduling.
					if (_displaySmtp)
					{
						_state = ScheduleTestListWizardState.Notification;
						OpenNotificationControl();
					}
					else
					{
						_job.Notification = new Telerik.TestStudio.Shared.Communication.Transports.NotificationSettings();
						ScheduleUpdateRun();
					}

					break;
				case ScheduleTestListWizardState.Notification:
					_job = data[0] as Telerik.TestStudio.Shared.Communication.Transports.Job;
					ScheduleUpdateRun();
					break;
			}
		}

		/// <summary>
		/// The index never drops below zero; at zero, _displayTestLists turns on so the step count
		/// and Back button then include the selector. The TestLists state has no case, so nothing
		/// reopens from there.
		/// </summary>
		internal void Back(UserControl toClose)
		{
			toClose.ParentOfType<Window>().Close();

			if (this._stepIndex > 0)
			{
				_stepIndex--;
			}
			else {
				this._displayTestLists = true;
			}

			switch (this._state)
			{
				case ScheduleTestListWizardState.StartTimeRecurring:
					this._state = ScheduleTestListWizardState.TestLists;
					this.OpenTestListSelector(_testListNodes);
					break;
				case ScheduleTestListWizardState.Machines:
					this._state = ScheduleTestListWizardState.StartTimeRecurring;
					this.OpenStartTimeRecurringControl();
					break;
				case ScheduleTestListWizardState.Notification:
					this._state = ScheduleTestListWizardState.Machines;
					this.OpenRunMachinesControl();
					break;
			}
		}

		private void OpenTestListSelector(ObservableCollection<TestListNode> testListNodes)
		{
			ScheduleRunTestListsControl stlc = new ScheduleRunTestListsControl();
			stlc.Initialize(this, testListNodes, _wizardStatus.TestListName);
			ModalWindow.Show(stlc, 400, 350);
		}

		private void OpenStartTimeRecurringControl()
		{
			// Run before showing so the job path reflects the test list chosen in the selector.
			SetJobPath(_job, _wizardStatus);
			ScheduleStartTimeRecurringControl control = new ScheduleStartTimeRecurringControl();
			control.Initialize(this, _job, _recurrenceViewModel);
			control.BackButtonEnabled = _displayTestLists;
			ModalWindow.Show(control, 550, 510);
		}

		internal void OpenRunMachinesControl()
		{
			ScheduleRunMachinesControl control = new ScheduleRunMachinesControl();
			control.Initialize(this, _job, _selectedMachines);
			ModalWindow.Show(control, 810, 500);
		}

		internal void OpenNotificationControl()
		{
			ScheduleRunNotificationControl stlc = new ScheduleRunNotificationControl(this, _job);
			ModalWindow.Show(stlc, 900, 740);
		}


		/// <summary>
		/// Only recurring schedules whose start is already past are checked; a one-off time in the
		/// past returns true. Occurrences from TimeToRun onward are walked until one falls after
		/// UtcNow; if none does, a warning is shown and false is returned.
		/// </summary>
		internal static bool ValidatePendingStartTime(Telerik.TestStudio.Shared.Communication.Transports.Schedule schedule)
		{
			// Validate pending start
			if (((schedule.TimeToRun < DateTime.UtcNow) && schedule.IsRecurring))
			{
				RecurrencePattern recurrencePattern = SchedulingRecurrenceViewModel.CreatePatternByRunSchedule(schedule);
				bool foundTimeInFuture = false;
				foreach (DateTime val in recurrencePattern.GetOccurrences(schedule.TimeToRun, schedule.TimeToRun, DateTime.MaxValue)) {
					if (val > DateTime.UtcNow) {
						foundTimeInFuture = true;
						break;
					}
				}

				if (!foundTimeInFuture)
				{
					MessageBoxes.ShowWarningDialog("The TestList is now scheduled in the past. Please go back and select correct date/time for scheduling.");
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns false after showing a dialog when the server has no storage URI or the lookup
		/// throws; otherwise uploads through UploadToCloudCommand, passing testListId, and returns
		/// true.
		/// </summary>
		private async Task<bool> UploadProjectFilesAsync(string testListId, bool useSourceControlVersion)
		{
			Uri storageUri = null;
			try
			{
				storageUri = await Communicator.SchedulingServer.GetStorageServiceUriAsync();
				if (storageUri == null)
				{
					MessageBoxes.ShowWarningDialog("Cannot schedule a remote test until the scheduling service is configured with a storage service.");
					return false;
				}
			}
			catch (Telerik.TestStudio.Shared.Communication.Exceptions.StorageNotReachableException snre)
			{
				string errorMessage = string.Format("Schedule Server at {0} is reporting that it cannot communicate with storage at {1}", Communicator.SchedulingServer.Uri, snre.StorageUri);
				MessageBoxes.ShowErrorDialog(errorMessage);
				TraceInfo.Execution.WriteException(snre, errorMessage);
				return false;
			}
			catch (Exception ex)
			{
				TraceInfo.TestStudio.WriteException(ex, "Error trying to aquire storage service uri");
				MessageBoxes.ShowWarningDialog("Error trying to aquire storage service uri");
				return false;
			}

            UploadToCloudCommand uploadToCloudCommand = UploadToCloudCommand.CreateCommand(Orchestrator.Current.Project.ProjectHost, storageUri);
			await uploadToCloudCommand.ExecuteAsync(testListId, useSourceControlVersion);

			return true;
		}

		/// <summary>
		/// The caller's dispatcher is captured before the work moves to the thread pool so the
		/// results view can be switched on the UI thread.
		/// </summary>
		private async void ScheduleUpdateRun()
		{
			string error = string.Empty;
			Dispatcher dispatcherToMarshallTo = Dispatcher.CurrentDispatcher;

			// Kept before ModifyJobForTFS, which can rewrite the path to "<name>.aiilist"; the
			// upload uses this earlier value, e.g. the test list id that SetJobPath set for a
			// remote server.
			string unmodifiedJobPath = _job.Path;
			ModifyJobForTFS(_job);

			// Not awaited: the method returns, and the analytics event below is tracked before the
			// server call completes.
			Task.Run(async () =>
			{
				// Files are uploaded for updates and for path types served from server storage; a
				// failed upload returns here without queuing.
				if (updateRun || _job.PathType.In(Telerik.TestStudio.Shared.Communication.Transports.PathType.SchedulingService, Telerik.TestStudio.Shared.Communication.Transports.PathType.TfsWorkspaceMappedToNetworkPath))
				{
					if (!await UploadProjectFilesAsync(unmodifiedJobPath, _job.ProjectInfo.UseSourceControlVersion))
					{
						return;
					}
				}

				try
				{
					if (!this.updateRun)
					{
						Guid? jobId = await Communicator.SchedulingServer.QueueJobRun(this._job);

						// A null id from QueueJobRun is treated as failure.
						if (jobId == null)
						{
							MessageBoxes.ShowErrorDialog("Scheduling test list failed internally due to unhandled error!");
						}
						else
						{
							MetricsMap.IncrementGeneralValue("TestLists.NumOfScheduledRuns", 1);

							_job.Id = jobId.Value; // We need to save job ID, so that we can later modify the scheduled job.
							dispatcherToMarshallTo.BeginInvoke((Action)(() =>
							{
								this._host.UIInteraction.SwitchUIContext(UIWindowsContext.Results);
							}));
						}
					}
					else
					{
						Guid? updateResult = await Communicator.SchedulingServer.UpdateJobRun(this._job);

						// The update counts as successful when any id comes back.
						bool success = updateResult.HasValue;

						if (success)
						{
							MessageBox.Show("Scheduled run updated!");
							if (_viewer != null)
							{
								_viewer.Dispatcher.BeginInvoke((Action)(() =>
								{
									this._viewer.UpdateScheduledAppointment(this._job, this._recurrenceRule);
								}));
							}
						}
						else
						{
							MessageBoxes.ShowErrorDialog("Unable to update scheduled run due to error: " + error);
						}
					}
				}
				catch (Exception ex)
				{
					TraceInfo.Execution.WriteException(ex, "Unable to create scheduled run");
					MessageBoxes.ShowErrorDialog("Unable to schedule test list run due to error: " + ex.Message);
				}
			});
			AnalyticsManager.Instance.TrackEvent("Execution", "Scheduling", "ScheduleRun", 1);
		}

		/// <summary>
		/// Applies only when the source control version is chosen and both server address and
		/// remote path are set; a remote server gets a network-mapped TFS workspace path, a local
		/// one a server-local TFS path.
		/// </summary>
		private void ModifyJobForTFS(Telerik.TestStudio.Shared.Communication.Transports.Job job)
		{
			if (job.ProjectInfo.UseSourceControlVersion && !string.IsNullOrWhiteSpace(job.ProjectInfo.SourceControlServerAddress) &&
				!string.IsNullOrWhiteSpace(job.ProjectInfo.ProjectRemotePath))
			{
				if (_wizardStatus.IsServerRemote)
				{
					job.PathType = Telerik.TestStudio.Shared.Communication.Transports.PathType.TfsWorkspaceMappedToNetworkPath;
				}
				else
				{
					job.PathType = Telerik.TestStudio.Shared.Communication.Transports.PathType.SchedulingServerLocalTfsPath;
				}
				job.Path = _wizardStatus.TestListName + ".aiilist";
				if (job.ProjectInfo.ProjectSourceLocation == null)
				{
					// Filled from the project folder only when the location is missing.
					job.ProjectInfo.ProjectSourceLocation = Orchestrator.Current.Project.GetProjectFolder();
				}
			}
		}

		/// <summary>
		/// A remote server addresses the list by its Id; otherwise a UNC path type with
		/// "&lt;name&gt;.aiilist" is used. launchParams.TestList must be set.
		/// </summary>
		private void SetJobPath(Telerik.TestStudio.Shared.Communication.Transports.Job job, ScheduleTestListWizardStatus launchParams)
		{
			job.TestList = launchParams.TestListName;
			job.TestListId = launchParams.TestList.Id;
			if (launchParams.IsServerRemote)
			{
				job.PathType = Telerik.TestStudio.Shared.Communication.Transports.PathType.SchedulingService;
				job.Path = launchParams.TestList.Id.ToString();
			}
			else
			{
				job.PathType = Telerik.TestStudio.Shared.Communication.Transports.PathType.NetworkUNC;
				job.Path = launchParams.TestListName + ".aiilist";
			}
		}
	}
}
