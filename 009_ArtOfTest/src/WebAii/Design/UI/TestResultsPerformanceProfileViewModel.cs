/*
 * Loads one test run's profiler results and, if a path is given, a benchmark run's results, and
 * exposes them as per-step view models that pair each result step with the benchmark step at the
 * same index. The step list is built on first read and cleared whenever either file is replaced,
 * so the next read rebuilds it from the current pair.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Execution.Profiler;
using ArtOfTest.WebAii.Design.Execution.Profiler.Storage;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Extensions;

namespace ArtOfTest.WebAii.Design.UI
{
    public class TestResultsPerformanceProfileViewModel : ViewModelBase<TestResultsPerformanceProfileViewModel>
    {
        ProfilerResultsFile _resultsFile;
        ProfilerResultsFile _benchmarkResultsFile;

        static TestResultsPerformanceProfileViewModel()
        {
        }

        /// <summary>
        /// The benchmark is loaded only when a path is given, and it is loaded without the
        /// perfResult argument.
        /// </summary>
        public TestResultsPerformanceProfileViewModel(Guid testGuid, string benchmarkResultsFilePath, string strResultsFilePath, ResultsFileXmlRoot perfResult)
        {
            _resultsFile = ArtOfTest.WebAii.Design.Execution.Profiler.Storage.ProfilerResultsFile.Load(testGuid, strResultsFilePath, perfResult);

            if (!string.IsNullOrEmpty(benchmarkResultsFilePath))
            {
                _benchmarkResultsFile = ArtOfTest.WebAii.Design.Execution.Profiler.Storage.ProfilerResultsFile.Load(testGuid, benchmarkResultsFilePath, null);
            }

            // A different step count is only logged; Steps pairs steps by position, so extra
            // result steps get a null benchmark and extra benchmark steps go unused.
            if (_benchmarkResultsFile != null && _resultsFile.Steps.Count != _benchmarkResultsFile.Steps.Count)
            {
                TraceInfo.Warning.WriteLine("The results file has {0} steps but the benchmark has {1} steps.", _resultsFile.Steps.Count, _benchmarkResultsFile.Steps.Count);
            }
        }

        public ProfilerResultsFile ResultsFile
        {
            get { return _resultsFile; }
            set
            {
                // Steps is cleared only when SetProperty reports a real change, and the next read
                // rebuilds the list against the new file.
                if (SetProperty(ref _resultsFile, value, () => ResultsFile))
                {
                    Steps = null;
                }
            }
        }

        public ProfilerResultsFile BenchmarkResultsFile
        {
            get { return _benchmarkResultsFile; }
            set {

                if (SetProperty(ref _benchmarkResultsFile, value, () => BenchmarkResultsFile))
                {
                    Steps = null;
                }
            }
        }

        ObservableCollection<TestResultsPerformanceTestStepViewModel> _steps;

        public ObservableCollection<TestResultsPerformanceTestStepViewModel> Steps
        {
            get
            {
                // A null results file leaves Steps null. For example, 5 result steps and 3
                // benchmark steps give steps numbered 1 to 5, where steps 4 and 5 have a null
                // benchmark.
                if (_steps == null && _resultsFile != null)
                {
                    _steps = Enumerable.Range(0, _resultsFile.Steps.Count)
                        .Select(i => new TestResultsPerformanceTestStepViewModel(this, _resultsFile.Steps[i], _benchmarkResultsFile != null && i < _benchmarkResultsFile.Steps.Count ? _benchmarkResultsFile.Steps[i] : null, i + 1))
                        .AsObservableCollection();
                }

                return _steps;
            }
            // The setter is private, so outside code can only reset the list by replacing one of
            // the two files.
            private set { SetProperty(ref _steps, value, () => Steps); }
        }

    }
}
