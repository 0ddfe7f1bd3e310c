/*
 * Holds the results screen's report view model and test-results view model, creating each on first
 * read with its ResultsViewModel pointing back at this instance. Either child can be replaced
 * through its setter, which raises change notification through SetProperty; a child assigned that
 * way keeps whatever ResultsViewModel it already had.
 */
using System.Linq.Expressions;
using System.Windows;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestingFramework;
using Test = ArtOfTest.WebAii.Design.ProjectModel.Test;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.Profiler;
using ArtOfTest.WebAii.Design.Execution.Profiler.Storage;
using Telerik.TestingFramework.Extensions;

namespace ArtOfTest.WebAii.Design.UI
{
    public class ResultsViewModel : ViewModelBase<ResultsViewModel>
    {
        ResultReportViewModel _resultReportViewModel;
        TestResultsViewModel _testResultsViewModel;

        static ResultsViewModel()
        {
        }

        public ResultsViewModel()
        {
            // AddTestResult reports a result it can't show through this invoker.
            DialogInvoker = new DefaultDialogInvoker();
        }

        public ResultReportViewModel ResultReportViewModel
        {
            get
            {
                // A null field is rebuilt on the next read, even after the setter stored null, so
                // this getter never hands out null.
                if (_resultReportViewModel == null)
                {
                    _resultReportViewModel = new ResultReportViewModel() { ResultsViewModel = this };
                }
                return _resultReportViewModel;
            }
            set
            {
                // Replacing the child here skips the lazy path, so the back-reference is not set
                // for the new value.
                SetProperty(ref _resultReportViewModel, value, vm => vm.ResultReportViewModel);
            }
        }

        public TestResultsViewModel TestResultsViewModel
        {
            get
            {
                if (_testResultsViewModel == null)
                {
                    _testResultsViewModel = new TestResultsViewModel() { ResultsViewModel = this };
                }
                return _testResultsViewModel;
            }
            set
            {
                SetProperty(ref _testResultsViewModel, value, vm => vm.TestResultsViewModel);
            }
        }

    }
}
