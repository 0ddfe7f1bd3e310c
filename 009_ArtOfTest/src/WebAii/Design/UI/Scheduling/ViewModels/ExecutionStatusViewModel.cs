/*
 * Polls the scheduling server in a background loop and publishes what it finds as bindable
 * properties: whether the scheduling server is reachable, the storage server's status, both
 * servers' versions compared with the local assembly version, and one status entry per drone with
 * its running tests. The constructor sets the initial values and then starts polling. StartPolling
 * replaces any earlier loop, and StopPolling or Dispose cancels it through the shared token
 * source. Each property and collection change goes through InvokeOnUIThread, while server calls
 * run on the background task. Per-machine refresh tasks are remembered across passes, so a slow
 * drone refresh is not started twice.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using ArtOfTest.WebAii.Design.UI.Scheduling.Models;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Shared.Storage;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI.Scheduling.ViewModels
{
    public class ExecutionStatusViewModel : ViewModelBase
    {
        /// <summary>
        /// Read once from the executing assembly and compared with both server versions; the null
        /// checks in the comparisons still allow for it being null.
        /// </summary>
        private readonly ServiceVersion localTestStudioVersion;
        /// <summary>
        /// Stays null until the loop has fetched it; once set it is never fetched again, because
        /// the loop only asks while it is null.
        /// </summary>
        private ServiceVersion schedulingServerVersion;
        private ServiceVersion storageServerVersion;

        /// <summary>
        /// Belongs to the loop that is running now; it is replaced by each StartPolling call and is
        /// null once polling has stopped.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;

        private StorageServerStatus storageServerStatus;
        private string schedulingServerUri;
        private MachineState schedulingServerStatus;

        /// <summary>
        /// StorageServerStatus and DroneStatuses must be created before StartPolling, because the
        /// loop changes both in place and would fail on null.
        /// </summary>
        public ExecutionStatusViewModel()
        {
            DroneStatuses = new ObservableCollection<DroneStatusViewModel>();
            StorageServerStatus = new StorageServerStatus();
            SchedulingServerUri = Communicator.SchedulingServer?.Uri?.ToString();
            // Falls back to false when there is no current orchestrator or no active settings,
            // just as the URI above becomes null when no scheduling server or URI exists.
            IsSchedulingRemote = Orchestrator.Current?.ActiveSettings?.IsScheduleServerRemote ?? false;

            localTestStudioVersion = new ServiceVersion(Assembly.GetExecutingAssembly().GetName().Version);

            // Started without waiting for it, and it runs alongside the first polling pass.
            InitializeDronesDialogMatchAssemblyInfo();
            StartPolling();
        }

        public ObservableCollection<DroneStatusViewModel> DroneStatuses { get; set; }

        public StorageServerStatus StorageServerStatus
        {
            get { return storageServerStatus; }
            // Unlike the other setters this one always raises the change event, so assigning a
            // newly fetched status object always refreshes bindings.
            private set
            {
                storageServerStatus = value;
                OnPropertyChanged(nameof(StorageServerStatus));
            }
        }

        public ServiceVersion StorageServerVersion
        {
            get { return storageServerVersion; }
            private set
            {
                if (storageServerVersion != value)
                {
                    storageServerVersion = value;
                    OnPropertyChanged(nameof(StorageServerVersion));
                    // The mismatch flag depends on this value, so its change is raised here as
                    // well.
                    OnPropertyChanged(nameof(IsStorageServerVersionDifferent));
                }
            }
        }

        public bool IsStorageServerVersionDifferent
        {
            // False while either version is unknown, so no mismatch is shown before the first
            // successful fetch.
            get { return localTestStudioVersion != null && StorageServerVersion != null && localTestStudioVersion != StorageServerVersion; }
        }

        public string SchedulingServerUri
        {
            get { return schedulingServerUri; }
            private set
            {
                if (schedulingServerUri != value)
                {
                    schedulingServerUri = value;
                    OnPropertyChanged(nameof(SchedulingServerUri));
                }
            }
        }

        public MachineState SchedulingServerStatus
        {
            get { return schedulingServerStatus; }
            private set
            {
                if (schedulingServerStatus != value)
                {
                    schedulingServerStatus = value;
                    OnPropertyChanged(nameof(SchedulingServerStatus));
                }
            }
        }

        public ServiceVersion SchedulingServerVersion
        {
            get { return schedulingServerVersion; }
            private set
            {
                if (schedulingServerVersion != value)
                {
                    schedulingServerVersion = value;
                    OnPropertyChanged(nameof(SchedulingServerVersion));
                    OnPropertyChanged(nameof(IsSchedulingServerVersionDifferent));
                }
            }
        }

        public bool IsSchedulingServerVersionDifferent
        {
            get { return localTestStudioVersion != null && SchedulingServerVersion != null && localTestStudioVersion != SchedulingServerVersion; }
        }

        public bool IsSchedulingRemote { get; private set; }

        public void StartPolling()
        {
            // Cancels the earlier loop's token first, so that loop leaves at its next cancellation
            // check instead of running alongside the new one.
            StopPolling();

            cancellationTokenSource = new CancellationTokenSource();

            // Captured in a local so the loop keeps its own token even after StopPolling nulls the
            // field or a later StartPolling replaces it.
            var cancellationToken = cancellationTokenSource.Token;
            Task.Run(async () => await GetStatusAsync(cancellationToken).ConfigureAwait(false));
        }

        public void StopPolling()
        {
            // A second call does nothing, because the field is nulled after the first.
            if (cancellationTokenSource != null)
            {
                cancellationTokenSource.Cancel();
                cancellationTokenSource.Dispose();
                cancellationTokenSource = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Ending the loop here stops it from writing to a disposed view model.
                StopPolling();
            }

            base.Dispose(disposing);
        }

        private void InitializeDronesDialogMatchAssemblyInfo()
        {
            // Not awaited; the continuation runs only when the refresh faults and reports the
            // exception.
            Task.Run(async () => await Communicator.SchedulingServer.RefreshAllMachinesDialogMatchAssemblyInfoAsync().ConfigureAwait(false))
                .ContinueWith(t => TraceInfo.TestStudio.ReportException(t.Exception), CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.Default);
        }

        private async Task GetStatusAsync(CancellationToken token)
        {
            // Outlives single passes: each machine name maps to its latest refresh task, which the
            // drone loop below checks.
            var droneTasks = new Dictionary<string, Task>();
            while (!token.IsCancellationRequested)
            {
                try
                {
                    // The return inside this lambda only ends the lambda, so the rest of the pass
                    // still runs even when the channel is closed.
                    InvokeOnUIThread(() =>
                    {
                        if (Communicator.IsSchedulingServiceChannelOpen)
                        {
                            SchedulingServerStatus = MachineState.Alive;
                            return;
                        }

                        SchedulingServerStatus = MachineState.Unreachable;
                        StorageServerStatus.Status = MachineState.Dead;
                        StorageServerStatus.DatabaseStatus = DatabaseStatus.Offline;
                        OnPropertyChanged(() => StorageServerStatus);

                        // Clearing here is the only place drone entries are removed; while the
                        // server is reachable, machines that drop out of the list stay shown.
                        DroneStatuses.Clear();
                    });

                    if (SchedulingServerVersion == null)
                    {
                        // The as cast gives null for a result of any other type, and the version
                        // is then asked for again on the next pass.
                        var schedVersion = await Communicator.SchedulingServer.GetVersion() as ServiceVersion;
                        if (schedVersion != null)
                        {
                            InvokeOnUIThread(() => SchedulingServerVersion = schedVersion);
                        }
                    }

                    if (StorageServerVersion == null)
                    {
                        var storageVersion = await Communicator.SchedulingServer.GetStorageServiceVersionAsync();
                        if (storageVersion != null)
                        {
                            InvokeOnUIThread(() => StorageServerVersion = storageVersion);
                        }
                    }

                    // The three requests are awaited one after another, so each pass waits for all
                    // of them before anything is shown.
                    var drones = await Communicator.SchedulingServer.GetAllDronesAsync();
                    var jobRuns = await Communicator.SchedulingServer.GetJobRunsAsync();
                    var storageStatus = await Communicator.SchedulingServer.GetStorageServiceStatusAsync();

                    // Results that arrive after cancellation are dropped rather than shown on a
                    // stopped view model.
                    if (!token.IsCancellationRequested)
                    {
                        InvokeOnUIThread(() =>
                        {
                            if (storageStatus != null)
                            {
                                StorageServerStatus = storageStatus;
                            }
                            else
                            {
                                // With no status returned, the existing object is kept but marked
                                // dead and offline, and the change is raised by hand because its
                                // instance did not change.
                                StorageServerStatus.Status = MachineState.Dead;
                                StorageServerStatus.DatabaseStatus = DatabaseStatus.Offline;
                                OnPropertyChanged("StorageServerStatus");
                            }
                        });
                    }

                    if (drones != null && !token.IsCancellationRequested)
                    {
                        foreach (var drone in drones.Values)
                        {
                            Task task;
                            // A new refresh starts only when none is recorded for this machine or
                            // the recorded one has finished. The dictionary entry is replaced with
                            // each new refresh, so a still-running refresh is never duplicated.
                            if (!droneTasks.TryGetValue(drone.Details.MachineName, out task) || task.IsCompleted)
                            {
                                // Not awaited here, so this task runs on while the loop goes on to
                                // the delay and the next pass.
                                task = GetDroneStatusAsync(drone, jobRuns, token);
                                droneTasks[drone.Details.MachineName] = task;
                            }
                        }

                        Task.WhenAny(droneTasks.Values);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in a pass is logged and the loop carries on with the next pass
                    // after the delay.
                    TraceInfo.Execution.WriteException(ex, "Error trying to populate drone status collection.");
                }

                // The delay takes no token, so after StopPolling the loop runs out this wait and
                // then exits at the while check.
                await Task.Delay(5000);
            }
        }

        /// <summary>
        /// Browsers are refreshed only for Alive or Busy drones; other states keep whatever
        /// browser list the details already carry.
        /// </summary>
        private async Task GetDroneStatusAsync(DroneStatus drone, IDictionary<Guid, TestListExecutionStatus> jobRuns, CancellationToken iterationToken)
        {
            if (drone.State == MachineState.Alive || drone.State == MachineState.Busy)
            {
                var details = drone.Details;
                details.InstalledBrowsers = await Communicator.SchedulingServer.GetRefreshedMachineBrowsersStatusAsync(drone.Details.MachineName);
            }

            // The token passed in is the polling loop's token, so a stop during the browser
            // request drops the rest of the work.
            if (iterationToken.IsCancellationRequested) return;

            // OutOfSync drones are neither added nor updated, so an entry that already exists
            // keeps its last shown state.
            if (drone.State != MachineState.OutOfSync)
            {
                Dictionary<string, TestExecutionStatus> droneRunningTests = null;

                foreach (var run in jobRuns
                    .Where(run => run.Value.MachineProcessesUsed.ContainsKey(drone.Details.MachineName))
                    .Select(run => run.Value))
                {
                    foreach (var status in run.Tests)
                    {
                        if (status.MachineProcessesUsed.ContainsKey(drone.Details.MachineName) && status.IsRunning)
                        {
                            // Created lazily, so it stays null when this machine runs no tests,
                            // and the view model constructor below receives null.
                            if (droneRunningTests == null) droneRunningTests = new Dictionary<string, TestExecutionStatus>();

                            // Only the first running test found per test list is kept; if list A
                            // has two tests running on this machine, the one earlier in run.Tests
                            // wins, and a second run with the same list name adds nothing.
                            if (!droneRunningTests.ContainsKey(run.TestListName))
                            {
                                droneRunningTests.Add(run.TestListName, status);
                            }
                        }
                    }
                }

                if (iterationToken.IsCancellationRequested) return;

                InvokeOnUIThread(() =>
                {
                    // Entries are matched by machine name, so one drone always maps to a single
                    // view model across passes.
                    var dsvm = DroneStatuses.FirstOrDefault(d => d.MachineName == drone.Details.MachineName);
                    if (dsvm == null)
                    {
                        var newStatus = new DroneStatusViewModel(drone, droneRunningTests);
                        DroneStatuses.Add(newStatus);
                    }
                    else
                    {
                        // The existing collection is cleared and refilled rather than replaced, so
                        // bindings to RunningTests keep the same instance.
                        dsvm.RunningTests.Clear();
                        if (droneRunningTests != null)
                        {
                            dsvm.RunningTests.AddRange(droneRunningTests);
                        }

                        dsvm.DroneStatus = drone;
                    }
                });
            }
        }
    }
}
