using System.Collections.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.TestingFramework;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The model of the results view's report of one run (declared in no file of the first commit; written from its
    /// callers: the results view loads the selected run into it, or its empty state when the project closes): the
    /// run's name, start and end, its passed, failed and not run counts, and its tests' results.
    /// </summary>
    public class ResultReportViewModel : ViewModelBase<ResultReportViewModel>
    {
        private RunResult runResult;
        private ObservableCollection<TestResult> testResults = new ObservableCollection<TestResult>();

        /// <summary>
        /// The results view's model that holds this report.
        /// </summary>
        public ResultsViewModel ResultsViewModel { get; set; }

        /// <summary>
        /// The run reported; null in the empty state.
        /// </summary>
        public RunResult RunResult
        {
            get { return runResult; }
            private set
            {
                SetProperty(ref runResult, value, vm => vm.RunResult);
                OnPropertyChanged(() => IsEmpty);
                OnPropertyChanged(() => Title);
                OnPropertyChanged(() => Summary);
            }
        }

        public ObservableCollection<TestResult> TestResults
        {
            get { return testResults; }
        }

        /// <summary>
        /// No run is reported.
        /// </summary>
        public bool IsEmpty
        {
            get { return runResult == null; }
        }

        public string Title
        {
            get { return runResult == null ? "Select a result to see its report." : runResult.Name; }
        }

        /// <summary>
        /// The run's times and counts, e.g. "5/3/2024 9:15:00 AM - 9:20:00 AM: 3 passed, 1 failed, 0 not run".
        /// </summary>
        public string Summary
        {
            get
            {
                if (runResult == null)
                {
                    return string.Empty;
                }

                return string.Format("{0:G} - {1:T}: {2} passed, {3} failed, {4} not run",
                    runResult.StartTime.ToLocalTime(), runResult.EndTime.ToLocalTime(),
                    runResult.PassedCount, runResult.FailedCount, runResult.NotRunCount);
            }
        }

        /// <summary>
        /// Reports this run.
        /// </summary>
        public void LoadRunResult(RunResult result)
        {
            testResults.Clear();
            if (result != null)
            {
                foreach (TestResult test in result.TestResults)
                {
                    testResults.Add(test);
                }
            }

            RunResult = result;
        }

        /// <summary>
        /// Reports nothing (the project closed).
        /// </summary>
        public void LoadEmptyState()
        {
            LoadRunResult(null);
        }
    }
}
