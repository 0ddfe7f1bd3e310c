/*
 * Backs a results viewer control by resolving its scheduler selection, polling the scheduling
 * server until running job runs finish and then reloading results on the control's dispatcher, and
 * exposing upload and export commands that delegate to the parent control. One cancellation source
 * is shared between polls: each StartPollingForFinishedRuns call cancels the previous one before
 * starting its own loop, which checks every 3 seconds.
 */
using static ArtOfTest.WebAii.Design.Execution.Scheduling.Communicator;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Repository.Commands;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;

namespace ArtOfTest.WebAii.Design.UI
{
    public class ResultsViewerControlViewModel : ViewModelBase
    {
        private readonly ResultsViewerControl _parent;
        private readonly IUIProject _host;
        private CancellationTokenSource cancelTokenSource;
        
        /// <summary>
        /// A directly selected FixedIdAppointment is returned as is; a selected Occurrence is
        /// resolved through its Appointment; any other selection gives null.
        /// </summary>
        internal FixedIdAppointment SelectedAppointment => _parent.Scheduler.SelectedAppointment as FixedIdAppointment ?? (_parent.Scheduler.SelectedAppointment as Occurrence)?.Appointment as FixedIdAppointment;

        public ICommand UploadToStorageCommand { get; private set; }

        public ResultsViewerControlViewModel(ResultsViewerControl parent, IUIProject host)
        {
            _parent = parent;
            _host = host;
        }

        /// <summary>
        /// Callers cannot await this async void method, so failures are caught and traced inside
        /// it.
        /// </summary>
        public async void StartPollingForFinishedRuns()
        {
            // Cancels any poll still running, so that only the newest loop keeps working.
            ResetPollingTokenSource();
            cancelTokenSource = new CancellationTokenSource();
            var token = cancelTokenSource.Token;

            try
            {
                // If nothing is running when polling starts, the loop body never runs and no
                // reload happens.
                var hasRunningJobs = await SchedulingServer.HasJobRunsAsync();

                while (hasRunningJobs && !token.IsCancellationRequested)
                {
                    // The delay is not tied to the token, so a cancelled poll can wait up to 3
                    // seconds before it notices.
                    await Task.Delay(3000);
                    if (!token.IsCancellationRequested)
                    {
                        hasRunningJobs = await SchedulingServer.HasJobRunsAsync();
                    }

                    // The reload fires in the iteration where the server first reports no runs,
                    // and the loop then ends because hasRunningJobs is false.
                    if (!hasRunningJobs && !token.IsCancellationRequested)
                    {
                        // ReloadResultsAsync only queues work on the dispatcher, so this task
                        // finishes once the reload is queued, not once it has run.
                        await Task.Run(() =>
                        {
                            ReloadResultsAsync();
                        }, token);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.WriteException(ex);
                // Cancels and releases the source on error, so a later call starts from a clean
                // state.
                ResetPollingTokenSource();
            }
        }

        /// <summary>
        /// The source is cancelled before it is disposed so that a loop holding its token sees the
        /// request; setting it to null makes a repeat call do nothing.
        /// </summary>
        private void ResetPollingTokenSource()
        {
            if (cancelTokenSource != null)
            {
                cancelTokenSource.Cancel();
                cancelTokenSource.Dispose();
                cancelTokenSource = null;
            }
        }

        private void ReloadResultsAsync()
        {
            // Queues ReloadResults on the control's UI thread without waiting for it, since it is
            // called from a thread-pool task.
            _parent.Dispatcher.InvokeAsync(_parent.ReloadResults);
        }

        /// <summary>
        /// A null URI makes the parent control show its storage error, and the command is still
        /// created after that.
        /// </summary>
        public void CreateUploadToCloudCommand(Uri storageServiceUri)
        {
            if (storageServiceUri == null)
            {
                _parent.ShowStorageServiceError();
            }

            UploadToStorageCommand = UploadToCloudCommand.CreateCommand(_host, storageServiceUri);
        }

        #region Export To

        /// <summary>
        /// Both export commands share one handler, so the format comes from the command parameter,
        /// which must be a string naming a FileFormat member, and not from which command ran.
        /// </summary>
        public CommandHandler ExportToHtmlCommand => exportToHtmlCommand ?? (exportToHtmlCommand = new CommandHandler(ExportToFileFormat, CanExportToFileFormat));

        public CommandHandler ExportToXmlCommand => exportToXmlCommand ?? (exportToXmlCommand = new CommandHandler(ExportToFileFormat, CanExportToFileFormat));

        private void ExportToFileFormat(object param)
        {
            // Enum.Parse throws when the name is unknown or when the parameter is not a string and
            // so becomes null.
            _parent.ExportToFileFormat((FileFormat)Enum.Parse(typeof(FileFormat), param as string));
        }

        /// <summary>
        /// The parameter is ignored, so both export commands are enabled or disabled together by
        /// the parent control.
        /// </summary>
        private bool CanExportToFileFormat(object param)
        {
            return _parent.CanExportToFileFormat();
        }

        CommandHandler exportToHtmlCommand;
        CommandHandler exportToXmlCommand;
        #endregion

    }
}
