/*
 * Hosts the results screen. The left panel holds a calendar and timeline viewer of run results,
 * and a test results pane can be split in beside it; a report can take the viewer's place. Ribbon
 * commands arrive through HandleCommand and are gated by CanExecute. Both read the private state
 * field, which the navigation methods, the viewer's events and the pane's StateChanged handler
 * keep in step with the visible layout. SplitLayout appends three grid columns and shows the pane,
 * while ResetLayout clears them, hides the pane and maps any day state back to Week/Month or
 * Timeline. Initialize must run before any other member, since every handler uses the objects it
 * creates.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.Common.Design.UI;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Scheduler.Visualization;
namespace Telerik.TestStudio
{
    //Determine the current state of the 1st panel of the results view.
    internal enum ResultsUIState
    {
        /// <summary>
        /// The first two members are single-panel states where only the viewer is shown. The two
        /// DayView members are used while the layout is split and the test results pane is visible
        /// beside the viewer.
        /// </summary>
        TimelineResults,
        WeekOrMonthView,
        DayViewTestResults,
        DayViewStepResults
    }

    /// <summary>
    /// Interaction logic for ResultsView.xaml
    /// </summary>
    public partial class ResultsView : UserControl, IStandaloneView, ICommandHandler
    {
        //Title of the results pane
        const string RESULTS_VIEW_TITLE_PREFIX = "Run Results and Scheduled TestLists for Run for "; 

        /// <summary>
        /// Supplies the selected project, the owner window, the scheduling manager and the project
        /// events; it is set once in Initialize.
        /// </summary>
        StandaloneHost host;
        /// <summary>
        /// The run results viewer. It fills PANEL_RunResults unless the report has replaced it, and
        /// its SelectedResult gates most ribbon commands.
        /// </summary>
        ResultsViewerControl scheduler;
        /// <summary>
        /// Shown in PANEL_TestResults only while the layout is split. Its DataLevel and
        /// CurrentState drive back and forward navigation.
        /// </summary>
        TestResultsPane testResultsPane;
        /// <summary>
        /// Created in Initialize, but placed in PANEL_RunResults only by reportButn_Click.
        /// </summary>
        ResultReport resultReport;

        /// <summary>
        /// Starts as TimelineResults, the enum's zero value, until an event or command sets it.
        /// CanExecute reads it for the analysis, export and navigation commands.
        /// </summary>
        ResultsUIState state;

        /// <summary>
        /// Creates a new instance of the ResultsView control.
        /// </summary>
        public ResultsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The setter changes only the field and not the layout, so code that sets it has to keep
        /// the two consistent.
        /// </summary>
        internal ResultsUIState CurrentState
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Initializes the results view with the given StandaloneHost instance.
        /// </summary>
        /// <param name="host">The StandaloneHost instance to host this control.</param>
        public void Initialize(StandaloneHost host)
        {
            this.host = host;

            //Initialize calendar viewer
            scheduler = new ResultsViewerControl(host);

            // Listening for SelectedResult changes keeps the report button enabled only while a
            // result is selected.
            scheduler.PropertyChanged += new PropertyChangedEventHandler(scheduler_PropertyChanged);

            //Initialize test pane
            testResultsPane = new TestResultsPane(host, scheduler);

            // The viewer is created first because the pane's constructor takes it, and the header
            // below reads its current display interval.
            PANEL_RunResults.Content = scheduler;

            //Setup the default header for the timeline
            tileViewItem.Header = RESULTS_VIEW_TITLE_PREFIX + scheduler.Scheduler.View.DisplayInterval;
            PANEL_TestResults.Content = testResultsPane;

            //Hook-up for run result events
            host.ProjectClosed += new EventHandler<ArtOfTest.WebAii.Design.EventArguments.ProjectClosedEventArg>(host_ProjectClosed);

            // The same handler receives double-clicks from both the host and the viewer, so either
            // source splits the layout.
            host.ProjectRunResultDoubleClicked += new EventHandler<ArtOfTest.WebAii.Design.EventArguments.RunResultNodeEventArgs>(RunResultDoubleClicked);


            //Hook into the viewer events
            scheduler.RunResultDoubleClicked += new EventHandler<ArtOfTest.WebAii.Design.EventArguments.RunResultNodeEventArgs>(RunResultDoubleClicked);

            // A change of view mode resets the layout and state, while a change of start date only
            // refreshes the header text.
            scheduler.SchedulerActiveViewChanged += new EventHandler<EventArgs>(viewer_SchedulerActiveViewChanged);
            scheduler.SchedulerViewStartDateChanged += new EventHandler<EventArgs>(viewer_SchedulerViewStartDateChanged);

            //synchronize the navigation between panes
            testResultsPane.StateChanged += new EventHandler<EventArgs>(testResultsPane_StateChanged);

            //create ResultReport
            resultReport = new ResultReport();
            resultReport.Initialize(new ArtOfTest.WebAii.Design.UI.ResultReportViewModel());
            // A result picked inside the report is pushed back to the viewer, so both show the
            // same run.
            resultReport.RunResultSelected += new ReportViewerResultSelected(resultReport_RunResultSelected);
        }

        /// <summary>
        /// The cast throws InvalidCastException for any other ICommand, and commands not listed
        /// here are ignored. Each branch assumes the preconditions that CanExecute checks, such as
        /// a selected result.
        /// </summary>
        public void HandleCommand(System.Windows.Input.ICommand icommand, object commandArgs)
        {
            RibbonUICommand command = (RibbonUICommand)icommand;

            if (command == RibbonCommands.AnalyzeSelectedRun)
            {
                scheduler.AnalyzeSelectedRun();
                // SplitLayout appends columns without clearing them. This relies on CanExecute
                // refusing AnalyzeSelectedRun in both day states, where the layout is already
                // split.
                SplitLayout();
                state = ResultsUIState.DayViewTestResults;
            }
            else if(command == RibbonCommands.ClearAllResults)
            {
                DialogParameters dialogParams = new DialogParameters();
                dialogParams.Content = "Are you sure you want to delete the project results?";
                dialogParams.Owner = host.OwnerWindow;

                // The deletion runs only when the dialog closes with true. A null result or false
                // leaves everything in place.
                dialogParams.Closed += (sender, args) =>
                {
                    if(args.DialogResult != null && args.DialogResult == true)
                    {
                        scheduler.ClearAllResults();
                        testResultsPane.ClearResults();
                        // Clearing all results returns to the single-panel layout. Clearing a
                        // selection, below, empties the pane but keeps the layout.
                        ResetLayout();
                    }
                };

                RadWindow.Confirm(dialogParams);
            }
            else if(command == RibbonCommands.ClearSelectedResults)
            {
                string message = "Are you sure you want to delete the selected result(s)?";
                DialogParameters dialogParams = new DialogParameters();
                dialogParams.Content = message;
                dialogParams.Owner = host.OwnerWindow;
                dialogParams.Closed += (sender, args) =>
                {
                    if(args.DialogResult != null && args.DialogResult == true)
                    {
                        scheduler.ClearSelectedResults();
                        testResultsPane.ClearResults();
                    }
                };

                RadWindow.Confirm(dialogParams);
            }
            else if(command == RibbonCommands.ReloadFromDisk)
            {
                scheduler.ReloadResultsFromDisk();
                // Reloading from disk also drops any split or report view.
                ResetLayout();
            }
            else if(command == RibbonCommands.ReloadFromServer)
            {
                scheduler.ReloadFromServer();
            }
            else if(command == RibbonCommands.PublishToSchedulingServer)
            {
                scheduler.PublishResultsToSchedulingServer();
            }
            else if(command == RibbonCommands.ManageServerRunResults)
            {
                host.SchedulingManager.ShowRunResultManager();
            }
            else if(command == RibbonCommands.ExportToExcel)
            {
                testResultsPane.ExportToExcel();
            }
            else if(command == RibbonCommands.ExportToWord)
            {
                testResultsPane.ExportToWord();
            }
            else if(command == RibbonCommands.ExportToTrx)
            {
                scheduler.ExportToTrx();
            }
            else if(command == RibbonCommands.ExportToTFSBuildServer)
            {
                scheduler.ExportToTFSBuildServer();
            }
            else if(command == RibbonCommands.NavigateBack)
            {
                NavigateBack();
            }
            else if(command == RibbonCommands.NavigateForward)
            {
                NavigateForward();
            }
        }

        

        /// <summary>
        /// Decides availability from the selected project, the viewer's selection, the scheduling
        /// server connection and state. On refusal, some branches rewrite the command's Description
        /// so its tooltip gives the reason. Commands not listed return false.
        /// </summary>
        public bool CanExecute(ICommand icommand)
        {
            RibbonUICommand command = (RibbonUICommand)icommand;

            if (command == RibbonCommands.AnalyzeSelectedRun)
            {
                if(host.SelectedProject == null || scheduler.SelectedResult == null)
                    return false;
                // Analysis is refused while in a day state, because the layout is already split
                // there.
                if(state == ResultsUIState.DayViewStepResults || state == ResultsUIState.DayViewTestResults)
                    return false;

                return true;
            }
            else if(command == RibbonCommands.ClearAllResults)
            {
                if(host.SelectedProject == null || !scheduler.HasResults)
                    return false;

                return true;
            }
            else if(command == RibbonCommands.ClearSelectedResults)
            {
                if(host.SelectedProject == null || scheduler.SelectedResult == null)
                    return false;

                return true;
            }
            else if(command == RibbonCommands.ReloadFromDisk)
            {
                if(host.SelectedProject == null)
                    return false;

                return true;
            }
            else if(command == RibbonCommands.ReloadFromServer)
            {
                if(host.SelectedProject == null || host.SchedulingManager.IsConnectedToServer == false)
                    return false;

                return true;
            }
            else if (command == RibbonCommands.PublishToSchedulingServer)
            {
                if(host.SelectedProject == null || host.SchedulingManager.IsConnectedToServer == false ||
                    scheduler.SelectedResult == null)
                    return false;

                return true;
            }
            else if(command == RibbonCommands.ExportToTFSBuildServer)
            {
                //Check for VS
                if(!StandaloneUtils.CheckForVS())
                {
                    //This property setting allows the tooltip to get updated
                    RibbonCommands.ExportToTFSBuildServer.Description = "Visual Studio 2008 or 2010 is requried!";
                    return false;
                }

                // The checks run in order, so the first one that fails decides the tooltip text.
                // For example, when the first two pass but nothing is selected, the text asks for
                // a result.
                if (!host.IsOnline)
                {
                    RibbonCommands.ExportToTFSBuildServer.Description = "Project must be under Source Control!";
                    return false;
                }

                if (scheduler.SelectedResult == null)
                {
                    RibbonCommands.ExportToTFSBuildServer.Description = "Please select result from a test run!";
                    return false;
                }

                // If no project is selected once the checks above pass, this branch returns
                // nothing and the method's final return false applies.
                if(host.SelectedProject != null)
                {
                    RibbonCommands.ExportToTFSBuildServer.Description = "Publish the currently selected run result to the build server to be associated with a specific product build";
                    return true;
                }
            }

            else if(command == RibbonCommands.ManageServerRunResults)
            {
                if (!host.SchedulingManager.IsConnectedToServer)
                    return false;

                return true;
            }
            else if(command == RibbonCommands.ExportToTrx)
            {
                if(host.SelectedProject == null || scheduler.SelectedResult == null)
                    return false;

                return true;
            }
            else if(command == RibbonCommands.ExportToExcel)
            {
                // Exports work on the test results pane, so they are allowed only in the two day
                // states where that pane is shown.
                if((state != ResultsUIState.DayViewTestResults) && (state != ResultsUIState.DayViewStepResults))
                    return false;

                return true;
            }
            else if(command == RibbonCommands.ExportToWord)
            {
                if((state != ResultsUIState.DayViewTestResults) && (state != ResultsUIState.DayViewStepResults))
                    return false;

                return true;
            }
            else if(command == RibbonCommands.NavigateForward)
            {
                // Forward is never available in Week/Month view. In a day state it needs a test
                // result picked in the pane, and in Timeline it needs a run result selected in the
                // viewer.
                if(state == ResultsUIState.WeekOrMonthView)
                    return false;

                if(state == ResultsUIState.DayViewStepResults || state == ResultsUIState.DayViewTestResults)
                {
                    if(!testResultsPane.HasSelectedTestResult)
                        return false;
                }

                if(state == ResultsUIState.TimelineResults)
                {
                    if(scheduler.SelectedResult == null)
                        return false;
                }

                return true;
            }
            else if(command == RibbonCommands.NavigateBack)
            {
                // While the report fills the left panel, back depends only on the pane's depth:
                // level 1 or below gives false, and 2 or more gives true.
                if(PANEL_RunResults.Content == resultReport)
                {
                    if(testResultsPane.DataLevel <= 1)
                        return false;
                    else
                        return true;
                }

                // Otherwise, back is allowed only from the two day states.
                if(state == ResultsUIState.DayViewTestResults)
                    return true;
                if(state == ResultsUIState.DayViewStepResults)
                    return true;
                if(state == ResultsUIState.TimelineResults)
                    return false;
                if(state == ResultsUIState.WeekOrMonthView)
                    return false;

                return false;
            }

            return false;
        }

        /// <summary>
        /// Set the SelectedResult given a specific run result
        /// </summary>
        /// <param name="runResult"></param>
        internal void SetResultContext(RunResult runResult)
        {
            // Selects the run in the viewer, splits the layout if it is still single-panel, and
            // then shows the report for that run. reportButn_Click ignores its arguments, so nulls
            // are passed to it.
            scheduler.SetRunResult(runResult);
            if(state == ResultsUIState.WeekOrMonthView || state == ResultsUIState.TimelineResults)
                SplitLayout();
            state = ResultsUIState.DayViewTestResults;
            // If the viewer has no selected result at this point, the click handler shows a
            // warning and keeps the calendar in the panel.
            reportButn_Click(null, null);
        }

        internal void NavigateForward()
        {
            // From Timeline, forward analyzes the selected run and splits the layout. In either
            // day state it drills one level deeper in the pane, and state follows through
            // testResultsPane_StateChanged when the pane raises that event. Week/Month has no case
            // and does nothing.
            switch(state)
            {
                case ResultsUIState.TimelineResults:
                    scheduler.AnalyzeSelectedRun();
                    SplitLayout();
                    state = ResultsUIState.DayViewTestResults;
                    break;

                case ResultsUIState.DayViewStepResults:
                case ResultsUIState.DayViewTestResults:
                    scheduler.IsNavigating = true;
                    testResultsPane.DrillDownResultData();
                    break;
            }
        }

        internal void NavigateBack()
        {
            //On the aggregated test results step, navigate back to the timeline view.
            if(testResultsPane.DataLevel <= 1)
            {
                // Only the view mode changes here. The layout reset and the switch to
                // TimelineResults are done in viewer_SchedulerActiveViewChanged.
                scheduler.IsNavigating = true;
                scheduler.SchedulerViewMode = SchedulerViewMode.Timeline;
            }
            else
            {
                // Above level 1, back moves the pane up one level and keeps the split layout.
                testResultsPane.DrillUpResultData();
            }
        }

        internal void EnsureRunResultsLoaded()
        {
            //If test results are not loaded AND no testlist suite is currently executing, load them from disk
            if(!scheduler.AreResultsLoaded && !scheduler.IsTestListExecutionInProgress)
            {
                scheduler.ReloadResultsFromDisk();
            }
        }

        #region Events
        private void viewer_SchedulerActiveViewChanged(object sender, EventArgs e)
        {
            // ResetLayout runs first because it may itself move a day state to Week/Month or
            // Timeline; the assignment after it sets the final state. Other modes, such as Day,
            // change neither layout nor state and only refresh the header.
            switch(scheduler.SchedulerViewMode)
            {
                case SchedulerViewMode.Week:
                case SchedulerViewMode.Month:
                    ResetLayout();
                    state = ResultsUIState.WeekOrMonthView;
                break;

                case SchedulerViewMode.Timeline:
                    ResetLayout();
                    state = ResultsUIState.TimelineResults;
                    break;
            }

            tileViewItem.Header = RESULTS_VIEW_TITLE_PREFIX + scheduler.Scheduler.View.DisplayInterval;
        }

        private void viewer_SchedulerViewStartDateChanged(object sender, EventArgs e)
        {
            tileViewItem.Header = RESULTS_VIEW_TITLE_PREFIX + scheduler.Scheduler.View.DisplayInterval;
        }

        private void testResultsPane_StateChanged(object sender, EventArgs e)
        {
            // Maps the pane's data level to the matching day state. Any other pane state leaves
            // state unchanged.
            switch(testResultsPane.CurrentState)
            {
                case ResultsDataState.TestResults:
                    state = ResultsUIState.DayViewTestResults;
                break;

                case ResultsDataState.StepResults:
                    state = ResultsUIState.DayViewStepResults;
                break;
            }
        }

        private void RunResultDoubleClicked(object sender, ArtOfTest.WebAii.Design.EventArguments.RunResultNodeEventArgs e)
        {
            //if we are in week/month/timeline view, then split the layout
            if( state == ResultsUIState.WeekOrMonthView || state == ResultsUIState.TimelineResults)
            {
                // Only single-panel states split the layout, so a second double-click while split
                // does not append another set of columns.
                SplitLayout();
                state = ResultsUIState.DayViewTestResults;
            }
        }

        /// <summary>
        /// Builds three columns: two equal star columns around a fixed 5-pixel splitter column. For
        /// example, a grid 1005 pixels wide gives 500 pixels to each pane. ResetLayout clears these
        /// columns.
        /// </summary>
        private void SplitLayout()
        {
            ColumnDefinition col = new ColumnDefinition();
            col.Width = new GridLength(1, GridUnitType.Star);
            rootGrid.ColumnDefinitions.Add(col);

            col = new ColumnDefinition();
            col.Width = new GridLength(5);
            rootGrid.ColumnDefinitions.Add(col);

            col = new ColumnDefinition();
            col.Width = new GridLength(1, GridUnitType.Star);
            rootGrid.ColumnDefinitions.Add(col);

            gridSplitter.Visibility = Visibility.Visible;
            this.PANEL_TestResults.Visibility = Visibility.Visible;

            // Gives the first row of tileItemGrid a height of 29 pixels, which ResetLayout
            // collapses to 0. The toggles are then set to the calendar side.
            tileItemGrid.RowDefinitions[0].Height = new GridLength(29);
            calendarButn.IsChecked = true;
            reportButn.IsChecked = false;
        }

        /// <summary>
        /// Undoes SplitLayout. In a day state it then picks the single-panel state from the
        /// viewer's mode: DayViewStepResults with the viewer in Month becomes WeekOrMonthView, and
        /// with Timeline or Day becomes TimelineResults. Finally it puts the viewer back in the
        /// left panel.
        /// </summary>
        private void ResetLayout()
        {
            rootGrid.ColumnDefinitions.Clear();
            gridSplitter.Visibility = Visibility.Collapsed;
            this.PANEL_TestResults.Visibility = Visibility.Collapsed;
            tileItemGrid.RowDefinitions[0].Height = new GridLength(0);
            if(state == ResultsUIState.DayViewTestResults || state == ResultsUIState.DayViewStepResults)
            {
                if(scheduler.SchedulerViewMode == SchedulerViewMode.Week || scheduler.SchedulerViewMode == SchedulerViewMode.Month)
                    state = ResultsUIState.WeekOrMonthView;
                else
                    state = ResultsUIState.TimelineResults;
            }

            calendarButn_Click(null, null);
        }

        void resultReport_RunResultSelected(object sender, ReportViewerArgs args)
        {
            //Select the run result
            scheduler.SetRunResult(args.Result);
            // The selection is pushed to the viewer before the report reloads.
            resultReport.Model.LoadRunResult(args.Result);
        }

        void host_ProjectClosed(object sender, ArtOfTest.WebAii.Design.EventArguments.ProjectClosedEventArg e)
        {
            // When the project closes, the report is emptied and the single-panel layout is
            // restored.
            resultReport.Model.LoadEmptyState();
            ResetLayout();
        }
        #endregion

        /// <summary>
        /// Swaps the viewer for the report of the selected run. With nothing selected, it warns and
        /// sets both toggles back to the calendar side instead.
        /// </summary>
        private void reportButn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if(scheduler.SelectedResult == null)
            {
                reportButn.IsChecked = false;
                calendarButn.IsChecked = true;
                MessageBoxes.ShowDialog("Please select result!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            resultReport.Model.LoadRunResult(scheduler.SelectedResult.RunResult);

            // After the report replaces the viewer, the viewer is moved to Day mode. Day falls
            // outside the Week, Month and Timeline cases of viewer_SchedulerActiveViewChanged, so
            // state is left as it is.
            PANEL_RunResults.Content = resultReport;

            //Change view from Timeline viewer to something else.
            scheduler.SchedulerViewMode = SchedulerViewMode.Day;
            //Change the toggle button view
            calendarButn.IsChecked = false;
            reportButn.IsChecked = true;
        }

        /// <summary>
        /// Puts the viewer back in the left panel and sets the toggles to match. ResetLayout calls
        /// it with null arguments.
        /// </summary>
        private void calendarButn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PANEL_RunResults.Content = scheduler;
            calendarButn.IsChecked = true;
            reportButn.IsChecked = false;
        }

        void scheduler_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name is matched as a string, so the report button is enabled exactly
            // when the viewer has a selected result.
            if(e.PropertyName == "SelectedResult")
            {
                if (scheduler.SelectedResult == null)
                {
                    reportButn.IsEnabled = false;
                    return;
                    
                }

                reportButn.IsEnabled = true;
            }
        }
    }
}
