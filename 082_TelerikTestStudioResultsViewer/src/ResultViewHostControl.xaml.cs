/*
 * Hosts a calendar of test-list run results and a test results pane in one grid, showing the pane
 * beside the calendar only after a run is opened. The constructor builds both controls on the
 * shared StandaloneHost from FakeHost, wires their events, then has FakeHost load any queued
 * result files. The state field tracks which view is showing: opening a run from the timeline,
 * week or month view splits the grid into two halves, and switching to those views collapses it
 * again. Each layout change sets AreExportButtonsLocked and raises ExportButtonsState. FakeHost
 * keeps static lists of result nodes and pending paths and skips runs it already holds.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;

using Telerik.Windows.Controls;

using ArtOfTest.WebAii.Design;
using ArtOfTest.Common;
using ArtOfTest.Common.Serialization;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace Telerik.TestStudio.ResultsViewer
{
    /// <summary>
    /// Which results view is on screen; RunResultDoubleClicked splits the layout only from
    /// TimelineResults or OtherView.
    /// </summary>
    internal enum ResultsUIState
    {
        TimelineResults,
        DayViewTestResults,
        DayViewStepResults,
        OtherView
    }

    /// <summary>
    /// Interaction logic for ResultViewHostControl.xaml
    /// </summary>
    public partial class ResultViewHostControl : UserControl
    {
        /// <summary>
        /// The event arguments carry no data, so handlers must read AreExportButtonsLocked to learn
        /// the new state.
        /// </summary>
        public event RoutedEventHandler ExportButtonsState;

        public bool AreExportButtonsLocked
        {
            get;
            set;
        }

        private const string RESULTS_VIEW_TITLE_PREFIX = "Test Lists Run Results for ";

        private ResultsViewerControl viewer;
        private TestResultsPane testResultsPane;

        /// <summary>
        /// Starts as TimelineResults, the enum's default value, so the first run that is opened
        /// splits the layout.
        /// </summary>
        private ResultsUIState state;


        public ResultViewHostControl()
        {
            InitializeComponent();

            viewer = new ResultsViewerControl(FakeHost.Host);
            testResultsPane = new TestResultsPane(FakeHost.Host, viewer);

            PANEL_RunResults.Content = viewer;
            PANEL_TestResults.Content = testResultsPane;

            viewer.RunResultDoubleClicked += RunResultDoubleClicked;
            viewer.SchedulerActiveViewChanged += viewer_SchedulerActiveViewChanged;
            // Watching VisibleRange keeps the panel header current when the user pages through
            // dates, not only when the view type changes.
            System.ComponentModel.DependencyPropertyDescriptor.FromProperty(RadScheduleView.VisibleRangeProperty, typeof(RadScheduleView)).AddValueChanged(viewer.Scheduler, viewer_SchedulerViewStartDateChanged);

            testResultsPane.StateChanged += testResultsPane_StateChanged;

            // Runs after both controls exist, so paths queued in FakeHost.Paths before
            // construction are loaded into the host's node collection.
            FakeHost.Initialize();
        }

        public void AnalyzeSelectedRun()
        {
            viewer.AnalyzeSelectedRun();

            if (viewer.SelectedResult != null)
            {
                // A null sender skips a second analyze call in RunResultDoubleClicked and only
                // switches the layout.
                RunResultDoubleClicked(null, null);
            }
        }

        public void ExportToExcell()
        {
            testResultsPane.ExportToExcel();
        }

        public void ExportToWord()
        {
            testResultsPane.ExportToWord();
        }

        #region private methods

        internal void AnalyzeRun(RunResultNode node)
        {
            viewer.SelectedResult = node;
            AnalyzeSelectedRun();
        }


        private void RunResultDoubleClicked(object sender, RunResultNodeEventArgs e)
        {
            // A run double-clicked on the calendar (the viewer is the sender) is opened in the test results pane, as
            // the Analyze button opens the selected run; the viewer leaves that to its host.
            if (sender != null)
                viewer.AnalyzeSelectedRun();

            // Allow full analysis only for these states
            if (state == ResultsUIState.TimelineResults ||
                state == ResultsUIState.OtherView)
            {
                // The state check keeps SplitLayout from appending another three columns while the
                // grid is already split.
                SplitLayout();
                state = ResultsUIState.DayViewTestResults;
            }
        }

        private void viewer_SchedulerActiveViewChanged(object sender, EventArgs e)
        {
            // The calendar's views: 0 day, 1 week, 2 month, 3 timeline.
            switch (viewer.Scheduler.ActiveViewDefinitionIndex)
            {
                // Week and month views collapse the layout so the calendar takes the full width.
                case 1:
                case 2:
                    ResetLayout();
                    state = ResultsUIState.OtherView;
                    break;
                case 3:
                    ResetLayout();
                    state = ResultsUIState.TimelineResults;
                    break;
                // Day view (index 0) leaves the layout and state as they are.
                default:
                    break;
            }

            // Also, update scheduler display interval in Daily Results header
            this.PANEL_RunResults.Header = RESULTS_VIEW_TITLE_PREFIX + viewer.VisibleRangeText;
        }

        private void viewer_SchedulerViewStartDateChanged(object sender, EventArgs e)
        {
            this.PANEL_RunResults.Header = RESULTS_VIEW_TITLE_PREFIX + viewer.VisibleRangeText;
        }


        /// <summary>
        /// Maps the pane's data state onto the UI state; both results keep later double-clicks from
        /// splitting the grid again.
        /// </summary>
        private void testResultsPane_StateChanged(object sender, EventArgs e)
        {
            switch (testResultsPane.CurrentState)
            {
                case ResultsDataState.TestsData:
                    {
                        state = ResultsUIState.DayViewTestResults;
                    } break;

                case ResultsDataState.StepsData:
                    {
                        state = ResultsUIState.DayViewStepResults;
                    } break;

                default:
                    break;
            }
        }

        private void SplitLayout()
        {
            // Builds star, 5-pixel, star columns: two equal halves with a fixed-width splitter
            // between them.
            ColumnDefinition colDef = new ColumnDefinition();
            colDef.Width = new GridLength(1, GridUnitType.Star);
            this.rootGrid.ColumnDefinitions.Add(colDef);

            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(5);
            this.rootGrid.ColumnDefinitions.Add(colDef);

            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(1, GridUnitType.Star);
            this.rootGrid.ColumnDefinitions.Add(colDef);

            this.gridSplitter.Visibility = Visibility.Visible;
            this.PANEL_TestResults.Visibility = Visibility.Visible;

            UnLockExportButtons();
        }

        private void ResetLayout()
        {
            // With no column definitions the grid falls back to a single column.
            this.rootGrid.ColumnDefinitions.Clear();

            this.gridSplitter.Visibility = Visibility.Collapsed;
            this.PANEL_TestResults.Visibility = Visibility.Collapsed;

            LockExportButtons();
        }

        private void LockExportButtons()
        {
            AreExportButtonsLocked = true;

            // Raised on every lock, even when the buttons were already locked.
            if (ExportButtonsState != null)
                ExportButtonsState(this, new RoutedEventArgs());
        }

        private void UnLockExportButtons()
        {
            AreExportButtonsLocked = false;

            if (ExportButtonsState != null)
                ExportButtonsState(this, new RoutedEventArgs());
        }

        #endregion
    }

    /// <summary>
    /// Static store that both loads result files and supplies the single StandaloneHost shared by
    /// the controls.
    /// </summary>
    internal class FakeHost
    {
        #region vars
        static ObservableCollection<RunResultNode> resultNodes = new ObservableCollection<RunResultNode>();
        static List<string> paths = new List<string>();
        static StandaloneHost host;

        /// <summary>
        /// Must be set through SetWindow before AddRunResult meets a run it already holds.
        /// </summary>
        static MainWindow _window;
        #endregion

        internal static StandaloneHost Host
        {
            get
            {
                if (host == null)
                {
                    // Created lazily on first access and reused by every later caller.
                    host = new StandaloneHost();
                }

                return host;
            }
        }

        /// <summary>
        /// List of run result file paths
        /// </summary>
        internal static List<string> Paths
        {
            get
            {
                return paths;
            }
            set
            {
                paths = value;
            }
        }

        /// <summary>
        /// Adds an existing test result file to the collection of results for analysis
        /// </summary>
        /// <param name="path"></param>
        internal static void AddRunResult(string path)
        {
            // No project is opened here to index the loaded types first, so the read does (without them: an empty run).
            var result = new ArtOfTest.Common.Design.FileHandler<RunResult>().LoadFromDisk(path, true);
            // Each loaded file is checked against every node already held before it is added.
            RunResult temp;

            foreach (RunResultNode node in resultNodes)
            {
                // Make sure the test result is not added more than one time.
                // Compare name and start time, unique for each run

                temp = node.RunResult;
                // A match hands the existing node to the window and returns, so the collection and
                // viewer are not reloaded; a second file with the same run name and start time is
                // never added.
                if (temp.Name.Equals(result.Name) &&
                    DateTime.Equals(temp.StartTime, result.StartTime))
                {
                    _window.AddExistingResult(node);
                    return;
                }
            }

            // At this point test result file is probably not familiar
            RunResultNode newNode = new RunResultNode(null, path, result);

            // The collection is handed to the host and the viewer reloaded after each new file, so
            // results appear one file at a time.
            resultNodes.Add(newNode);

            Host.ResultViewerNodes = resultNodes;
            Host.ResultViewer.ReloadResults();
        }

        internal static void Initialize()
        {
            if (Paths != null)
            {
                // Queued paths load in list order; duplicates among them are caught by
                // AddRunResult.
                foreach (string path in Paths)
                {
                    AddRunResult(path);
                }
            }

            // Clearing the queue stops a later Initialize call from loading the same files again.
            Paths.Clear();
        }


        internal static void SetWindow(MainWindow window)
        {
            _window = window;
        }
    }
}
