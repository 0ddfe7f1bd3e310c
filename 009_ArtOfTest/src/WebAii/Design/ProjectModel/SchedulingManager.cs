using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.Scheduling;
using ArtOfTest.WebAii.Design.UI.Scheduling.Models;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// The host's view of the scheduling server (StandaloneHost.SchedulingManager): whether the communicator's channel to
    /// the server is open, and a change of that state as the communicator connects or finds the server down.
    /// </summary>
    public class SchedulingManager
    {
        public SchedulingManager()
        {
            Communicator.Connected += (sender, e) => OnConnectionStateChanged();
            Communicator.ServerDown += (sender, e) => OnConnectionStateChanged();
        }

        /// <summary>
        /// Raised when the channel to the scheduling server opens or the server goes down.
        /// </summary>
        public event Action ConnectionStateChanged;

        public bool IsConnectedToServer
        {
            get { return Communicator.IsSchedulingServiceChannelOpen; }
        }

        /// <summary>
        /// Whether the open project's scheduling server is a remote one (its settings say so).
        /// </summary>
        public bool IsServerRemote
        {
            get { return Orchestrator.Current != null && Orchestrator.Current.ActiveSettings != null && Orchestrator.Current.ActiveSettings.IsScheduleServerRemote; }
        }

        /// <summary>
        /// Shows the scheduling server's runs and machines (the execution status, whose runs the user can stop).
        /// </summary>
        public void ShowRunResultManager()
        {
            Telerik.TestStudio.BaseUI.UI.ModalWindow.Show(new ExecutionManagerModal());
        }

        /// <summary>
        /// Shows the open project's scheduling server settings (the project explorer's Connect command); OK keeps them
        /// (RegisterProjectSettings).
        /// </summary>
        public void ConnectProjectForScheduling(ProjectExplorerController controller)
        {
            var control = new ConnectProjectToServerControl();
            control.Initialize(controller.Host, controller);
            Telerik.TestStudio.BaseUI.UI.ModalWindow.Show(control);
        }

        /// <summary>
        /// Schedules a new run of the given test list, or of lists the user picks among the open project's, through the
        /// scheduling wizard (starting now unless the user sets another time).
        /// </summary>
        public void ScheduleTestList(TestList testList = null)
        {
            StandaloneHost host = Orchestrator.Current.UIProject as StandaloneHost;
            if (host == null || host.SelectedProject == null)
            {
                return;
            }

            new ScheduleTestListWizard(host).Launch(null,
                new System.Collections.ObjectModel.ObservableCollection<TestListNode>(host.SelectedProject.RootNode.TestLists.TestListNodes),
                testList, DateTime.Now);
        }

        /// <summary>
        /// Keeps the chosen scheduling server in the open project's settings (its address, whether it is remote, and
        /// whether the server runs the project's source-controlled version), writes them and connects to the server.
        /// </summary>
        public void RegisterProjectSettings(ConnectToServerViewModel viewModel)
        {
            Project project = Orchestrator.Current.Project;
            UserSettings settings = project.UserSettings;
            settings.ScheduleServerUrl = viewModel.IsServerLocal ? Communicator.DefaultServiceUrl : viewModel.ConnectClientToServerViewModel.ServerUrl;
            settings.IsScheduleServerRemote = viewModel.IsServerRemote;
            settings.ScheduledUseTFSVersion = viewModel.Settings.ScheduledUseTFSVersion;
            new FileHandler<UserSettings>().SaveToDisk(Path.Combine(project.ProjectFullPath, UserSettings.SETTINGS_FILENAME), settings);
            Communicator.RefreshSchedulingServerAsync().ContinueWith(t => OnConnectionStateChanged());
        }

        /// <summary>
        /// The scheduled runs of a test list on the scheduling server take the list as it is now (after a check-in):
        /// each of its jobs is sent to the server again. Nothing is sent when no server is connected.
        /// </summary>
        public async Task UpdateScheduledRunsForTestListAsync(TestList testList)
        {
            if (!IsConnectedToServer || Orchestrator.Current == null || Orchestrator.Current.ActiveSettings == null)
            {
                return;
            }

            var channel = await Communicator.OpenChannelAsync(Orchestrator.Current.ActiveSettings.ScheduleServerUrl);
            if (channel == null)
            {
                return;
            }

            foreach (var job in (await channel.GetJobsAsync()).Where(j => j.TestListId == testList.Id).ToList())
            {
                job.TestList = testList.TestListName;
                await channel.UpdateJobRun(job);
            }
        }

        private void OnConnectionStateChanged()
        {
            ConnectionStateChanged?.Invoke();
        }
    }
}
