using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ArtOfTest.WebAii.Design.UI.Reporting.ViewModel
{
    /// <summary>
    /// A row of the test list runs report's tree (declared in no file of the first commit; written from its caller, the
    /// runs view model TestListRunsViewModel): a group, the runs of one name, whose children are its runs; a run, with
    /// its start, outcome, counts and its tests' entries. Each row has a check box, which can be mixed (null) on a group.
    /// </summary>
    public class RunResultData : INotifyPropertyChanged
    {
        private bool? isChecked = true;

        /// <summary>
        /// A group of runs of this name.
        /// </summary>
        public RunResultData(string text)
        {
            Text = text;
            Children = new ObservableCollection<RunResultData>();
            TestResultData = new List<TestResultData>();
        }

        /// <summary>
        /// A run of the group, started at startTime (local).
        /// </summary>
        public RunResultData(DateTime startTime, RunResultData parentData, bool isPassed, int passedCount, int failedCount, int notRunCount)
            : this(startTime.ToString("G"))
        {
            StartTime = startTime;
            ParentData = parentData;
            IsPassed = isPassed;
            PassedCount = passedCount;
            FailedCount = failedCount;
            NotRunCount = notRunCount;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The group's name, or the run's start as text.
        /// </summary>
        public string Text { get; private set; }

        public DateTime StartTime { get; private set; }

        public bool IsPassed { get; private set; }

        public int PassedCount { get; private set; }

        public int FailedCount { get; private set; }

        public int NotRunCount { get; private set; }

        /// <summary>
        /// The group of a run; null on a group.
        /// </summary>
        public RunResultData ParentData { get; private set; }

        /// <summary>
        /// The runs of a group; empty on a run.
        /// </summary>
        public ObservableCollection<RunResultData> Children { get; private set; }

        /// <summary>
        /// The run's tests' entries.
        /// </summary>
        public IList<TestResultData> TestResultData { get; private set; }

        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsChecked"));
            }
        }
    }
}
