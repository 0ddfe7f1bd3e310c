/*
 * Wraps one ProfilerTestStep so its timing, size and error fields can be bound and edited through
 * change-notifying properties. Each getter reads, and each setter writes, the wrapped step's own
 * field. The static constructor groups properties that change together. The millisecond, second
 * and ratio values are computed on every read from the step's time spans. Ratios scale a step's
 * times against the longest step total of the owning PerformanceProfileViewModel.
 */
using System;
using ArtOfTest.WebAii.Design.Execution.Profiler;
using Telerik.TestingFramework;

namespace ArtOfTest.WebAii.Design.UI
{
    using Telerik.TestStudio.Interfaces.Profiler;

    /// <summary>
    /// ViewModel that wraps a <see cref="ProfilerTestStep"/> instance.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Step {StepNumber} ({StartTime} to {StopTime})")]
    public class PerformanceTestStepViewModel : ViewModelBase<PerformanceTestStepViewModel>, IPerformanceDataRange
    {
        private PerformanceProfileViewModel _profileViewModel = null;
        private ProfilerTestStep _profilerTestStep = null;
        /// <summary>
        /// Unlike every other value here, the conflict flag lives on the view model, not in the
        /// wrapped step.
        /// </summary>
        private bool _bHasConflict = false;

        static PerformanceTestStepViewModel()
        {
            // Every wrapper property reads through ProfilerTestStep, so they are all listed as
            // changing with it when the step is replaced.
            AddPropertyDependencies(vm => vm.ProfilerTestStep,
                vm => vm.InError,
                vm => vm.StepNumber,
                vm => vm.StepText,
                vm => vm.StepHashCode,
                vm => vm.StartTime,
                vm => vm.StopTime,
                vm => vm.ServerTime,
                vm => vm.NetworkTime,
                vm => vm.ClientTime,
                vm => vm.TotalTime,
                vm => vm.DataSize,
                vm => vm.HttpErrorCount);
            
            // The derived millisecond values have empty setters, so they are tied to their source
            // span here rather than raising changes themselves.
            AddPropertyDependencies(vm => vm.ClientTime,
                vm => vm.ClientTimeMilliseconds);

            // ServerTime and TotalTime also drive their ratios, which are recomputed from the same
            // span.
            AddPropertyDependencies(vm => vm.ServerTime,
                vm => vm.ServerTimeMilliseconds,
                vm => vm.ServerTimeRatio);
            
            AddPropertyDependencies(vm => vm.TotalTime,
                vm => vm.TotalTimeMilliseconds,
                vm => vm.TotalTimeRatio);
        }

        /// <summary>
        /// Stays -1 until the constructor sets it. StepNumber returns it only when the step carries
        /// no number of its own.
        /// </summary>
        int _iStepNumberFallback = -1;
        /// <summary>
        /// profilerTestStep must not be null, because every property except ProfileViewModel and
        /// HasConflict dereferences it.
        /// </summary>
        public PerformanceTestStepViewModel(PerformanceProfileViewModel profileViewModel, ProfilerTestStep profilerTestStep, int iStepNumberFallback)
        {
            _profileViewModel = profileViewModel;
            _profilerTestStep = profilerTestStep;
            _iStepNumberFallback = iStepNumberFallback;
        }
        
        
        public PerformanceProfileViewModel ProfileViewModel
        {
            get { return _profileViewModel; }
            set { SetProperty(ref _profileViewModel, value, () => ProfileViewModel); }
        }

        public ProfilerTestStep ProfilerTestStep
        {
            get { return _profilerTestStep; }
            // Replacing the step repoints every wrapper property at the new step's fields.
            set { SetProperty(ref _profilerTestStep, value, () => ProfilerTestStep); }
        }

        public bool InError
        {
            get { return _profilerTestStep._inError; }
            // Passing the step's field by ref lets SetProperty update the wrapped ProfilerTestStep
            // directly, not a copy held by this view model.
            set { SetProperty(ref _profilerTestStep._inError, value, () => InError); }
        }

        public int? StepNumber
        {
            // Example: a step with no stored number and a fallback of 3 reports 3, while a stored
            // 7 wins over the fallback. The result is therefore never null.
            get { return _profilerTestStep._iStepNumber ?? _iStepNumberFallback; }
            // Assigning null stores null on the step, after which the getter shows the fallback
            // again.
            set { SetProperty(ref _profilerTestStep._iStepNumber, value, () => StepNumber); }
        }

        public string StepText
        {
            get { return _profilerTestStep._strStepText; }
            set { SetProperty(ref _profilerTestStep._strStepText, value, () => StepText); }
        }
        public DateTime StartTime
        {
            get { return _profilerTestStep._startTime; }
            set { SetProperty(ref _profilerTestStep._startTime, value, () => StartTime); }
        }

        public DateTime StopTime
        {
            get { return _profilerTestStep._stopTime; }
            set { SetProperty(ref _profilerTestStep._stopTime, value, () => StopTime); }
        }

        public TimeSpan ServerTime
        {
            get { return _profilerTestStep._serverTime; }
            set { SetProperty(ref _profilerTestStep._serverTime, value, () => ServerTime); }
        }

        public TimeSpan NetworkTime
        {
            get { return _profilerTestStep._networkTime; }
            set { SetProperty(ref _profilerTestStep._networkTime, value, () => NetworkTime); }
        }

        public TimeSpan ClientTime
        {
            get { return _profilerTestStep._clientTime; }
            set { SetProperty(ref _profilerTestStep._clientTime, value, () => ClientTime); }
        }

        public TimeSpan TotalTime
        {
            get { return _profilerTestStep._totalTime; }
            set { SetProperty(ref _profilerTestStep._totalTime, value, () => TotalTime); }
        }

        public UInt64 DataSize
        {
            get { return _profilerTestStep._ulDataSize; }
            set { SetProperty(ref _profilerTestStep._ulDataSize, value, () => DataSize); }
        }

        public int HttpErrorCount
        {
            get { return _profilerTestStep._iHttpErrorCount; }
            set { SetProperty(ref _profilerTestStep._iHttpErrorCount, value, () => HttpErrorCount); }
        }

        public int StepHashCode
        {
            get { return _profilerTestStep._stepHashCode; }
            set { SetProperty(ref _profilerTestStep._stepHashCode, value, () => StepHashCode); }
        }

        public bool HasConflict
        {
            get { return _bHasConflict; }
            set { SetProperty(ref _bHasConflict, value, () => HasConflict); }
        }

        /// <summary>
        /// The setter discards its value. The number is always read from ClientTime, so a 1.5 s
        /// span gives 1500.
        /// </summary>
        public double ClientTimeMilliseconds
        {
            get { return _profilerTestStep._clientTime.TotalMilliseconds; }
            set { }
        }

        public double ServerTimeMilliseconds
        {
            get { return _profilerTestStep._serverTime.TotalMilliseconds; }
            set { }
        }

        public double TotalTimeMilliseconds
        {
            get { return _profilerTestStep._totalTime.TotalMilliseconds; }
            set { }
        }

        /// <summary>
        /// These are the same spans in seconds: 1500 ms of client time reads as 1.5.
        /// </summary>
        public double ClientTimeSeconds
        {
            get { return _profilerTestStep._clientTime.TotalSeconds; }
            set { }
        }

        public double ServerTimeSeconds
        {
            get { return _profilerTestStep._serverTime.TotalSeconds; }
            set { }
        }

        public double TotalTimeSeconds
        {
            get { return _profilerTestStep._totalTime.TotalSeconds; }
            set { }
        }

        public double ClientTimeRatio
        {
            // Gives the fraction of the profile's longest step total time. With a 250 ms client
            // time and a longest step of 1000 ms, this is 0.25. Reading .Value throws
            // InvalidOperationException when the profile has no longest step time, and a null
            // ProfileViewModel throws as well.
            get { return ClientTimeMilliseconds / ProfileViewModel.LongestStepTotalTimeMilliseconds.Value; }
        }

        public double ServerTimeRatio
        {
            get { return ServerTimeMilliseconds / ProfileViewModel.LongestStepTotalTimeMilliseconds.Value; }
        }

        public double TotalTimeRatio
        {
            // Uses the same divisor as the other two ratios, applied here to the step's whole
            // TotalTime.
            get { return TotalTimeMilliseconds / ProfileViewModel.LongestStepTotalTimeMilliseconds.Value; }
        }
    }
}
