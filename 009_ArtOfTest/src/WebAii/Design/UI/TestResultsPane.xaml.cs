using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Input;
using ArtOfTest.WebAii.Design.BugTracking;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI.ResultsViewer;
using ArtOfTest.WebAii.Design.UI.TestVisualizer;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The results view's pane of a run's tests (declared in no file of the first commit; written from its callers, the
    /// results view and the results viewer program): the tests of the run the results viewer opened (read through the
    /// test results model's DownloadResultAsync), a test's steps by double-click, back up through the breadcrumb; the
    /// shown list exported for Excel (CSV) or Word (an HTML table), e-mailed, a bug filed from the selected test or step,
    /// and a test's screen recording shown.
    /// </summary>
    public partial class TestResultsPane : System.Windows.Controls.UserControl
    {
        private StandaloneHost host;
        private ResultsViewerControl viewer;
        private ResultsDataState currentState;
        private TestResult shownTest;

        public TestResultsPane()
        {
            InitializeComponent();
            CommandBindings.Add(new CommandBinding(BreadCrumbCommands.DrillUpData, DrillUpData));
        }

        /// <summary>
        /// The results viewer program's form (part 082): the pane with its own results model, initialized at once.
        /// </summary>
        public TestResultsPane(StandaloneHost host, ResultsViewerControl viewer)
            : this()
        {
            DataContext = new ResultsViewModel();
            Initialize(host, viewer);
        }

        /// <summary>
        /// Raised when the pane goes from a run's tests to a test's steps and back.
        /// </summary>
        public event EventHandler StateChanged;

        internal ResultsDataState CurrentState
        {
            get { return currentState; }
            private set
            {
                currentState = value;
                testsList.Visibility = value == ResultsDataState.TestsData ? Visibility.Visible : Visibility.Collapsed;
                stepsList.Visibility = value == ResultsDataState.TestsData ? Visibility.Collapsed : Visibility.Visible;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A test (or, with a test's steps shown, a step) is selected.
        /// </summary>
        internal bool IsValidSelection
        {
            get { return CurrentState == ResultsDataState.TestsData ? testsList.SelectedItem != null : stepsList.SelectedItem != null; }
        }

        private TestResultsViewModel Model
        {
            get { return rootPanel.DataContext as TestResultsViewModel; }
        }

        public void Initialize(StandaloneHost host, ResultsViewerControl viewer)
        {
            this.host = host;
            this.viewer = viewer;
            viewer.RunAnalyzed += ViewerRunAnalyzed;
        }

        /// <summary>
        /// Shows the tests of the run the viewer opened, once its result is read.
        /// </summary>
        private async void ViewerRunAnalyzed(object sender, RunResultNodeEventArgs e)
        {
            TestResultsViewModel model = Model;
            if (model == null)
            {
                return;
            }

            await model.DownloadResultAsync(e.ResultNode, viewer);
            await Dispatcher.InvokeAsync(() => ShowRun(e.ResultNode));
        }

        private void ShowRun(RunResultNode node)
        {
            ClearResults();
            TestResultsViewModel model = Model;
            if (node.RunResult == null)
            {
                return;
            }

            model.AddInitialBreadCrumb(node.FriendlyName);
            foreach (TestResult test in node.RunResult.TestResults)
            {
                model.AddTestResult(test);
            }
        }

        /// <summary>
        /// Empties the pane.
        /// </summary>
        public void ClearResults()
        {
            TestResultsViewModel model = Model;
            if (model != null)
            {
                model.TestResults.Clear();
                model.StepResults.Clear();
                model.BreadCrumbItems.Clear();
            }

            shownTest = null;
            recordingButton.IsEnabled = false;
            CurrentState = ResultsDataState.TestsData;
        }

        private TestResult SelectedTest
        {
            get
            {
                var item = testsList.SelectedItem as TestResultItem;
                return item != null ? item.TestResult : shownTest;
            }
        }

        private void testsList_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            TestResult test = SelectedTest;
            recordingButton.IsEnabled = test != null && (!string.IsNullOrEmpty(test.ScreenRecordingResultPath) || !string.IsNullOrEmpty(test.ScreenRecordingResultError));
        }

        /// <summary>
        /// Drills into the double-clicked test's steps.
        /// </summary>
        private void testsList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var item = testsList.SelectedItem as TestResultItem;
            if (item == null)
            {
                return;
            }

            shownTest = item.TestResult;
            TestResultsViewModel model = Model;
            model.StepResults.Clear();
            foreach (AutomationStepResult step in shownTest.StepResults)
            {
                model.StepResults.Add(new StepResultItem(step));
            }

            model.AddBreadCrumb(shownTest.TestName, shownTest);
            CurrentState = ResultsDataState.StepsData;
        }

        /// <summary>
        /// A breadcrumb goes back to its level: the run's tests (the first one) or a test's steps.
        /// </summary>
        private void DrillUpData(object sender, ExecutedRoutedEventArgs e)
        {
            var item = e.Parameter as BreadCrumbItem;
            if (item == null)
            {
                return;
            }

            Model.RemoveBreadCrumbsAfterItem(item);
            if (item.Data == null)
            {
                shownTest = null;
                Model.StepResults.Clear();
                CurrentState = ResultsDataState.TestsData;
            }
        }

        private void recordingButton_Click(object sender, RoutedEventArgs e)
        {
            TestResult test = SelectedTest;
            if (test != null)
            {
                ModalWindow.Show(new ScreenRecordingResult(test));
            }
        }

        #region Export, e-mail, bug

        /// <summary>
        /// The shown list as rows: a header, then a test (name, result, browser, message) or a step (order, description,
        /// result, message) a row.
        /// </summary>
        private List<string[]> GetRows()
        {
            var rows = new List<string[]>();
            TestResultsViewModel model = Model;
            if (CurrentState == ResultsDataState.TestsData)
            {
                rows.Add(new[] { "Test", "Result", "Browser", "Message" });
                rows.AddRange(model.TestResults.Select(t => new[] { t.TestResult.TestName, t.TestResult.Result.ToString(), t.Browser, t.TestResult.Message }));
            }
            else
            {
                rows.Add(new[] { "#", "Step", "Result", "Message" });
                rows.AddRange(model.StepResults.Select(s => new[] { s.Order.ToString(), s.StepDescription, s.StepResult.ResultType.ToString(), s.ToolTipText }));
            }

            return rows;
        }

        private string ShownName
        {
            get
            {
                BreadCrumbItem last = Model.BreadCrumbItems.LastOrDefault();
                string name = last != null ? last.Content : "Results";
                return ResultsViewerControl.SafeFileName(name);
            }
        }

        private void WriteExcel(string path)
        {
            File.WriteAllLines(path, GetRows().Select(row => string.Join(",", row.Select(cell => "\"" + (cell ?? string.Empty).Replace("\"", "\"\"") + "\""))), Encoding.UTF8);
        }

        private void WriteWord(string path)
        {
            var html = new StringBuilder("<html><body><h1>" + WebUtility.HtmlEncode(ShownName) + "</h1><table border=\"1\">");
            foreach (string[] row in GetRows())
            {
                html.Append("<tr>");
                foreach (string cell in row)
                {
                    html.Append("<td>").Append(WebUtility.HtmlEncode(cell ?? string.Empty)).Append("</td>");
                }
                html.Append("</tr>");
            }
            html.Append("</table></body></html>");
            File.WriteAllText(path, html.ToString(), Encoding.UTF8);
        }

        private string AskFileName(string filter, string extension)
        {
            using (var dialog = new System.Windows.Forms.SaveFileDialog { Filter = filter, FileName = ShownName + extension })
            {
                return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.FileName : null;
            }
        }

        /// <summary>
        /// Writes the shown list as a CSV file, which Excel opens.
        /// </summary>
        public void ExportToExcel()
        {
            string path = AskFileName("Excel (*.csv)|*.csv", ".csv");
            if (path != null)
            {
                WriteExcel(path);
            }
        }

        /// <summary>
        /// Writes the shown list as an HTML table in a .doc file, which Word opens.
        /// </summary>
        public void ExportToWord()
        {
            string path = AskFileName("Word (*.doc)|*.doc", ".doc");
            if (path != null)
            {
                WriteWord(path);
            }
        }

        /// <summary>
        /// Writes the shown list for Excel or Word into a new folder and opens a new e-mail message that names it.
        /// </summary>
        internal void EmailResult(EmailResultAttachmentType type)
        {
            string folder = Path.Combine(Path.GetTempPath(), "TestStudioResults", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string path;
            if (type == EmailResultAttachmentType.Excel)
            {
                path = Path.Combine(folder, ShownName + ".csv");
                WriteExcel(path);
            }
            else
            {
                path = Path.Combine(folder, ShownName + ".doc");
                WriteWord(path);
            }

            Process.Start("mailto:?subject=" + Uri.EscapeDataString("Test results: " + ShownName) + "&body=" + Uri.EscapeDataString("Attached: " + path));
            Process.Start(folder);
        }

        /// <summary>
        /// Files a bug for the selected test (its last step's failure) or the selected step, with the project's test step
        /// when it is found.
        /// </summary>
        public void SubmitBug()
        {
            TestResult test = SelectedTest;
            if (test == null)
            {
                return;
            }

            AutomationStepResult stepResult = (stepsList.SelectedItem as StepResultItem)?.StepResult ?? test.StepResults.LastOrDefault();
            AutomationStep step = null;
            Test projectTest = host.SelectedProject.LoadedTests.OfType<Test>().FirstOrDefault(t => t.UniqueId.ToString() == test.TestId);
            if (projectTest != null && stepResult != null)
            {
                step = ExecutionUtils.GetStepByAutomationStepResult(projectTest, stepResult);
            }

            BugTrackersFactory.Current.SubmitBug(test,
                                                 stepResult != null ? stepResult.Exception : null,
                                                 step,
                                                 host.SelectedProject.UserSettings.FormattedBugTitleMask,
                                                 host.SelectedProject.UserSettings.FormattedBugDescriptionMask,
                                                 host.SelectedProject.UserSettings.BugAddAttachment);
        }

        #endregion
    }
}
