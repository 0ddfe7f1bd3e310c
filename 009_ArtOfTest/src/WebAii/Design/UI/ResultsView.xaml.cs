/*
 * Hosts the run-results screen: a scheduler-style viewer of runs, a report view and a test-results
 * pane, with ribbon commands that act on them. Initialize stores the host and wires the child
 * controls and events together; it must run before any command or handler, because they read the
 * host field it sets. HandleCommand and CanExecute dispatch on the same ribbon commands, and
 * CanExecute decides enablement from the project, the selection, the server connection and
 * CurrentState. CurrentState is kept in step with the layout: SplitLayout shows the test-results
 * pane beside the viewer for the day-view states, while ResetLayout collapses it and falls back to
 * a week/month or timeline state chosen from the scheduler's view index.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;
using System.Windows;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.BugTracking;
using System.Windows.Forms;
using Telerik.TestStudio.BaseUI.UI;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using Telerik.Licensing;
using Telerik.TestingFramework.Extensions;
using Telerik.TestStudio.Analytics;
using ModalWindow = Telerik.TestStudio.BaseUI.UI.ModalWindow;
using MessageBoxes = Telerik.TestStudio.BaseUI.UI.MessageBoxes;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for ResultsView.xaml
    /// </summary>
    public partial class ResultsView : System.Windows.Controls.UserControl, IStandaloneView, ICommandHandler
    {
        /// <summary>
        /// Prepended to the viewer's visible range text to build the tile header in
        /// UpdateSchedulerHeader.
        /// </summary>
        private const string ResultsViewTitlePrefix = "Results and Scheduled Test Lists for ";
        private StandaloneHost host;
        /// <summary>
        /// Which sub-view is showing; it decides where bug submission is routed and whether the
        /// Excel, Word and pane-based email actions are enabled.
        /// </summary>
        private ResultsUIState state;

        /// <summary>
        /// Gets if the host is initialized or not
        /// </summary>
        public bool IsHostInitialized
        { get; private set; }

        /// <summary>
        /// ResultsView constructor
        /// </summary>
        public ResultsView()
        {
            InitializeComponent();
        }

        internal ResultsViewModel ViewModel
        {
            // Null when DataContext is not a ResultsViewModel, so the members that dereference it
            // depend on the XAML setting that context.
            get { return DataContext as ResultsViewModel; }
        }

        internal ResultsUIState CurrentState
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Used to initialize the control
        /// </summary>
        /// <param name="host"></param>
        public void Initialize(StandaloneHost host)
        {
            // The host is stored first because the command checks and event handlers read it; the
            // viewer is initialized before the pane, which receives the viewer as a collaborator.
            this.host = host;
            ResultsViewerControl.Initialize(host);
            ResultsViewerControl.PropertyChanged += SchedulerPropertyChanged;
            testResultsPane.Initialize(host, ResultsViewerControl);
            // The panel starts on the calendar viewer rather than the report.
            PanelRunResults.SelectedItem = ResultsViewerControl;

            host.ProjectClosed += HostProjectClosed;
            host.ResultsLoaded += HostResultsLoaded;

            ResultsViewerControl.RunResultDoubleClicked += RunResultDoubleClicked;
            ResultsViewerControl.SchedulerActiveViewChanged += ViewerSchedulerActiveViewChanged;

            testResultsPane.StateChanged += TestResultsPaneStateChanged;

            resultReport.RunResultSelected += ResultReportRunResultSelected;

            // Set last, so it becomes true only after every subscription above is in place.
            IsHostInitialized = true;
        }

        /// <summary>
        /// Event handler for ribbon commands.
        /// </summary>
        public void HandleCommand(RoutedCommand command, ExecutedRoutedEventArgs e)
        {
            // Exceptions from any command are caught below, shown and reported, so they do not
            // propagate to the ribbon.
            try
            {
                // Records which ribbon command was used before dispatching, even if the branch
                // taken then does nothing.
                MetricsMap.SetFeatureUseOption("RUN_RESULT_RIBBON_COMMAND", command.Name);

                if (command == RibbonCommands.ClearAllResults)
                {
                    if (RadWindowConfirm.ConfirmYesNo(host.UIInteraction.OwnerWindow, "Are you sure you want to delete the project results?"))
                    {
                        ResultsViewerControl.ClearAllResults();
                        testResultsPane.ClearResults();
                        // Clearing everything also collapses the split layout and returns to the
                        // calendar, since no result remains for the pane to show.
                        ResetLayout();
                    }
                }
                else if (command == RibbonCommands.ClearSelectedResults)
                {
                    string message;

                    try
                    {
                        // Builds a selection-specific warning; if that throws, the generic
                        // question below is used so the deletion can still be confirmed.
                        message = ResultsViewerControl.BuildDeleteWarningMessage();
                    }
                    catch
                    {
                        message = "Are you sure you want to delete the selected result(s)?";
                    }

                    if (RadWindowConfirm.ConfirmYesNo(host.UIInteraction.OwnerWindow, message))
                    {
                        ResultsViewerControl.ClearSelectedResults();
                        // Only the selected results go, so the layout is kept, but the pane is
                        // emptied because it may have been showing one of them.
                        testResultsPane.ClearResults();
                    }
                }
                else if (command == RibbonCommands.ReloadFromDisk)
                {
                    ResultsViewerControl.ReloadResults();
                    // Polling restarts after the reload so runs that finish later are still picked
                    // up.
                    ResultsViewerControl.StartPollingForFinishedRuns();
                }
                else if (command == RibbonCommands.PublishToSchedulingServer)
                {
                    ResultsViewerControl.PublishResultsToSchedulingServerAsync();
                }
                else if (command == RibbonCommands.ManageServerRunResults)
                {
                    host.SchedulingManager.ShowRunResultManager();
                }
                else if (command == RibbonCommands.ExportToExcel)
                {
                    testResultsPane.ExportToExcel();
                }
                else if (command == RibbonCommands.ExportToWord)
                {
                    testResultsPane.ExportToWord();
                }
                else if (command == RibbonCommands.ExportToTrx)
                {
                    ResultsViewerControl.ExportToTrx();
                }
                else if (command == RibbonCommands.ExportToHtml)
                {
                    ResultsViewerControl.ExportToFileFormat(ArtOfTest.Common.Design.FileFormat.Html);
                }
                else if (command == RibbonCommands.ExportToXml)
                {
                    ResultsViewerControl.ExportToFileFormat(ArtOfTest.Common.Design.FileFormat.Xml);
                }
                else if (command == RibbonCommands.EmailResult)
                {
                    // The command parameter is the attachment type's name, parsed
                    // case-insensitively; NotSet means the user picks the type in a dialog.
                    EmailResultAttachmentType type =
                        (EmailResultAttachmentType)Enum.Parse(typeof(EmailResultAttachmentType), (string)e.Parameter, true);

                    if (type == EmailResultAttachmentType.NotSet)
                    {
                        ResultAttachmentSelector selectFormat = new ResultAttachmentSelector(this);
                        // Any result other than OK from the selector cancels the email.
                        if (ModalWindow.Show(selectFormat, 485, 332) != System.Windows.Forms.DialogResult.OK)
                        {
                            return;
                        }

                        type = selectFormat.AttachmentType;
                    }

                    // Excel and Word attachments are built by the test results pane; every other
                    // type is sent by the viewer for its selected results.
                    bool isClassicResult = type == EmailResultAttachmentType.Excel
                                           || type == EmailResultAttachmentType.Word;

                    if (isClassicResult)
                    {
                        testResultsPane.EmailResult(type);
                    }
                    else
                    {
                        ResultsViewerControl.EmailSelectedResults(type);
                    }
                }
                else if (command == RibbonCommands.ExportToTFSBuildServer)
                {
                    ResultsViewerControl.ExportToTFSBuildServer();
                }
                else if (command == RibbonCommands.ResultSubmitBug)
                {
                    // In the day views the bug is filed from the pane's own selection; otherwise
                    // SubmitBug uses the viewer's selected run.
                    if (CurrentState == ResultsUIState.DayViewTestResults
                        || CurrentState == ResultsUIState.DayViewStepResults)
                    {
                        testResultsPane.SubmitBug();
                    }
                    else
                    {
                        SubmitBug();
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows the message, then reports the exception both through tracing and through
                // the licensing manager's unhandled-exception call.
                MessageBoxes.ShowErrorDialog("Unexpected error occurred and will be reported to Telerik: " + ex.Message);
                TraceInfo.TestStudio.ReportException(ex);
                Telerik.Licensing.LicenseManager.SendUnhandledException(ex, "", "");
            }
        }

        public void SubmitBug()
        {
            // Takes the first test result of the selected run, whatever its outcome; a run with no
            // test results submits nothing.
            TestResult failedTestResult = ResultsViewerControl.SelectedResult.RunResult.TestResults.FirstOrDefault();
            AutomationStepResult failedStepResult = null;
            AutomationStep failedStep = null;
            if (failedTestResult == null)
            {
                return;
            }

            // The last step result is matched by RunTimeId against the steps of the loaded test
            // whose UniqueId equals the result's TestId; if no test or step matches, failedStep
            // stays null and the bug is still submitted.
            failedStepResult = failedTestResult.StepResults.LastOrDefault();
            if (failedStepResult != null)
            {
                foreach (Test t in host.SelectedProject.LoadedTests.OfType<Test>())
                {
                    if (t.UniqueId.ToString() == failedTestResult.TestId)
                    {
                        foreach (AutomationStep step in t.Steps)
                        {
                            if (step.RunTimeId == failedStepResult.RunTimeStepId)
                            {
                                failedStep = step;
                                break;
                            }
                        }
                        break;
                    }
                }
            }

            // With no step results the exception is null as well, so the bug carries only the test
            // result and the project's title mask, description mask and attachment setting.
            ExecutionException exception = failedStepResult != null ? failedStepResult.Exception : null;
            BugTrackersFactory.Current.SubmitBug(failedTestResult,
                                                 exception,
                                                 failedStep,
                                                 host.SelectedProject.UserSettings.FormattedBugTitleMask,
                                                 host.SelectedProject.UserSettings.FormattedBugDescriptionMask,
                                                 host.SelectedProject.UserSettings.BugAddAttachment);
        }

        public bool CanExecute(RoutedCommand command, CanExecuteRoutedEventArgs e)
        {
            // Starts as false so commands not handled below are never enabled by this view.
            e.CanExecute = false;

            if (command == RibbonCommands.ClearAllResults)
            {
                e.CanExecute = CanClearAllResults();
            }
            else if (command == RibbonCommands.ClearSelectedResults)
            {
                e.CanExecute = CanClearSelectedResults();
            }
            else if (command == RibbonCommands.ReloadFromDisk)
            {
                e.CanExecute = CanReloadFromDisk();
            }
            else if (command == RibbonCommands.PublishToSchedulingServer)
            {
                e.CanExecute = CanPublishToSchedulingServer();
            }
            else if (command == RibbonCommands.EmailResult)
            {
                e.CanExecute = CanEmailResult(e.Parameter);
            }
            else if (command == RibbonCommands.ExportToTFSBuildServer)
            {
                e.CanExecute = CanExportToTFSBuildServer();
            }
            else if (command == RibbonCommands.ResultSubmitBug)
            {
                e.CanExecute = CanSubmitBug();
            }
            else if (command == RibbonCommands.ManageServerRunResults)
            {
                e.CanExecute = CanManageServerRunResults();
            }
            else if (command == RibbonCommands.ExportToTrx)
            {
                e.CanExecute = CanExportToTrx();
            }
            else if (command == RibbonCommands.ExportToExcel
                    || command == RibbonCommands.ExportToWord)
            {
                // Excel and Word exports come from the test results pane, so they need a day-view
                // state and exactly one selected result node; two selected runs, for example,
                // disable both.
                if (!CurrentState.In(ResultsUIState.DayViewTestResults, ResultsUIState.DayViewStepResults))
                {
                    e.CanExecute = false;
                    return e.CanExecute;
                }

                var selectedResults = ResultsViewerControl.GetSelectedResultNodes();
                e.CanExecute = selectedResults.Count == 1;
            }
            else if (command == RibbonCommands.ExportToHtml || command == RibbonCommands.ExportToXml)
            {
                e.CanExecute = CanExportToFileFormat();
            }

            return e.CanExecute;
        }

        private bool CanClearAllResults()
        {
            return host.SelectedProject != null && ResultsViewerControl.HasResults;
        }

        private bool CanClearSelectedResults()
        {
            return host.SelectedProject != null && ResultsViewerControl.SelectedResult != null;
        }

        private bool CanReloadFromDisk()
        {
            // Reloading is blocked while a load is already in progress.
            return host.SelectedProject != null && !ResultsViewerControl.AreResultsLoading;
        }

        private bool CanPublishToSchedulingServer()
        {
            // Publishing needs a connection to a remote scheduling server and a selected result,
            // and no load in progress.
            return host.SelectedProject != null
                   && host.SchedulingManager.IsConnectedToServer
                   && host.SchedulingManager.IsServerRemote
                   && ResultsViewerControl.SelectedResult != null
                   && !ResultsViewerControl.AreResultsLoading;
        }

        private bool CanExportToTFSBuildServer()
        {
            // Each failing check rewrites the shared command's Description so the ribbon can show
            // why it is disabled; checks run in order and the first failure's text is the one
            // shown.
            if (!VisualStudioInfo.IsInstalled(VisualStudioInfo.Version.Any))
            {
                RibbonCommands.ExportToTFSBuildServer.Description = "Visual Studio 2008 or higher is requried!";
                return false;
            }
            if (!host.IsOnline)
            {
                RibbonCommands.ExportToTFSBuildServer.Description = "Project must be under Source Control!";
                return false;
            }

            RunResultNode result = ResultsViewerControl.SelectedResult;
            if (result == null || result.RunResult == null)
            {
                RibbonCommands.ExportToTFSBuildServer.Description = "Please select result from a test run!";
                return false;
            }
            // A result that is not cached is refused with a prompt to open it first.
            if (!result.RunResult.IsCached)
            {
                RibbonCommands.ExportToTFSBuildServer.Description = "Please open result before exporting";
                return false;
            }
            if (host.SelectedProject != null)
            {
                RibbonCommands.ExportToTFSBuildServer.Description =
                    "Publish the currently selected run result to the build server to be associated with a specific product build";
                return true;
            }

            // With no project the method returns false without touching Description, so the text
            // from an earlier evaluation remains.
            return false;
        }

        /// <summary>
        /// Loads the project's results the first time they are shown.
        /// </summary>
        internal void EnsureRunResultsLoaded()
        {
            // The flag lives on the host and HostProjectClosed clears it, so ReloadResults runs
            // again the first time results are shown after a project closes.
            if (!host.AreResultsInitialized)
            {
                ResultsViewerControl.ReloadResults();
            }
        }

        internal void StartPollingForFinishedRuns()
        {
            ResultsViewerControl.StartPollingForFinishedRuns();
        }

        private bool CanSubmitBug()
        {
            // Bug submission needs the test-results pane to be visible, which SplitLayout
            // arranges.
            if (host.SelectedProject == null || PANEL_TestResults.Visibility != Visibility.Visible)
            {
                return false;
            }

            RunResultNode result = ResultsViewerControl.SelectedResult;
            // The selected run must not have passed, at least one bug tracker provider must be
            // loaded and the pane must report a valid selection.
            return result != null && !result.LightRunResult.IsPassed
                   && BugTrackersFactory.Current.LoadedProviders.Count > 0
                   && testResultsPane.IsValidSelection;
        }

        private bool CanManageServerRunResults()
        {
            return host.SchedulingManager.IsConnectedToServer && host.SchedulingManager.IsServerRemote;
        }

        private bool CanExportToTrx()
        {
            if (host.SelectedProject == null)
            {
                return false;
            }

            IList<RunResultNode> selectedResults = ResultsViewerControl.GetSelectedResultNodes();

            // TRX export works on exactly one selected node; none or several disable it.
            if (selectedResults.Count != 1)
            {
                return false;
            }

            return selectedResults[0] != null;
        }

        private bool CanExportToFileFormat()
        {
            return ResultsViewerControl.CanExportToFileFormat();
        }

        private bool CanEmailResult(object parameter)
        {
            // Parses the ribbon parameter the same way HandleCommand does, so enablement and
            // execution agree on the attachment type.
            EmailResultAttachmentType type = (EmailResultAttachmentType)Enum.Parse(typeof(EmailResultAttachmentType), (string)parameter, true);
            return CanEmailResult(type);
        }

        internal bool CanEmailResult(EmailResultAttachmentType attachmentType)
        {
            if (attachmentType == EmailResultAttachmentType.Excel || attachmentType == EmailResultAttachmentType.Word)
            {
                var results = ResultsViewerControl.GetSelectedResultNodes();

                // More than one selected node disables Excel and Word; with zero or one, only the
                // day-view state decides.
                if (results.Count > 1)
                {
                    return false;
                }

                return CurrentState.In(ResultsUIState.DayViewTestResults, ResultsUIState.DayViewStepResults);
            }

            // Other attachment types are judged by the viewer itself.
            return ResultsViewerControl.CanEmailResult(attachmentType);
        }

        internal void SetResultContext(RunResult runResult, bool drillDown = true)
        {
            // The viewer is pointed at the run first; with drillDown the split layout and report
            // are shown as if the report button were clicked, otherwise only the state becomes
            // TimelineResults and the layout is left as it is.
            ResultsViewerControl.SetRunResult(runResult, drillDown);

            if (drillDown)
            {
                SplitLayout();
                CurrentState = ResultsUIState.DayViewTestResults;
                // Reuses the click handler with null arguments; if the viewer has no selected
                // result at that point, the handler prompts the user and keeps the calendar
                // instead.
                reportButn_Click(null, null);
            }
            else
            {
                CurrentState = ResultsUIState.TimelineResults;
            }
        }

        #region IStandaloneView
        void IStandaloneView.LeavingView()
        {
            //NOOP
        }
        #endregion

        void ViewerSchedulerActiveViewChanged(object sender, EventArgs e)
        {
            // Indexes 1 and 2 map to the week or month state and 3 to the timeline, each
            // collapsing the split layout first; any other index, such as the 0 that
            // reportButn_Click sets, leaves the state unchanged but still refreshes the header.
            switch (ResultsViewerControl.Scheduler.ActiveViewDefinitionIndex)
            {
                case 1:
                case 2:
                    ResetLayout();
                    CurrentState = ResultsUIState.WeekOrMonthView;
                    break;
                case 3:
                    ResetLayout();
                    CurrentState = ResultsUIState.TimelineResults;
                    break;
            }

            UpdateSchedulerHeader();
        }

        void UpdateSchedulerHeader()
        {
            tileViewItem.Header = ResultsViewTitlePrefix + ResultsViewerControl.VisibleRangeText;
        }

        void TestResultsPaneStateChanged(object sender, EventArgs e)
        {
            // Mirrors the pane's data state: test data gives DayViewTestResults, step data gives
            // DayViewStepResults, and any other state leaves CurrentState alone.
            switch (testResultsPane.CurrentState)
            {
                case ResultsDataState.TestsData:
                    CurrentState = ResultsUIState.DayViewTestResults;
                    break;

                case ResultsDataState.StepsData:
                    CurrentState = ResultsUIState.DayViewStepResults;
                    break;
            }
        }

        #region Event-Handling (double click on Run Result)
        void RunResultDoubleClicked(object sender, RunResultNodeEventArgs e)
        {
            // Shows the test-results pane and enters the test-level day view, then analyses the
            // run and records the click for tracking.
            SplitLayout();
            CurrentState = ResultsUIState.DayViewTestResults;

            ResultsViewerControl.AnalyzeSelectedRun();
            ResultsViewerControl.TrackRunResultClick(true);
        }

        #endregion

        void SplitLayout()
        {
            // The guard stops repeated calls from appending a second set of columns, since columns
            // are added here rather than replaced.
            if (PANEL_TestResults.Visibility == Visibility.Visible)
            {
                return;
            }

            // Two equal star columns around a fixed 5-pixel splitter column; in a 1005-pixel grid,
            // for example, each side gets (1005 - 5) / 2 = 500 pixels.
            var colDef = new ColumnDefinition();
            colDef.Width = new GridLength(1, GridUnitType.Star);
            rootGrid.ColumnDefinitions.Add(colDef);

            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(5);
            rootGrid.ColumnDefinitions.Add(colDef);

            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(1, GridUnitType.Star);
            rootGrid.ColumnDefinitions.Add(colDef);

            gridSplitter.Visibility =
                PANEL_TestResults.Visibility = Visibility.Visible;

            // Shows the tile's first row at 29 pixels, which ResetLayout sets back to 0, and
            // selects the calendar toggle.
            tileItemGrid.RowDefinitions[0].Height = new GridLength(29);
            calendarButn.IsChecked = true;
            reportButn.IsChecked = false;
        }

        void ResetLayout()
        {
            // Removing every column returns the root grid to one implicit column before the pane
            // and splitter are collapsed.
            rootGrid.ColumnDefinitions.Clear();

            gridSplitter.Visibility =
                PANEL_TestResults.Visibility = Visibility.Collapsed;

            tileItemGrid.RowDefinitions[0].Height = new GridLength(0);
            // Leaving a day view picks the state from the scheduler index: 1 or 2 gives
            // WeekOrMonthView and any other index gives TimelineResults; non-day-view states are
            // kept.
            if (CurrentState.In(ResultsUIState.DayViewTestResults, ResultsUIState.DayViewStepResults))
            {
                CurrentState = ResultsViewerControl.Scheduler.ActiveViewDefinitionIndex == 1 || ResultsViewerControl.Scheduler.ActiveViewDefinitionIndex == 2
                    ? ResultsUIState.WeekOrMonthView
                    : ResultsUIState.TimelineResults;
            }
            // A null sender switches back to the calendar without recording a button metric.
            this.calendarButn_Click(null, null);
        }

        void ResultReportRunResultSelected(object sender, ReportViewerArgs args)
        {
            // A null result is ignored; otherwise both the viewer and the report view model move
            // to the chosen run.
            if (args.Result != null)
            {
                ResultsViewerControl.SetRunResult(args.Result, true);
                this.ViewModel.ResultReportViewModel.LoadRunResult(args.Result);
            }
        }

        void HostResultsLoaded(object sender, ResultsLoadedEventArgs e)
        {
            UpdateSchedulerHeader();
        }

        void HostProjectClosed(object sender, ProjectClosedEventArg e)
        {
            // Clearing the flag makes EnsureRunResultsLoaded reload for the next project; the
            // report is emptied and the split layout collapsed.
            host.AreResultsInitialized = false;
            ViewModel.ResultReportViewModel.LoadEmptyState();
            ResetLayout();
        }

        void reportButn_Click(object sender, RoutedEventArgs e)
        {
            MetricsMap.SetFeatureUseOption("RUN_RESULT_BUTTONS", "ReportButton");

            // With no selection the toggles revert to the calendar and the user is prompted, so no
            // empty report is shown.
            if (ResultsViewerControl.SelectedResult == null)
            {
                reportButn.IsChecked = false;
                calendarButn.IsChecked = true;

                MessageBoxes.ShowDialog("Please select result!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                
                return;
            }

            ViewModel.ResultReportViewModel.LoadRunResult(ResultsViewerControl.SelectedResult.RunResult);

            PanelRunResults.SelectedItem = resultReport;
            // Index 0 is not one that ViewerSchedulerActiveViewChanged maps to a state, so the
            // current day-view state survives this switch.
            ResultsViewerControl.Scheduler.ActiveViewDefinitionIndex = 0;
            ResultsViewerControl.AnalyzeSelectedRun();

            calendarButn.IsChecked = false;
            reportButn.IsChecked = true;
        }

        void calendarButn_Click(object sender, RoutedEventArgs e)
        {
            // Metrics are recorded only for real clicks; internal callers pass a null sender.
            if (sender != null)
            {
                MetricsMap.SetFeatureUseOption("RUN_RESULT_BUTTONS", "CalendarButton");
            }

            PanelRunResults.SelectedItem = ResultsViewerControl;
            calendarButn.IsChecked = true;
            reportButn.IsChecked = false;
        }

        void SchedulerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Keeps the report button enabled only while the viewer has a selected result.
            if (e.PropertyName == "SelectedResult")
            {
                if (ResultsViewerControl.SelectedResult == null)
                {
                    reportButn.IsEnabled = false;
                }
                else
                {
                    reportButn.IsEnabled = true;
                }
            }
        }
    }
}
