/*
 * Wraps one profiler step, and optionally the benchmark step at the same position, for display. It
 * reads and writes the timing, size and error fields directly on that ProfilerTestStep object.
 * Each delta is worked out on read as benchmark minus current, and it is null when there is no
 * benchmark step. The static constructor registers dependency lists: TestStep with the step text,
 * times and data size; each time and data size with its own delta; and BenchmarkTestStep with
 * every delta.
 */
using System;
using Telerik.TestingFramework;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Execution.Profiler;

namespace ArtOfTest.WebAii.Design.UI
{
    public class TestResultsPerformanceTestStepViewModel : ViewModelBase<TestResultsPerformanceTestStepViewModel>
    {
        static TestResultsPerformanceTestStepViewModel()
        {
            // The first argument of each call is the source property and the rest are listed as
            // depending on it, so a new TestStep lists StepText through DataSize.
            AddPropertyDependencies(vm => vm.TestStep, vm => vm.StepText, vm => vm.StartTime, vm => vm.StopTime, vm => vm.ServerTime, vm => vm.NetworkTime, vm => vm.ClientTime, vm => vm.TotalTime, vm => vm.DataSize);
            AddPropertyDependencies(vm => vm.ServerTime, vm => vm.ServerTimeDelta);
            AddPropertyDependencies(vm => vm.NetworkTime, vm => vm.NetworkTimeDelta);
            AddPropertyDependencies(vm => vm.ClientTime, vm => vm.ClientTimeDelta);
            AddPropertyDependencies(vm => vm.TotalTime, vm => vm.TotalTimeDelta);
            AddPropertyDependencies(vm => vm.DataSize, vm => vm.DataSizeDelta);
            // A new benchmark step changes every delta at once, so all six deltas are listed here.
            AddPropertyDependencies(vm => vm.BenchmarkTestStep, vm => vm.ServerTimeDelta, vm => vm.NetworkTimeDelta, vm => vm.ClientTimeDelta, vm => vm.TotalTimeDelta, vm => vm.DataSizeDelta, vm => vm.HttpErrorCountDelta);
        }

        TestResultsPerformanceProfileViewModel _profileViewModel;
        /// <summary>
        /// ProfilerTestStep is a reference type and the parent passes its results file's own step
        /// objects, so the setters below change those loaded steps in place.
        /// </summary>
        ProfilerTestStep _testStep;
        ProfilerTestStep _benchmarkTestStep;

        /// <summary>
        /// Stays -1 until the constructor sets it; the profile view model passes 1-based numbers.
        /// </summary>
        int _iStepNumber = -1;
        /// <summary>
        /// Create a new step view model
        /// </summary>
        public TestResultsPerformanceTestStepViewModel(TestResultsPerformanceProfileViewModel profileViewModel, ProfilerTestStep profilerTestStep, ProfilerTestStep benchmarkTestStep, int iStepNumber)
        {
            _profileViewModel = profileViewModel;
            _testStep = profilerTestStep;
            _benchmarkTestStep = benchmarkTestStep;
            _iStepNumber = iStepNumber;
        }

        /// <summary>
        /// The Parent aggregate view model
        /// </summary>
        public TestResultsPerformanceProfileViewModel ProfileViewModel
        {
            get { return _profileViewModel; }
            set { SetProperty(ref _profileViewModel, value, () => ProfileViewModel); }
        }

        /// <summary>
        /// The stepnumber
        /// </summary>
        public int StepNumber
        {
            get { return _iStepNumber; }
            set { SetProperty(ref _iStepNumber, value, () => StepNumber); }
        }

        /// <summary>
        /// The results
        /// </summary>
        public ProfilerTestStep TestStep
        {
            get { return _testStep; }
            set { SetProperty(ref _testStep, value, () => TestStep); }
        }

        /// <summary>
        /// This getter and the field properties below read _testStep directly, so they need a
        /// non-null TestStep.
        /// </summary>
        public string StepText
        {
            get { return _testStep._strStepText; }
            // SetProperty gets a ref to the step's own field, so it writes into the shared
            // ProfilerTestStep and raises notification under StepText.
            set { SetProperty(ref _testStep._strStepText, value, () => StepText); }
        }

        public DateTime StartTime
        {
            get { return _testStep._startTime; }
            set { SetProperty(ref _testStep._startTime, value, () => StartTime); }
        }

        public DateTime StopTime
        {
            get { return _testStep._stopTime; }
            set { SetProperty(ref _testStep._stopTime, value, () => StopTime); }
        }

        public TimeSpan ServerTime
        {
            get { return _testStep._serverTime; }
            set { SetProperty(ref _testStep._serverTime, value, () => ServerTime); }
        }

        public TimeSpan NetworkTime
        {
            get { return _testStep._networkTime; }
            set { SetProperty(ref _testStep._networkTime, value, () => NetworkTime); }
        }

        public TimeSpan ClientTime
        {
            get { return _testStep._clientTime; }
            set { SetProperty(ref _testStep._clientTime, value, () => ClientTime); }
        }

        public TimeSpan TotalTime
        {
            get { return _testStep._totalTime; }
            set { SetProperty(ref _testStep._totalTime, value, () => TotalTime); }
        }

        public ulong DataSize
        {
            get { return _testStep._ulDataSize; }
            set { SetProperty(ref _testStep._ulDataSize, value, () => DataSize); }
        }

        public int HttpErrorCount
        {
            get { return _testStep._iHttpErrorCount; }
            set { SetProperty(ref _testStep._iHttpErrorCount, value, () => HttpErrorCount); }
        }

        /// <summary>
        /// Setting this to null turns every delta below to null.
        /// </summary>
        public ProfilerTestStep BenchmarkTestStep
        {
            get { return _benchmarkTestStep; }
            set { SetProperty(ref _benchmarkTestStep, value, () => BenchmarkTestStep); }
        }


        public TimeSpan? ServerTimeDelta
        {
            // A positive delta means this run took less time than the benchmark; for example, a 2
            // s benchmark minus a 1.5 s run gives +0.5 s.
            get { return _benchmarkTestStep != null ? _benchmarkTestStep._serverTime - _testStep._serverTime : (TimeSpan?)null; }
        }

        public TimeSpan? NetworkTimeDelta
        {
            get { return _benchmarkTestStep != null ? _benchmarkTestStep._networkTime - _testStep._networkTime : (TimeSpan?)null; }
        }

        public TimeSpan? ClientTimeDelta
        {
            get { return _benchmarkTestStep != null ? _benchmarkTestStep._clientTime - _testStep._clientTime : (TimeSpan?)null; }
        }

        /// <summary>
        /// Uses the stored total, not the sum of the server, network and client times.
        /// </summary>
        public TimeSpan? TotalTimeDelta
        {
            get { return _benchmarkTestStep != null ? _benchmarkTestStep._totalTime - _testStep._totalTime : (TimeSpan?)null; }
        }

        public long? DataSizeDelta
        {
            // The subtraction is signed: if this run moved more data than the benchmark the
            // result is negative, e.g. 100 - 101 gives -1.
            get { return _benchmarkTestStep != null ? (long?) ((long)_benchmarkTestStep._ulDataSize - (long)_testStep._ulDataSize) : (long?)null; }
        }

        public int? HttpErrorCountDelta
        {
            // A positive value means this run had fewer HTTP errors than the benchmark; for
            // example, 3 benchmark errors minus 1 gives 2.
            get { return _benchmarkTestStep != null ? (int?)(_benchmarkTestStep._iHttpErrorCount - _testStep._iHttpErrorCount) : (int?)null; }
        }
    }
}
