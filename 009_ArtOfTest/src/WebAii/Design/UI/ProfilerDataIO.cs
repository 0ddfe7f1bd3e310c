/*
 * Wraps a profiler results metadata record so a UI can bind to it, and describes a fixed time
 * range. PerformanceProfileMetadataViewModel passes the fields of the wrapped metadata through
 * SetProperty by reference, so each edit changes that shared metadata object directly. Whether a
 * profile is the benchmark is not stored here: the getter compares result ids with the main view
 * model's BenchmarkProfile, and the setter replaces that profile. Changing the description reloads
 * the results file and saves it with this metadata. PerformanceDataRangeViewModel takes a start
 * and stop time in its constructor and exposes them read-only.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// View Model for a PerformanceProfileMetadata instance. Used to wrap and bind to
    /// the Metadata data.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("ID = {Metadata._resultsId}, Timestamp = {Metadata._startTime}, Description = {Metadata._strDescription}")]
    public class PerformanceProfileMetadataViewModel : Telerik.TestingFramework.ViewModelBase<PerformanceProfileMetadataViewModel>
    {
        #region Member Variables

        /// <summary>
        /// Holds the benchmark selection and the test whose id Save uses; Save needs this and its
        /// Test to be non-null.
        /// </summary>
        private PerformanceMainViewModel _mainViewModel;
        private PerformanceProfileViewModel _profileViewModel;
        /// <summary>
        /// May be null from the constructor; the Metadata getter creates an empty record on first
        /// read.
        /// </summary>
        private ArtOfTest.WebAii.Design.Execution.Profiler.ProfilerResultsMetadata _metadata;

        #endregion

        #region Static Constructors

        /// <summary>
        /// Runs once for the type and registers Metadata as depending on the listed properties,
        /// which all read from Metadata.
        /// </summary>
        static PerformanceProfileMetadataViewModel()
        {
            // Have the Metadata property depend on these other properties so it
            // will be notified when they change
            Telerik.TestingFramework.ViewModelBase<PerformanceProfileMetadataViewModel>.AddPropertyDependencies<PerformanceProfileMetadataViewModel>(vm => vm.Metadata,
            vm => vm.BrowserType,
            vm => vm.Description,
            vm => vm.FilePath,
            vm => vm.IsBenchmark,
            vm => vm.TotalTime,
            vm => vm.CollectProfilerSampleData,
            vm => vm.Timestamp);
        }

        #endregion

        #region Construction

        public PerformanceProfileMetadataViewModel(PerformanceMainViewModel mainViewModel, PerformanceProfileViewModel profileViewModel, ArtOfTest.WebAii.Design.Execution.Profiler.ProfilerResultsMetadata metadata)
        {
            _mainViewModel = mainViewModel;
            _profileViewModel = profileViewModel;
            _metadata = metadata;
        }

        #endregion

        #region Properties

        public PerformanceMainViewModel MainViewModel
        {
            get { return _mainViewModel; }
            set { SetProperty(ref _mainViewModel, value, () => MainViewModel); }
        }

        public PerformanceProfileViewModel ProfileViewModel
        {
            get { return _profileViewModel; }
            set { SetProperty(ref _profileViewModel, value, () => ProfileViewModel); }
        }

        public ArtOfTest.WebAii.Design.Execution.Profiler.ProfilerResultsMetadata Metadata
        {
            get
            {
                // Every pass-through property reads Metadata first, so a null record is replaced
                // before any field is read or written by reference.
                if (_metadata == null)
                {
                    _metadata = new ArtOfTest.WebAii.Design.Execution.Profiler.ProfilerResultsMetadata();
                }

                return _metadata;
            }
            set
            {
                SetProperty(ref _metadata, value, () => Metadata);
            }
        }

        public ArtOfTest.WebAii.Design.Execution.Profiler.Storage.ProfilerResultsFile ResultsFile
        {
            get
            {
                // Returns null when no profile view model is set.
                if( ProfileViewModel != null )
                {
                    return ProfileViewModel.ResultsFile;
                }
                return null;
            }
        }

        /// <summary>
        /// IsBenchmark is computed from the main view model, so a benchmark change made through
        /// another instance is only reported here by calling this.
        /// </summary>
        public void ExternallyNotifyIsBenchmarkChanged()
        {
            OnPropertyChanged(() => IsBenchmark);
        }

        public bool IsBenchmark
        {
            get
            {
                // Example: if the benchmark's id equals this id and is not Guid.Empty, the result
                // is true; two profiles that both have an empty id never count as the benchmark.
                return _mainViewModel != null &&
                       _mainViewModel.BenchmarkProfile != null &&
                       _mainViewModel.BenchmarkProfile._metadata._resultsId == this.Metadata._resultsId &&
                       this.Metadata._resultsId != System.Guid.Empty;
            }
            set
            {
                // The set is ignored with no main view model, no test, or an empty result id.
                if (_mainViewModel != null && _mainViewModel.Test != null && this.Metadata._resultsId != System.Guid.Empty)
                {
                    // True makes this profile the benchmark and replaces any other one; no change
                    // is raised on the replaced instance here.
                    if (value
                        )
                    {
                        OnPropertyChanging(() => this.IsBenchmark);

                        _mainViewModel.BenchmarkProfile = this;

                        OnPropertyChanged(() => this.IsBenchmark);
                    }
                    else if (_mainViewModel.BenchmarkProfile != null && _mainViewModel.BenchmarkProfile._metadata._resultsId == this.Metadata._resultsId)
                    {
                        OnPropertyChanging(() => this.IsBenchmark);

                        _mainViewModel.BenchmarkProfile = null;

                        OnPropertyChanged(() => this.IsBenchmark);
                    }
                }
            }
        }

        public string FilePath
        {
            get { return Metadata._strFilePath; }
            // Passing the field by reference writes straight into the shared metadata object.
            set { SetProperty(ref Metadata._strFilePath, value, () => FilePath); }
        }

        public System.DateTime Timestamp
        {
            get { return Metadata._startTime; }
            set { SetProperty(ref Metadata._startTime, value, () => Timestamp); }
        }

        public System.DateTime TimestampInLocalTime
        {
            get
            {
                // DateTime.ToLocalTime returns a Local value unchanged and treats an Unspecified
                // value as UTC.
                return this.Timestamp.ToLocalTime();
            }
        }

        public System.TimeSpan TotalTime
        {
            get { return Metadata._totalTime; }
            set { SetProperty(ref Metadata._totalTime, value, () => TotalTime); }
        }

        /// <summary>
        /// Derived from TotalTime, so writes are discarded; for example, 1.5 seconds reads as 1500
        /// here and 1.5 in TotalTimeSeconds.
        /// </summary>
        public double TotalTimeMilliseconds
        {
            get { return Metadata._totalTime.TotalMilliseconds; }
            set { }
        }
        public double TotalTimeSeconds
        {
            get { return Metadata._totalTime.TotalSeconds; }
            set { }
        }

        /// <summary>
        /// Starts at 1 and changes only through its setter.
        /// </summary>
        private int _iIndex = 1;
        public int Index
        {
            get { return _iIndex; }
            set { SetProperty(ref _iIndex, value, () => Index); }
        }

        public bool CollectProfilerSampleData
        {
            get { return Metadata._bCollectProfilerSampleData; }
            set { SetProperty(ref Metadata._bCollectProfilerSampleData, value, () => CollectProfilerSampleData); }
        }

        public string Description
        {
            get { return Metadata._strDescription; }
            set
            {
                // Saves only when SetProperty reports a change, so setting the same text does not
                // touch the file.
                if (SetProperty(ref Metadata._strDescription, value, () => Description))
                {
                    Save();
                }
            }
        }

        public void Save()
        {
            // Reloads the file by test id and path, copies this metadata onto it and writes it
            // back; when Load returns null, nothing is saved.
            var prf = ArtOfTest.WebAii.Design.Execution.Profiler.Storage.ProfilerResultsFile.Load(_mainViewModel.Test.Id, Metadata._strFilePath, null);
            if (prf != null)
            {
                prf.Metadata = Metadata;
                prf.Save(null);
            }
        }

        public ArtOfTest.WebAii.Core.BrowserExecutionType BrowserType
        {
            get { return Metadata._browserType; }
            set { SetProperty(ref Metadata._browserType, value, () => BrowserType); }
        }

        #endregion
    }

    /// <summary>
    /// An immutable time range, used as an IPerformanceDataRange.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{StartTime} to {StopTime}")]
    internal class PerformanceDataRangeViewModel : Telerik.TestingFramework.ViewModelBase<PerformanceDataRangeViewModel>, Telerik.TestStudio.Interfaces.Profiler.IPerformanceDataRange
    {
        public System.DateTime StartTime
        {
            get { return _startTime; }
        }

        public System.DateTime StopTime
        {
            get { return _stopTime; }
        }

        private System.DateTime _startTime = System.DateTime.MinValue;
        private System.DateTime _stopTime = System.DateTime.MaxValue;

        public PerformanceDataRangeViewModel(System.DateTime startTime, System.DateTime stopTime)
        {
            _startTime = startTime;
            _stopTime = stopTime;
            // Called after both times are assigned; neither time has a setter, so the values given
            // here remain the range.
            this.Freeze();
        }
    }
}
