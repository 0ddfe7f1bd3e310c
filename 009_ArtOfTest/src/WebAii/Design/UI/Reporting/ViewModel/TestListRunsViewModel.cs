using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.Windows.Controls;

using Orchestrator = ArtOfTest.WebAii.Design.Orchestrator;

namespace ArtOfTest.WebAii.Design.UI.Reporting.ViewModel
{
    /// <summary>
    ///  View model to bind combininng runresult data - section of test names with multiple runs - one run or many if multiple tests combined with same name.
    /// </summary>
    public class TestListRunsViewModel : ViewModelBase
    {
        /// <summary>
        /// Parent view model; its "ResultItems" change rebuilds the tree, so the subscription is
        /// removed in Cleanup.
        /// </summary>
        private ReportViewModel reportViewModel;
        private bool isRunsCountVisible;

        private CommandHandler checkRunResultCommand;
        private CommandHandler selectAllCommand;
        private CommandHandler filterRunsCommand;

        /// <summary>
        /// Starts fully checked, matching a freshly built tree where every run is checked by
        /// default.
        /// </summary>
        private bool? selectAllCheckedState = true;
        /// <summary>
        /// Default N for the First/Last filters.
        /// </summary>
        private int runsCount = 5;

        public TestListRunsViewModel(ReportViewModel reportViewModel)
        {
            this.reportViewModel = reportViewModel;
            // This subscription keeps this instance reachable from the report view model until
            // Cleanup removes it.
            this.reportViewModel.PropertyChanged += ReportViewModel_PropertyChanged;

            RunResults = new ObservableCollection<RunResultData>();
        }

        /// <summary>
        /// List of run results to bind to treelist.
        /// </summary>
        public ObservableCollection<RunResultData> RunResults { get; set; }

        /// <summary>
        /// Gets the check run results according combined runs and test checked.
        /// </summary>
        internal List<RunResultData> CheckedRunResultsList
        {
            get
            {
                // Rebuilt on every read, so callers get a new list reflecting the current check
                // states.
                return FilterCheckedRunResults();
            }
        }

        /// <summary>
        /// Gets or sets the state of the select all checkbox
        /// </summary>
        public bool? SelectAllCheckedState
        {
            get { return selectAllCheckedState; }
            set
            {
                selectAllCheckedState = value;
                // Raises a change for RunResults before the state itself so the tree refreshes
                // first.
                UpdateCheckedData();
                OnPropertyChanged(() => SelectAllCheckedState);
            }
        }

        /// <summary>
        /// Method to release the memory
        /// </summary>
        internal void Cleanup()
        {
            RunResults.Clear();
            reportViewModel.PropertyChanged -= ReportViewModel_PropertyChanged;
        }

        #region Binding Properties

        /// <summary>
        /// Indicates n repeat control enabled state in xaml.
        /// </summary>
        public bool IsRunsCountVisible
        {
            get
            {
                return isRunsCountVisible;
            }
            set
            {
                isRunsCountVisible = value;
                OnPropertyChanged(() => IsRunsCountVisible);
            }
        }

        /// <summary>
        /// Indicates n repeat value.
        /// </summary>
        public int RunsCount
        {
            get
            {
                return runsCount;
            }
            set
            {
                // Changing N reapplies the current filter right away, even when the filter type is
                // All or per-day and N is unused.
                runsCount = value;
                OnPropertyChanged(() => RunsCount);

                FilterRunResults();
            }
        }

        /// <summary>
        /// Gets the run filter type.
        /// </summary>
        public RunsFilterType FilterType { get; private set; }

        /// <summary>
        /// Command to bind the check run result change.
        /// </summary>
        public CommandHandler CheckRunResultCommand
        {
            get
            {
                return checkRunResultCommand ?? (checkRunResultCommand = new CommandHandler((param) => CheckChange(param)));
            }
        }

        /// <summary>
        /// Command to bind the select all changed state.
        /// </summary>
        public CommandHandler SelectAllCommand
        {
            get
            {
                return selectAllCommand ?? (selectAllCommand = new CommandHandler((param) => SelectAllChange((bool)param)));
            }
        }

        /// <summary>
        /// Command to bind the test runs filter type.
        /// </summary>
        public CommandHandler FilterRunsCommand
        {
            get
            {
                return filterRunsCommand ?? (filterRunsCommand = new CommandHandler((param) =>
                {   
                    // The command parameter must be a RunsFilterType; any other value throws on
                    // the cast.
                    FilterType = (RunsFilterType)param;

                     FilterRunResults();                 
                }));
            }
        }
        #endregion     

        /// <summary>
        /// Method to calulate the runresults to be displayed as per the runs filter type.
        /// </summary>
        private void FilterRunResults()
        {
            // Each top-level item groups runs of tests sharing a name; the filter applies per
            // group, not across groups.
            foreach (RunResultData runResults in RunResults)
            {
                IEnumerable<RunResultData> checkRuns = null;
                IEnumerable<RunResultData> unCheckRuns = null;

                // Local count of runs in this group, which hides the RunsCount property of the
                // same letters; the two differ in case only.
                int runsCount = runResults.Children.Count;

                switch (FilterType)
                {
                    case RunsFilterType.First:
                    case RunsFilterType.Last:
                        IsRunsCountVisible = true;

                        if (FilterType == RunsFilterType.First)
                        {
                            // Take and Skip clamp, so N larger than the group checks all runs, and
                            // N of zero or less checks none.
                            checkRuns = runResults.Children.Take(RunsCount);
                            unCheckRuns = runResults.Children.Skip(RunsCount);
                        }
                        else if (FilterType == RunsFilterType.Last)
                        {
                            // With 3 runs and N = 5, Skip(-2) and Take(-2) behave as Skip(0) and
                            // Take(0), so all 3 are checked.
                            checkRuns = runResults.Children.Skip(runsCount - RunsCount);
                            unCheckRuns = runResults.Children.Take(runsCount - RunsCount);
                        }

                        // Both sequences are lazy and are read here, after being built, against
                        // the current Children.
                        foreach (RunResultData run in checkRuns)
                        {
                            run.IsChecked = true;
                        }

                        foreach (RunResultData run in unCheckRuns)
                        {
                            run.IsChecked = false;
                        }

                        break;
                    case RunsFilterType.All:
                        IsRunsCountVisible = false;

                        foreach (RunResultData run in runResults.Children)
                        {
                            run.IsChecked = true;
                        }
                        break;

                    case RunsFilterType.FirstInADay:
                        IsRunsCountVisible = false;

                        CheckOnePerDate(runResults.Children);
                        break;

                    case RunsFilterType.LastInADay:
                        IsRunsCountVisible = false;

                        // Reversing the order makes the first run seen for each date the latest
                        // one, so the same routine keeps the last run of the day.
                        CheckOnePerDate(runResults.Children.Reverse());
                        break;

                }

                // Parent state is recomputed from children: true, false, or null for mixed.
                runResults.IsChecked = DetermineCheckState(runResults.Children);
            }

            UpdateCheckedData();
            // The setter also refreshes RunResults, so the view is notified twice here.
            SelectAllCheckedState = DetermineCheckState(RunResults);
        }

        /// <summary>
        /// Chekck only one runresult per date.
        /// </summary>
        /// <param name="results">Collection of RunResultData</param>
        private void CheckOnePerDate(IEnumerable<RunResultData> results)
        {
            // Starts at DateTime.MinValue, so the first run is always checked unless it falls on
            // that date.
            DateTime checkedDate = new DateTime();

            foreach (var result in results)
            {
                // Only runs adjacent in sequence are compared, so this keeps one per day only when
                // the runs are grouped by date.
                if (result.StartTime.Date == checkedDate)
                {
                    result.IsChecked = false;
                }
                else
                {
                    checkedDate = result.StartTime.Date;
                    result.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Method to update the checked status after select all button clicked.
        /// </summary>
        /// <param name="selectAllValue">Value indicates whether select all results to be checked or uncheck.</param>
        private void SelectAllChange(bool selectAllValue)
        {
            foreach (RunResultData runResultData in RunResults)
            {
                runResultData.IsChecked = selectAllValue;

                foreach (RunResultData runData in runResultData.Children)
                {
                    runData.IsChecked = selectAllValue;
                }
            }

            UpdateCheckedData();
        }

        /// <summary>
        /// Updates the check state of runresults.
        /// </summary>
        /// <param name="runResultData">RunResultData to update check state.</param>
        private void CheckChange(object runResultData)
        {
            // Non-RunResultData parameters, including null, are ignored silently.
            RunResultData data = runResultData as RunResultData;
            if (data == null)
            {
                return;
            }

            UpdateCheckedState(data);
            UpdateCheckedData();
            SelectAllCheckedState = DetermineCheckState(RunResults);
        }

        /// <summary>
        /// Updates the check state of runresults and subresults 
        /// </summary>
        /// <remarks>
        /// When parent is checked/unchecked , child results are also checked/unchecked
        /// When all child runresults are checked, mark parent result as check state
        /// When all child runresults are unchecked, mark parent result as unchecked state
        /// </remarks>
        /// <param name="resultData">RunResult to update check state</param>
        private void UpdateCheckedState(RunResultData resultData)
        {           
            //Update parent and subresult check state.
            if (resultData.Children.Count != 0)
            {
                foreach (var data in resultData.Children)
                {
                    // A null (mixed) parent state is not pushed down, so children keep their own
                    // states.
                    if (resultData.IsChecked != null)
                    {
                        data.IsChecked = resultData.IsChecked;
                    }
                }
            }

            // Update parent result test check state
            if (resultData.ParentData != null)
            {
                // Only one level up is updated; a grandparent is not recomputed here.
                bool? parentCheckState = DetermineCheckState(resultData.ParentData.Children);
                resultData.ParentData.IsChecked = parentCheckState;
            }
        }

        /// <summary>
        /// Determines the check state of result data items.
        /// </summary>
        /// <param name="resultsCollection">Collection to determine the check state</param>
        /// <returns></returns>
        private bool? DetermineCheckState(ObservableCollection<RunResultData> resultsCollection)
        {
            // Mark true if all items are checked.
            if ((resultsCollection.Count(x => x.IsChecked == true)) == resultsCollection.Count)
            {
                // An empty collection counts as all checked, so it returns true.
                return true;
            }

            // Mark false if all items are unchecked.
            if ((resultsCollection.Count(x => x.IsChecked == false)) == resultsCollection.Count)
            {
                return false;
            }

            //Mark as null if checked and unchecked items found.
            return null;
        }

        /// <summary>
        /// Filters the checked results data.
        /// </summary>
        /// <returns>A list which contains test result data.</returns>
        private List<RunResultData> FilterCheckedRunResults()
        {
            List<RunResultData> checkedRunResultsList = new List<RunResultData>();
            foreach (var runResult in RunResults)
            {
                // Groups in the mixed (null) state are included, and only their checked children
                // are taken.
                if (runResult.IsChecked != false)
                {
                    //Add only checked results.
                    foreach (RunResultData data in runResult.Children)
                    {
                        if (data.IsChecked == true)
                        {
                            checkedRunResultsList.Add(data);
                        }
                    }
                }
            }

            return checkedRunResultsList;
        }

        /// <summary>
        /// Initializes test run data for binding.
        /// </summary>
        internal void InitializeData()
        {
            RunResults.Clear();
            foreach (var result in reportViewModel.ResultItems)
            {
                // Results are grouped by exact, case-sensitive name; the first result with a name
                // creates the group.
                RunResultData testData = RunResults.FirstOrDefault(item => item.Text == result.Name);
                if (testData == null)
                {
                    testData = new RunResultData(result.Name);
                    RunResults.Add(testData);
                }

                // Start time is converted to local time, so per-day filtering uses local calendar
                // dates.
                var runResult = new RunResultData(result.StartTime.ToLocalTime(), testData, result.IsPassed, result.PassedCount, result.FailedCount, result.NotRunCount);

                foreach (var test in result.TestResultsData)
                {
                    Guid testID;
                    // Priority is copied from the project test only when the id parses as a Guid
                    // and the test is found; otherwise the stored value stays.
                    if (Guid.TryParse(test.TestId, out testID))
                    {
                        var projTest = Orchestrator.Current.Project.DataManager.FileSystemProvider.LightTestBaseProvider.GetItem(testID);
                        if (projTest != null)
                        {
                            test.Priority = projTest.Priority;
                        }
                    }

                    runResult.TestResultData.Add(test);
                }

                testData.Children.Add(runResult);
            }

            // New runs are not reset to the current filter; only the select-all state is
            // recomputed.
            SelectAllCheckedState = DetermineCheckState(RunResults);
        }

        /// <summary>
        /// Method called to forcefully update the view data.
        /// </summary>
        internal void UpdateCheckedData()
        {
            // Raises a change for the collection itself, forcing bound views to re-read it even
            // though the reference is unchanged.
            OnPropertyChanged(() => RunResults);
        }

        /// <summary>
        /// List to update the run result data. Re-use to refresh data only once per report view
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">Event args.</param>
        private void ReportViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Name-string match; renaming the ResultItems property would silently stop the
            // refresh.
            if (e.PropertyName == "ResultItems")
            {
                InitializeData();
            }
        }       
    }
}
