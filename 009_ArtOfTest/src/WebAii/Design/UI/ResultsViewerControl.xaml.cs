using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Repository;
using Telerik.TestStudio.Analytics;
using ArtOfTest.WebAii.Design.UI.Scheduling;
using Autofac;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Interfaces.Storage.Cloud;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Shared.Storage;
using Telerik.TestStudio.Shared.Storage.Cloud;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The results viewer (declared in no file of the first commit; written from its callers: the results view, the
    /// scheduling wizard and its start-time page, the results viewer's view model, the test results model and the test
    /// explorer's manual results): the open project's test list runs (its results folder, with the scheduling server's
    /// stored results when it is remote) and its scheduled runs on the suite's calendar (part 053's RadScheduleView:
    /// day, week, month and timeline views, index 0 to 3). A run is selected, opened (double-click), deleted, exported
    /// (TRX, HTML, XML), e-mailed, published to the scheduling server or to a build server; a scheduled run is edited
    /// through the scheduling wizard.
    /// </summary>
    public partial class ResultsViewerControl : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        private readonly ObservableCollection<FixedIdAppointment> appointments = new ObservableCollection<FixedIdAppointment>();
        private StandaloneHost host;
        private RunResultNode selectedResult;
        private bool areResultsLoading;

        public ResultsViewerControl()
        {
            InitializeComponent();
            Scheduler.AppointmentsSource = appointments;
        }

        /// <summary>
        /// The results viewer program's form (part 082): created on its host and initialized at once.
        /// </summary>
        public ResultsViewerControl(StandaloneHost host)
            : this()
        {
            Initialize(host);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when a run is double-clicked on the calendar (the results view opens it beside the calendar).
        /// </summary>
        public event EventHandler<RunResultNodeEventArgs> RunResultDoubleClicked;

        /// <summary>
        /// Raised when the calendar changes its view (day, week, month, timeline).
        /// </summary>
        public event EventHandler SchedulerActiveViewChanged;

        internal ResultsViewerControlViewModel ViewModel { get; private set; }

        /// <summary>
        /// The selected run, null when a scheduled run or nothing is selected. Setting it selects the run's appointment.
        /// </summary>
        internal RunResultNode SelectedResult
        {
            get { return selectedResult; }
            set
            {
                if (selectedResult == value)
                {
                    return;
                }

                selectedResult = value;
                FixedIdAppointment appointment = appointments.FirstOrDefault(a => value != null && a.ResultNode == value);
                if (appointment != null && Scheduler.SelectedAppointment != appointment)
                {
                    Scheduler.SelectedAppointment = appointment;
                }

                OnPropertyChanged("SelectedResult");
            }
        }

        /// <summary>
        /// Whether the calendar shows any run.
        /// </summary>
        internal bool HasResults
        {
            get { return appointments.Any(a => a.ResultNode != null); }
        }

        /// <summary>
        /// Whether the results are being read.
        /// </summary>
        internal bool AreResultsLoading
        {
            get { return areResultsLoading; }
            private set
            {
                areResultsLoading = value;
                busyInd.IsBusy = value;
                OnPropertyChanged("AreResultsLoading");
            }
        }

        /// <summary>
        /// The dates the calendar shows, as its header names them.
        /// </summary>
        internal string VisibleRangeText
        {
            get { return Scheduler.CurrentVisibleRangeText; }
        }

        /// <summary>
        /// Takes the host: the viewer becomes the host's results viewer, follows the project's opening and closing and
        /// the results deleted or changed elsewhere, and reads the open project's results.
        /// </summary>
        public void Initialize(StandaloneHost host)
        {
            this.host = host;
            host.ResultViewer = this;
            ViewModel = new ResultsViewerControlViewModel(this, host);
            DataContext = ViewModel;

            host.ProjectOpened += (sender, e) => ReloadResults();
            host.ProjectClosed += (sender, e) => ClearView();
            host.RunResultDeleted += HostRunResultDeleted;
            host.RunResultChanged += HostRunResultChanged;

            Scheduler.AppointmentSelectionChanged += (sender, e) => UpdateSelectedResult();
            Scheduler.MouseDoubleClick += SchedulerMouseDoubleClick;
            DependencyPropertyDescriptor.FromProperty(RadScheduleView.ActiveViewDefinitionIndexProperty, typeof(RadScheduleView))
                .AddValueChanged(Scheduler, (sender, e) => SchedulerActiveViewChanged?.Invoke(Scheduler, EventArgs.Empty));

            if (host.SelectedProject != null)
            {
                ReloadResults();
            }
        }

        /// <summary>
        /// Unselects the calendar's runs (the IDE's project view, when another of its panes gets the focus).
        /// </summary>
        internal void ClearSelection()
        {
            Scheduler.SelectedAppointments.Clear();
        }

        #region Loading

        /// <summary>
        /// Reads the open project's results again (its results folder; with a remote scheduling server, the results
        /// stored in its storage too) and the project's runs scheduled on the server, and raises the host's
        /// ResultsLoaded.
        /// </summary>
        public void ReloadResults()
        {
            if (host == null || (host.SelectedProject == null && host.ResultViewerNodes == null))
            {
                ClearView();
                return;
            }

            AreResultsLoading = true;
            busyInd.BusyContent = "Loading results...";
            try
            {
                Uri storageUri = null;
                if (host.SelectedProject != null && host.SchedulingManager.IsConnectedToServer && host.SchedulingManager.IsServerRemote)
                {
                    storageUri = GetStorageServiceUri();
                    ViewModel.CreateUploadToCloudCommand(storageUri);
                }

                // A host without a project (the results viewer program) shows the runs it was given.
                List<RunResultNode> nodes = host.SelectedProject == null ? host.ResultViewerNodes.ToList()
                    : host.SelectedProject.RootNode.Results.ReloadResults(DateTime.MinValue, DateTime.MaxValue, storageUri);

                appointments.Clear();
                foreach (RunResultNode node in nodes.Where(n => n.LightRunResult != null))
                {
                    appointments.Add(FixedIdAppointment.FromResult(node));
                }

                foreach (Job job in LoadScheduledJobs())
                {
                    appointments.Add(FixedIdAppointment.FromJob(job));
                }

                SelectedResult = null;
                bool isInitialLoad = !host.AreResultsInitialized;
                host.AreResultsInitialized = true;
                host.FireResultsLoaded(new ResultsLoadedEventArgs(nodes, isInitialLoad));
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.WriteException(ex, "Unable to load the project's results");
                MessageBoxes.ShowErrorDialog("Unable to load the project's results: " + ex.Message);
            }
            finally
            {
                AreResultsLoading = false;
            }
        }

        /// <summary>
        /// Reloads the results once the scheduling server has no run going any more.
        /// </summary>
        public void StartPollingForFinishedRuns()
        {
            ViewModel.StartPollingForFinishedRuns();
        }

        /// <summary>
        /// The remote scheduling server has no storage service: its stored results can't be shown or uploaded.
        /// </summary>
        internal void ShowStorageServiceError()
        {
            MessageBoxes.ShowWarningDialog("The scheduling server is not configured with a storage service: the results stored there can't be shown.");
        }

        /// <summary>
        /// The scheduling server's storage service (null when there is none or it can't be reached).
        /// </summary>
        private static Uri GetStorageServiceUri()
        {
            return Task.Run(() => Communicator.GetStorageServiceUri()).Result;
        }

        /// <summary>
        /// The open project's runs scheduled on the connected scheduling server (none when no server is connected).
        /// </summary>
        private IEnumerable<Job> LoadScheduledJobs()
        {
            if (!host.SchedulingManager.IsConnectedToServer || Orchestrator.Current == null || Orchestrator.Current.ActiveSettings == null)
            {
                return Enumerable.Empty<Job>();
            }

            Guid projectId = Orchestrator.Current.ActiveSettings.ProjectGuid;
            try
            {
                IEnumerable<Job> jobs = Task.Run(async () => await Communicator.SchedulingServer.GetJobsAsync()).Result;
                return (jobs ?? Enumerable.Empty<Job>()).Where(j => j.Schedule != null && j.ProjectInfo != null && j.ProjectInfo.ProjectId == projectId).ToList();
            }
            catch (Exception ex)
            {
                TraceInfo.Execution.WriteException(ex, "Unable to read the scheduled runs");
                return Enumerable.Empty<Job>();
            }
        }

        private void ClearView()
        {
            appointments.Clear();
            SelectedResult = null;
        }

        private void HostRunResultDeleted(object sender, LightRunResultEventArgs e)
        {
            foreach (FixedIdAppointment appointment in appointments.Where(a => a.ResultNode != null && a.ResultNode.Matches(e.LightRunResult)).ToList())
            {
                appointments.Remove(appointment);
                if (appointment.ResultNode == selectedResult)
                {
                    SelectedResult = null;
                }
            }
        }

        /// <summary>
        /// A run changed elsewhere (a manual test's result added to it): its appointment shows it as it is now.
        /// </summary>
        private void HostRunResultChanged(object sender, RunResultNodeEventArgs e)
        {
            FixedIdAppointment old = appointments.FirstOrDefault(a => a.ResultNode != null
                && (a.ResultNode == e.ResultNode || (e.ResultNode.LightRunResult != null && a.Id == e.ResultNode.LightRunResult.Id)));
            if (old != null)
            {
                appointments.Remove(old);
            }

            if (e.ResultNode.LightRunResult != null)
            {
                appointments.Add(FixedIdAppointment.FromResult(e.ResultNode));
            }

            SelectedResult = e.ResultNode;
        }

        #endregion

        #region Selection

        /// <summary>
        /// The selected runs (the selected scheduled runs are left out).
        /// </summary>
        internal IList<RunResultNode> GetSelectedResultNodes()
        {
            return Scheduler.SelectedAppointments.Select(AsFixedIdAppointment)
                .Where(a => a != null && a.ResultNode != null)
                .Select(a => a.ResultNode)
                .Distinct()
                .ToList();
        }

        private static FixedIdAppointment AsFixedIdAppointment(IOccurrence occurrence)
        {
            return occurrence as FixedIdAppointment ?? (occurrence as Occurrence)?.Appointment as FixedIdAppointment;
        }

        private void UpdateSelectedResult()
        {
            FixedIdAppointment appointment = AsFixedIdAppointment(Scheduler.SelectedAppointment);
            SelectedResult = appointment != null ? appointment.ResultNode : null;
        }

        /// <summary>
        /// Shows this run selected (a drill-down also opens it).
        /// </summary>
        internal void SetRunResult(RunResult runResult, bool drillDown)
        {
            // By the run's id: comparing the nodes' runs would read every run from its file.
            FixedIdAppointment appointment = appointments.FirstOrDefault(a => a.ResultNode != null && a.Id == runResult.Id);
            if (appointment == null)
            {
                return;
            }

            Scheduler.CurrentDate = appointment.Start.Date;
            SelectedResult = appointment.ResultNode;
            if (drillDown)
            {
                AnalyzeSelectedRun();
            }
        }

        /// <summary>
        /// Raised when the selected run is opened (the test results pane reads and shows its tests).
        /// </summary>
        internal event EventHandler<RunResultNodeEventArgs> RunAnalyzed;

        /// <summary>
        /// Opens the selected run: the test results pane shows its tests.
        /// </summary>
        internal void AnalyzeSelectedRun()
        {
            if (SelectedResult != null)
            {
                RunAnalyzed?.Invoke(this, new RunResultNodeEventArgs(SelectedResult));
            }
        }

        /// <summary>
        /// Reads a run's full result (its tests and steps) from the disk or the storage, if not yet read.
        /// </summary>
        private static void EnsureResultLoaded(RunResultNode node)
        {
            if (node.LightRunResult != null && !node.LightRunResult.IsTestResultsDataLoaded && File.Exists(node.LightRunResult.FilePath))
            {
                node.LightRunResult.Initialize(true);
            }

            if (node.RunResult != null && !node.RunResult.IsCached && node.RunResult.IsCloudResult)
            {
                Task.Run(async () => await node.DownloadResultAsync(true)).Wait();
            }
        }

        /// <summary>
        /// Counts the opening of a run (by double-click or by the report button) for the product's usage metrics.
        /// </summary>
        internal void TrackRunResultClick(bool isDoubleClick)
        {
            MetricsMap.SetFeatureUseOption("RUN_RESULT_OPENED", isDoubleClick ? "DoubleClick" : "Click");
        }

        /// <summary>
        /// A double-clicked run is opened; a double-clicked scheduled run is edited or deleted.
        /// </summary>
        private void SchedulerMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            FixedIdAppointment appointment = AsFixedIdAppointment(Scheduler.SelectedAppointment);
            if (appointment == null)
            {
                return;
            }

            e.Handled = true;
            if (appointment.ResultNode != null)
            {
                SelectedResult = appointment.ResultNode;
                RunResultDoubleClicked?.Invoke(this, new RunResultNodeEventArgs(appointment.ResultNode));
            }
            else if (appointment.Job != null)
            {
                EditScheduledRun(appointment);
            }
        }

        /// <summary>
        /// Asks what to do with a scheduled run: edit it in the scheduling wizard (from its test list's start-time
        /// step), or delete it (the run, or with a recurring run the chosen occurrence, is taken off the server).
        /// </summary>
        private void EditScheduledRun(FixedIdAppointment appointment)
        {
            var prompt = new EditDeleteScheduledRun();
            if (ModalWindow.Show(prompt) != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            Job job = appointment.Job;
            TestList testList = host.SelectedProject.RootNode.TestLists.TestListNodes
                .Select(n => n.TestList)
                .FirstOrDefault(t => t.Id == job.TestListId);
            switch (prompt.Choice)
            {
                case RecurringRunUpdateOption.Edit:
                    if (testList == null)
                    {
                        MessageBoxes.ShowWarningDialog("The test list '" + job.TestList + "' of this scheduled run is not in the project.");
                        return;
                    }

                    new ScheduleTestListWizard(host).Launch(job,
                        new ObservableCollection<TestListNode>(host.SelectedProject.RootNode.TestLists.TestListNodes),
                        testList, job.Schedule.TimeToRun);
                    break;
                case RecurringRunUpdateOption.DeleteOccurrence:
                case RecurringRunUpdateOption.Delete:
                    DeleteScheduledRun(appointment);
                    break;
            }
        }

        private void DeleteScheduledRun(FixedIdAppointment appointment)
        {
            try
            {
                JobCancelResult result = Task.Run(async () => await Communicator.SchedulingServer.AbortJobAsync(appointment.Job.Id)).Result;
                appointments.Remove(appointment);
            }
            catch (Exception ex)
            {
                TraceInfo.Execution.WriteException(ex, "Unable to delete the scheduled run");
                MessageBoxes.ShowErrorDialog("Unable to delete the scheduled run: " + ex.Message);
            }
        }

        /// <summary>
        /// The wizard updated a scheduled run on the server: its appointment shows the new start and recurrence.
        /// </summary>
        internal void UpdateScheduledAppointment(Job job, RecurrenceRule recurrenceRule)
        {
            FixedIdAppointment old = appointments.FirstOrDefault(a => a.Job != null && a.Id == job.Id);
            if (old != null)
            {
                appointments.Remove(old);
            }

            FixedIdAppointment appointment = FixedIdAppointment.FromJob(job);
            appointment.RecurrenceRule = recurrenceRule;
            appointments.Add(appointment);
        }

        #endregion

        #region Delete

        /// <summary>
        /// The warning shown before the selected runs are deleted.
        /// </summary>
        internal string BuildDeleteWarningMessage()
        {
            return FixedIdAppointment.BuildDeleteWarningMessage(GetSelectedResultNodes());
        }

        /// <summary>
        /// Deletes every run shown.
        /// </summary>
        internal void ClearAllResults()
        {
            DeleteResults(appointments.Where(a => a.ResultNode != null).Select(a => a.ResultNode).ToList());
        }

        /// <summary>
        /// Deletes the selected runs.
        /// </summary>
        internal void ClearSelectedResults()
        {
            DeleteResults(GetSelectedResultNodes());
        }

        /// <summary>
        /// Deletes the runs' files (a failed run's resources with it; a stored run from its storage); each deleted run
        /// leaves the calendar through the host's RunResultDeleted. The errors are shown together.
        /// </summary>
        private void DeleteResults(IList<RunResultNode> nodes)
        {
            var errors = new StringBuilder();
            foreach (RunResultNode node in nodes)
            {
                try
                {
                    string error;
                    if (!node.DeleteFile(out error) && !string.IsNullOrEmpty(error))
                    {
                        errors.AppendLine(node.FriendlyName + ": " + error);
                    }
                }
                catch (Exception ex)
                {
                    TraceInfo.TestStudio.WriteException(ex, "Unable to delete the result " + node.FilePath);
                    errors.AppendLine(node.FriendlyName + ": " + ex.Message);
                }
            }

            if (errors.Length > 0)
            {
                MessageBoxes.ShowErrorDialog("Some results could not be deleted:" + Environment.NewLine + errors);
            }
        }

        #endregion

        #region Export, e-mail, publish

        /// <summary>
        /// A run can be exported as HTML or XML when one is selected.
        /// </summary>
        internal bool CanExportToFileFormat()
        {
            return host != null && host.SelectedProject != null && GetSelectedResultNodes().Count > 0;
        }

        /// <summary>
        /// Each of the given formats needs a selected run (Word and Excel come from the test results pane).
        /// </summary>
        internal bool CanEmailResult(EmailResultAttachmentType attachmentType)
        {
            return attachmentType != EmailResultAttachmentType.Word
                   && attachmentType != EmailResultAttachmentType.Excel
                   && CanExportToFileFormat();
        }

        /// <summary>
        /// Writes the selected run as a Visual Studio test results file (.trx) where the user chooses.
        /// </summary>
        internal void ExportToTrx()
        {
            RunResultNode node = GetSelectedResultNodes().FirstOrDefault();
            if (node == null)
            {
                return;
            }

            EnsureResultLoaded(node);
            string path = AskFileName(node, "Test results (*.trx)|*.trx", ".trx");
            if (path != null && !new PublishManager().CreateTRX(node.RunResult, path))
            {
                MessageBoxes.ShowErrorDialog("Unable to export the result to " + path);
            }
        }

        /// <summary>
        /// Writes each selected run as an HTML page or an XML file into the folder the user chooses.
        /// </summary>
        internal void ExportToFileFormat(FileFormat format)
        {
            IList<RunResultNode> nodes = GetSelectedResultNodes();
            if (nodes.Count == 0)
            {
                return;
            }

            using (var dialog = new System.Windows.Forms.FolderBrowserDialog { Description = "Export the results to" })
            {
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                foreach (RunResultNode node in nodes)
                {
                    EnsureResultLoaded(node);
                    ExportResult(node.RunResult, format, dialog.SelectedPath);
                }
            }
        }

        /// <summary>
        /// Writes the selected runs in the given format into a new folder and opens a new e-mail message that names
        /// them, for the user to attach and send.
        /// </summary>
        internal void EmailSelectedResults(EmailResultAttachmentType type)
        {
            IList<RunResultNode> nodes = GetSelectedResultNodes();
            if (nodes.Count == 0)
            {
                return;
            }

            string folder = Path.Combine(Path.GetTempPath(), "TestStudioResults", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var files = new List<string>();
            foreach (RunResultNode node in nodes)
            {
                EnsureResultLoaded(node);
                switch (type)
                {
                    case EmailResultAttachmentType.Trx:
                        string trx = Path.Combine(folder, SafeFileName(node.FriendlyName) + ".trx");
                        if (new PublishManager().CreateTRX(node.RunResult, trx))
                        {
                            files.Add(trx);
                        }
                        break;
                    case EmailResultAttachmentType.XML:
                        files.Add(ExportResult(node.RunResult, FileFormat.Xml, folder));
                        break;
                    case EmailResultAttachmentType.Aiiresult:
                        string copy = Path.Combine(folder, Path.GetFileName(node.LightRunResult.FilePath ?? SafeFileName(node.FriendlyName) + RunResult.ResultFileExtension));
                        if (node.LightRunResult.FilePath != null)
                        {
                            File.Copy(node.LightRunResult.FilePath, copy, true);
                        }
                        else
                        {
                            // A test list's or the storage's run has no result file of its own: it is written.
                            new FileHandler<RunResult>().SaveToDisk(copy, node.RunResult);
                        }
                        files.Add(copy);
                        break;
                    default:
                        files.Add(ExportResult(node.RunResult, FileFormat.Html, folder));
                        break;
                }
            }

            string subject = "Test results: " + string.Join(", ", nodes.Select(n => n.FriendlyName));
            string body = "Attached results:" + Environment.NewLine + string.Join(Environment.NewLine, files);
            Process.Start("mailto:?subject=" + Uri.EscapeDataString(subject) + "&body=" + Uri.EscapeDataString(body));
            Process.Start(folder);
        }

        /// <summary>
        /// Publishes the selected run to a build of the project's build server (the build client picks the build).
        /// </summary>
        internal void ExportToTFSBuildServer()
        {
            RunResultNode node = SelectedResult;
            var repository = host.SelectedProject.RootNode.Repository;
            if (node == null || repository == null)
            {
                return;
            }

            var buildClient = new ArtOfTest.WebAii.Design.UI.SourceControl.Build.ClientUI.BuildClientContainer(repository.ServerInfo, repository.RemotePath);
            if (ModalWindow.Show(buildClient) != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            EnsureResultLoaded(node);
            var publishManager = new PublishManager();
            string trx = Path.Combine(Path.GetTempPath(), SafeFileName(node.FriendlyName) + ".trx");
            if (publishManager.CreateTRX(node.RunResult, trx))
            {
                // The build client gives the project, build, platform and flavor; the server is the repository's.
                var publishInfo = new Dictionary<string, string>(buildClient.PublishInfo);
                publishInfo[PublishManager.SERVER] = repository.ServerInfo.ServerAddress;
                publishManager.PublishToServer(publishInfo, true);
            }
        }

        /// <summary>
        /// Uploads the selected runs into the remote scheduling server's storage (the run with its test list result
        /// header), so that they are seen by the others connected to the server.
        /// </summary>
        internal async void PublishResultsToSchedulingServerAsync()
        {
            IList<RunResultNode> nodes = GetSelectedResultNodes();
            Uri storageUri = GetStorageServiceUri();
            if (storageUri == null)
            {
                ShowStorageServiceError();
                return;
            }

            AreResultsLoading = true;
            busyInd.BusyContent = "Publishing results...";
            try
            {
                ContainerBuilder builder = new ContainerBuilder();
                builder.RegisterModule<ResultsModule>();
                using (Autofac.IContainer container = builder.Build())
                {
                    ICloudStorageSession session = new CloudStorageCredentials(storageUri).CreateStorageSession();
                    var session_ = new TypedParameter(typeof(ICloudStorageSession), session);
                    var headers = container.ResolveNamed<IStorageRepository<IStorageDocument<TestListResultTransport>>>("CloudTestListResultTransport", session_);
                    var runs = container.ResolveNamed<IStorageRepository<IStorageDocument<RunResult>>>("CloudRunResult", session_);
                    foreach (RunResultNode node in nodes)
                    {
                        EnsureResultLoaded(node);
                        TestListResultTransport header = await node.GetTestListResultAsync();
                        await runs.Add(new StorageDocument<RunResult> { Data = node.RunResult });
                        await headers.Add(new StorageDocument<TestListResultTransport> { Data = header });
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.WriteException(ex, "Unable to publish the results");
                MessageBoxes.ShowErrorDialog("Unable to publish the results to the scheduling server: " + ex.Message);
            }
            finally
            {
                AreResultsLoading = false;
            }
        }

        private static string AskFileName(RunResultNode node, string filter, string extension)
        {
            using (var dialog = new System.Windows.Forms.SaveFileDialog { Filter = filter, FileName = SafeFileName(node.FriendlyName) + extension })
            {
                return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.FileName : null;
            }
        }

        internal static string SafeFileName(string name)
        {
            return string.Concat(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c));
        }

        /// <summary>
        /// Writes a run as an HTML page (a table of its tests) or an XML file (the run and its tests) named after it
        /// in the folder; gives the file written.
        /// </summary>
        internal static string ExportResult(RunResult run, FileFormat format, string folder)
        {
            XElement tests = new XElement("Tests", run.TestResults.Select(t => new XElement("Test",
                new XAttribute("Name", t.TestName ?? string.Empty),
                new XAttribute("Result", t.Result),
                new XAttribute("StartTime", t.StartTime.ToString("o")),
                new XAttribute("EndTime", t.EndTime.ToString("o")),
                new XElement("Message", t.Message ?? string.Empty))));
            string baseName = SafeFileName(string.IsNullOrEmpty(run.Name) ? run.Id.ToString() : run.Name);
            string path;
            if (format == FileFormat.Html)
            {
                path = Path.Combine(folder, baseName + ".html");
                var page = new XElement("html",
                    new XElement("head", new XElement("title", run.Name)),
                    new XElement("body",
                        new XElement("h1", run.Name),
                        new XElement("p", string.Format("{0:G} - {1:G}: {2} passed, {3} failed, {4} not run",
                            run.StartTime.ToLocalTime(), run.EndTime.ToLocalTime(), run.PassedCount, run.FailedCount, run.NotRunCount)),
                        new XElement("table", new XAttribute("border", 1),
                            new XElement("tr", new XElement("th", "Test"), new XElement("th", "Result"), new XElement("th", "Start"), new XElement("th", "Message")),
                            tests.Elements().Select(t => new XElement("tr",
                                new XElement("td", (string)t.Attribute("Name")),
                                new XElement("td", (string)t.Attribute("Result")),
                                new XElement("td", (string)t.Attribute("StartTime")),
                                new XElement("td", (string)t.Element("Message")))))));
                File.WriteAllText(path, "<!DOCTYPE html>" + Environment.NewLine + page);
            }
            else
            {
                path = Path.Combine(folder, baseName + ".xml");
                new XDocument(new XElement("RunResult",
                    new XAttribute("Name", run.Name ?? string.Empty),
                    new XAttribute("Id", run.Id),
                    new XAttribute("StartTime", run.StartTime.ToString("o")),
                    new XAttribute("EndTime", run.EndTime.ToString("o")),
                    new XAttribute("Passed", run.PassedCount),
                    new XAttribute("Failed", run.FailedCount),
                    new XAttribute("NotRun", run.NotRunCount),
                    tests)).Save(path);
            }

            return path;
        }

        #endregion

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
