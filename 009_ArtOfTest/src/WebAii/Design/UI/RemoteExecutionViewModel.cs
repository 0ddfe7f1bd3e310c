using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The remote run of a test list (written from RemoteExecutionView and the test lists explorer that opens it): the
    /// machines the execution manager has available, with their browsers, and the run sent to the chosen ones. A
    /// distributed run is one job over all of them, which share its tests; otherwise each machine gets a job of its own
    /// and runs the whole list.
    /// </summary>
    public class RemoteExecutionViewModel : ViewModelBase
    {
        private string testList;
        private bool isDistributed;

        public RemoteExecutionViewModel(TestList list)
        {
            this.List = list;
            this.Machines = new ObservableCollection<MachineInfoViewModel>();
            this.ExecutingMachines = new ObservableCollection<MachineInfoViewModel>();
        }

        public TestList List { get; private set; }

        /// <summary>
        /// The view's dispatcher, which the machines are added on.
        /// </summary>
        public Dispatcher Dispatcher { get; set; }

        /// <summary>
        /// The name of the test list shown.
        /// </summary>
        public string TestList
        {
            get
            {
                return this.testList;
            }
            set
            {
                if (this.testList != value)
                {
                    this.testList = value;
                    this.OnPropertyChanged("TestList");
                }
            }
        }

        public bool IsDistributed
        {
            get
            {
                return this.isDistributed;
            }
            set
            {
                if (this.isDistributed != value)
                {
                    this.isDistributed = value;
                    this.OnPropertyChanged("IsDistributed");
                }
            }
        }

        public ObservableCollection<MachineInfoViewModel> Machines { get; private set; }

        /// <summary>
        /// The machines the run is sent to.
        /// </summary>
        public ObservableCollection<MachineInfoViewModel> ExecutingMachines { get; private set; }

        /// <summary>
        /// Asks the execution manager for its available machines and their browsers; a failure leaves the list empty.
        /// </summary>
        public async void LoadMachines()
        {
            try
            {
                var server = Communicator.SchedulingServer;
                if (server == null)
                {
                    TraceInfo.Execution.WriteLine("Scheduling service is not setup; no machines to run on");
                    return;
                }

                IDictionary<string, DroneStatus> drones = await server.GetAvailableDronesAsync();
                IDictionary<string, IEnumerable<BrowserInformationTransport>> browsers = await server.GetRefreshedAllMachinesBrowsersStatusAsync();
                List<MachineInfoViewModel> machines = new List<MachineInfoViewModel>();
                foreach (string name in drones.Keys)
                {
                    IEnumerable<BrowserInformationTransport> installed;
                    browsers.TryGetValue(name, out installed);
                    machines.Add(new MachineInfoViewModel(name, BrowserInformation.FromTransport(installed)));
                }

                this.Dispatcher.BeginInvoke((Action)(() => this.Machines.AddRange(machines)));
            }
            catch (Exception ex)
            {
                TraceInfo.Execution.WriteException(ex, "Unable to get the machines of the scheduling service");
            }
        }

        /// <summary>
        /// Queues the test list to run now on the executing machines; false, after telling the user, when the execution
        /// manager refuses it or cannot be reached.
        /// </summary>
        public async Task<bool> SendRun()
        {
            IEnumerable<List<string>> machineSets = this.IsDistributed
                ? new[] { this.ExecutingMachines.Select(m => m.Name.ToLower()).ToList() }
                : this.ExecutingMachines.Select(m => new List<string> { m.Name.ToLower() });
            try
            {
                foreach (List<string> machines in machineSets)
                {
                    Job job = this.CreateJob();
                    job.MachinesToUse = machines;
                    if (await Communicator.SchedulingServer.QueueJobRun(job) == null)
                    {
                        MessageBoxes.ShowErrorDialog("Running the test list remotely failed internally due to unhandled error!");
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                TraceInfo.Execution.WriteException(ex, "Unable to run test list remotely");
                MessageBoxes.ShowErrorDialog("Unable to run test list remotely due to error: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// A job of the test list that runs now, addressed as the scheduling wizard addresses it: by its id on a remote
        /// server, else by its .aiilist file name.
        /// </summary>
        private Job CreateJob()
        {
            var settings = Orchestrator.Current.ActiveSettings;
            Job job = new Job
            {
                TestList = this.List.TestListName,
                TestListId = this.List.Id,
                Schedule = new Schedule { TimeToRun = DateTime.UtcNow },
                Notification = new NotificationSettings(),
                ProjectInfo = new ProjectInfo
                {
                    ProjectId = settings.ProjectGuid,
                    ProjectSourceLocation = Orchestrator.Current.Project.ProjectFullPath,
                    SchedulingServerUri = settings.ScheduleServerUrl,
                    UseSourceControlVersion = settings.ScheduledUseTFSVersion
                }
            };
            if (settings.IsScheduleServerRemote)
            {
                job.PathType = PathType.SchedulingService;
                job.Path = this.List.Id.ToString();
            }
            else
            {
                job.PathType = PathType.NetworkUNC;
                job.Path = this.List.TestListName + ".aiilist";
            }

            return job;
        }
    }
}
