/*
 * Presents one loaded profiler results file as a bindable view model for the performance views,
 * building its steps, HTTP traffic, counter samples and per-component sample views lazily on first
 * read and caching them. Replacing ResultsFile drops the cached children, so the next reads
 * rebuild them from the new file. Test start and stop times come from the steps and seed the
 * visible and selection windows. ViewingTimeRange is the one entry point that moves the selection
 * and pushes the new range to every sample view model, with a flag that blocks re-entrant updates
 * while that runs.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ArtOfTest.Common;
using static ArtOfTest.Common.TraceInfo;
using ArtOfTest.WebAii.Design.Execution.Profiler;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler;
using ArtOfTest.WebAii.Design.Execution.Profiler.Storage;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Wpf;
using Telerik.TestStudio.Interfaces.Profiler;
#endregion

namespace ArtOfTest.WebAii.Design.UI
{
    public class PerformanceProfileViewModel : ViewModelBase<PerformanceProfileViewModel>
    {
        #region Constructors and Class Methods

        /// <summary>
        /// An already loaded results file wins over the path. The path is only read when no file is
        /// given, and is loaded under the main view model's test id. With neither argument
        /// ResultsFile stays null and every lazy property below yields null or an empty collection.
        /// </summary>
        public PerformanceProfileViewModel(PerformanceMainViewModel mainViewModel, string strResultsFilePath = null,
            ProfilerResultsFile perfResult = null)
        {
            _mainViewModel = mainViewModel;
            if (perfResult != null)
            {
                ResultsFile = perfResult;
                return;
            }
            if (!strResultsFilePath.IsNullOrWhiteSpace())
            {
                ResultsFile = ProfilerResultsFile.Load(mainViewModel.Test.UniqueId, strResultsFilePath, null);
            }
        }

        #endregion

        #region Private Data Members

        private string _strShorthandLabelText;
        private Brush _solidBrush;
        private PerformanceMainViewModel _mainViewModel;
        private ProfilerResultsFile _resultsFile;
        private PerformanceProfileMetadataViewModel _metadataViewModel;
        private Dictionary<string, PerformanceCounterConfigurationSettings> _performanceCounterSamples;
        private FreezableCollection<HttpTrafficEventViewModel> _httpTrafficEventViewModels;
        private FreezableCollection<PerformanceTestStepViewModel> _steps;
        private TimeSpan? _longestStepTotalTime;
        private DateTime? _testStartTime;
        private DateTime? _testStopTime;
        private DateTime? _visibleStartTime;
        private DateTime? _visibleStopTime;
        private DateTime? _selectionStartTime;
        private DateTime? _selectionStopTime;
        private bool _bShowErrorColumn;
        /// <summary>
        /// Guards the ViewingTimeRange setter while it is updating the selection and the sample
        /// view models, so a nested set of the same property in that window is ignored.
        /// </summary>
        private bool _suspendViewingTimeRangePropogation;
        private IPerformanceDataRange _viewingTimeRange;
        /// <summary>
        /// Stays false until the first range with distinct start and stop arrives. Until then,
        /// zero-length ranges passed to the setter are dropped.
        /// </summary>
        private bool _hasRangedChanged;
        private bool _isEntireViewingTimeNotRangeSelected;
        private PerformanceBlendedSampleDataViewModel _blendedSampleDataViewModel;
        private ObservableCollection<IProfilerSampleViewModel> _sampleViewModels;
        private IProfilerSampleViewModel _selectedSampleViewModel;

        #endregion

        #region Public Properties

        public string ShorthandLabelText
        {
            get { return _strShorthandLabelText; }
            set { SetProperty(ref _strShorthandLabelText, value, () => ShorthandLabelText); }
        }

        public Brush SolidBrush
        {
            get { return _solidBrush; }
            set { SetProperty(ref _solidBrush, value, () => SolidBrush); }
        }

        public PerformanceMainViewModel MainViewModel
        {
            get { return _mainViewModel; }
            set { SetProperty(ref _mainViewModel, value, () => MainViewModel); }
        }

        public ProfilerResultsFile ResultsFile
        {
            get { return _resultsFile; }
            set
            {
                // Children are cleared only when SetProperty reports a change, so assigning the
                // same file keeps the cached view models. Setting Steps to null makes the next
                // Steps read rebuild it and reset the cached test times.
                if (SetProperty(ref _resultsFile, value, () => ResultsFile))
                {
                    // Clear dependent properties
                    MetadataViewModel = null;
                    Steps = null;
                    PerformanceCounterSamples = null;
                    HttpTrafficEventViewModels = null;
                    SampleViewModels = null;
                }
            }
        }

        public PerformanceProfileMetadataViewModel MetadataViewModel
        {
            get
            {
                // Created on first read and cached. It stays null while there is no file or the
                // file has no metadata, and the check repeats on each read until both exist.
                if (_metadataViewModel == null && _resultsFile != null && _resultsFile.Metadata != null)
                {
                    _metadataViewModel = new PerformanceProfileMetadataViewModel(MainViewModel, this,
                        _resultsFile.Metadata);
                }
                return _metadataViewModel;
            }
            set { SetProperty(ref _metadataViewModel, value, () => MetadataViewModel); }
        }

        public Dictionary<string, PerformanceCounterConfigurationSettings> PerformanceCounterSamples
        {
            get
            {
                if (_performanceCounterSamples == null && _resultsFile != null)
                {
                    _performanceCounterSamples = _resultsFile.GetPeformanceData();
                }
                return _performanceCounterSamples;
            }
            private set
            {
                // Clearing the samples also clears the blended view's visible subset. Reading
                // BlendedSampleDataViewModel here creates it if it does not yet exist.
                if (SetProperty(ref _performanceCounterSamples, value, () => PerformanceCounterSamples))
                {
                    // Child dependants
                    BlendedSampleDataViewModel.VisiblePerformanceCounterSamples = null;
                }
            }
        }

        public FreezableCollection<HttpTrafficEventViewModel> HttpTrafficEventViewModels
        {
            get
            {
                // Wraps each raw traffic event in a view model that holds a reference back to this
                // profile.
                if (_httpTrafficEventViewModels == null && _resultsFile != null &&
                    _resultsFile.HttpTrafficEvents != null)
                {
                    _httpTrafficEventViewModels =
                        _resultsFile.HttpTrafficEvents.Select(e => new HttpTrafficEventViewModel(this, e))
                            .AsFreezableCollection();
                }
                return _httpTrafficEventViewModels;
            }
            private set
            {
                if (SetProperty(ref _httpTrafficEventViewModels, value, () => HttpTrafficEventViewModels))
                {
                    // Child dependants
                    BlendedSampleDataViewModel.VisibleHttpTrafficEventViewModels = null;
                }
            }
        }

        public FreezableCollection<PerformanceTestStepViewModel> Steps
        {
            get
            {
                if (_steps == null)
                {
                    if (_resultsFile != null && _resultsFile.Steps != null)
                    {
                        // Step numbers are 1-based, so the third step in the file is shown as step
                        // 3.
                        _steps = _resultsFile.Steps.Select((step, index) => new PerformanceTestStepViewModel(this, step, index + 1)).AsFreezableCollection();
                    }
                    else
                    {
                        // With no file or no steps an empty collection is cached, so callers such
                        // as LongestStepTotalTime and TestStartTime can aggregate over it without
                        // a null check.
                        _steps = new FreezableCollection<PerformanceTestStepViewModel>();
                    }
                    // The cached aggregates are cleared whenever the step list is rebuilt, so they
                    // are recomputed from the new steps on their next read.
                    LongestStepTotalTime = null;
                    TestStartTime = null;
                    TestStopTime = null;
                }
                return _steps;
            }
            set { SetProperty(ref _steps, value, () => Steps); }
        }

        public TimeSpan? LongestStepTotalTime
        {
            get
            {
                if (!_longestStepTotalTime.HasValue)
                {
                    // Recomputed only while the cache holds no value. Once set, it sticks until
                    // Steps is rebuilt.
                    _longestStepTotalTime = Steps.MaxKeyOrDefault(s => s.TotalTime);
                }
                return _longestStepTotalTime;
            }
            private set { SetProperty(ref _longestStepTotalTime, value, () => LongestStepTotalTime); }
        }

        public double? LongestStepTotalTimeMilliseconds
        {
            get
            {
                // A null or zero longest time yields null rather than 0. For example, a longest
                // step of 1.5 seconds gives 1500.
                if (LongestStepTotalTime != null && LongestStepTotalTime != new TimeSpan())
                {
                    var longestStepTotalTime = LongestStepTotalTime.Value;
                    return longestStepTotalTime.TotalMilliseconds;
                }
                return null;
            }
        }

        public DateTime? TestStartTime
        {
            get
            {
                if (!_testStartTime.HasValue)
                {
                    // The earliest step start time. When no step supplies one the field stays
                    // null, so this lookup repeats on every read.
                    _testStartTime = Steps.MinKeyOrNull(s => s.StartTime);
                }
                // The fallback is not cached. A read at time T with no step times returns T minus
                // one hour, so the value drifts between reads and the getter never returns null.
                return _testStartTime ?? (DateTime.UtcNow - TimeSpan.FromHours(1));
            }
            set { SetProperty(ref _testStartTime, value, () => TestStartTime); }
        }

        public DateTime? TestStopTime
        {
            get
            {
                if (!_testStopTime.HasValue)
                {
                    _testStopTime = Steps.MaxKeyOrNull(s => s.StopTime);
                }
                // Same pattern as TestStartTime: the latest step stop time, or the current UTC
                // time, uncached, when there is none.
                return _testStopTime ?? DateTime.UtcNow;
            }
            set { SetProperty(ref _testStopTime, value, () => TestStopTime); }
        }

        public DateTime? VisibleStartTime
        {
            get
            {
                if (!_visibleStartTime.HasValue)
                {
                    // Defaults to the test start. Because TestStartTime never returns null, this
                    // getter never returns null either, even after null is assigned.
                    _visibleStartTime = TestStartTime;
                }
                return _visibleStartTime;
            }
            set { SetProperty(ref _visibleStartTime, value, () => VisibleStartTime); }
        }

        public DateTime? VisibleStopTime
        {
            get
            {
                if (!_visibleStopTime.HasValue)
                {
                    _visibleStopTime = TestStopTime;
                }
                return _visibleStopTime;
            }
            set { SetProperty(ref _visibleStopTime, value, () => VisibleStopTime); }
        }

        public DateTime? SelectionStartTime
        {
            get
            {
                if (!_selectionStartTime.HasValue)
                {
                    // Seeded from the test bounds on first read, or after null is assigned. The
                    // non-null result is what makes the DateTime casts in ViewingTimeRange and
                    // SampleViewModels succeed.
                    _selectionStartTime = TestStartTime;
                }
                return _selectionStartTime;
            }
            set { SetProperty(ref _selectionStartTime, value, () => SelectionStartTime); }
        }

        public DateTime? SelectionStopTime
        {
            get
            {
                if (!_selectionStopTime.HasValue)
                {
                    _selectionStopTime = TestStopTime;
                }
                return _selectionStopTime;
            }
            set { SetProperty(ref _selectionStopTime, value, () => SelectionStopTime); }
        }

        public bool ShowErrorColumn
        {
            get { return _bShowErrorColumn; }
            set
            {
                SetProperty(ref _bShowErrorColumn, value, () => ShowErrorColumn);
            }
        }

        public IPerformanceDataRange ViewingTimeRange
        {
            get
            {
                if(_viewingTimeRange == null)
                {
                    // With no range yet assigned, the default spans the current selection, which
                    // itself defaults to the whole test.
                    _viewingTimeRange = new PerformanceDataRangeViewModel((DateTime)SelectionStartTime, (DateTime)SelectionStopTime);
                    TraceInfo.Performance.WriteLine("Viewing time range is null, will be defaulted: {0} to {1}.", _viewingTimeRange.StartTime, _viewingTimeRange.StopTime);
                }

                return _viewingTimeRange;
            }
            set
            {
                if (!_hasRangedChanged)
                {
                    // Before the first real range, a zero-length range only makes sure a default
                    // exists and is then discarded. After that, zero-length ranges are processed
                    // like any other.
                    if (value.StartTime == value.StopTime)
                    {
                        if (_viewingTimeRange == null)
                            _viewingTimeRange = new PerformanceDataRangeViewModel((DateTime)SelectionStartTime, (DateTime)SelectionStopTime);
                        return;
                    }

                    _hasRangedChanged = true;
                }

                // Skipped while a propagation is already running, or when the new range matches
                // the current one by start and stop. Reading ViewingTimeRange here may create the
                // default range first.
                if (!_suspendViewingTimeRangePropogation && !(value != null && ViewingTimeRange.StartTime == value.StartTime && ViewingTimeRange.StopTime == value.StopTime))
                {
                    _suspendViewingTimeRangePropogation = true;
                    if (SetProperty(ref _viewingTimeRange, value, () => ViewingTimeRange))
                    {

                        if (value != null)
                        {
                            // The selection is moved so that start never passes stop in any single
                            // change. Example: selection 30 to 40, new range 10 to 20. Start first
                            // becomes 20 (20 to 40), then stop becomes 20 (20 to 20), then start
                            // becomes 10 (10 to 20). Setting stop first without this check would
                            // briefly produce 30 to 20.
                            if (value.StopTime < SelectionStartTime)
                            {
                                SelectionStartTime = value.StopTime;
                            }
                            if (value.StartTime > SelectionStopTime)
                            {
                                SelectionStopTime = value.StartTime;
                            }

                            // Stop is assigned before start, and the checks above are written for
                            // that order.
                            SelectionStopTime = value.StopTime;
                            SelectionStartTime = value.StartTime;
                            TraceInfo.Performance.WriteLine("Viewing time range overwritten: {0} to {1}.", value.StartTime, value.StopTime);
                        }

                        // Pushes the same range into the blended view and every component sample
                        // view while the suspend flag is set.
                        SampleViewModels.ForEach(vm => vm.ViewingTimeRange = value);

                        // Compares the raw backing fields rather than the defaulted getters. When
                        // no step supplies a start or stop time, the test field stays null and the
                        // flag comes out true.
                        IsEntireViewingTimeRangeNotSelected = _selectionStopTime != _testStopTime || _selectionStartTime != _testStartTime;
                    }
                    // Cleared after the update so the next outside assignment is processed again.
                    _suspendViewingTimeRangePropogation = false;
                }
            }
        }

        public bool IsEntireViewingTimeRangeNotSelected
        {
            get { return _isEntireViewingTimeNotRangeSelected; }
            set { SetProperty(ref _isEntireViewingTimeNotRangeSelected, value, () => IsEntireViewingTimeRangeNotSelected); }
        }

        public PerformanceBlendedSampleDataViewModel BlendedSampleDataViewModel
        {
            get
            {
                if (_blendedSampleDataViewModel == null)
                {
                    // Created once and owned by this profile. ResultsFile never replaces it; only
                    // its visible subsets are cleared.
                    _blendedSampleDataViewModel = new PerformanceBlendedSampleDataViewModel(this);
                }
                return _blendedSampleDataViewModel;
            }
            private set { SetProperty(ref _blendedSampleDataViewModel, value, () => BlendedSampleDataViewModel); }
        }

        public ObservableCollection<IProfilerSampleViewModel> SampleViewModels
        {
            get
            {
                if (_sampleViewModels == null)
                {
                    _sampleViewModels = new ObservableCollection<IProfilerSampleViewModel>();
                    // Without a results file the collection stays empty, so
                    // SelectedSampleViewModel gets null.
                    if (ResultsFile != null)
                    {
                        // The blended view is always added first, which makes it the default
                        // selection.
                        _sampleViewModels.Add(BlendedSampleDataViewModel);

                        foreach (ProfilerComponentWrapperViewModel vm in MainViewModel.ProfilerComponentViewModels)
                        {
                            if (vm.HasSampleView)
                            {
                                // A component that fails to build its sample view is traced and
                                // skipped, so the remaining components still get their views.
                                try
                                {
                                    IProfilerSampleViewModel sample = vm.Component.CreateSampleViewModel();
                                    _sampleViewModels.Add(sample);
                                }
                                catch (Exception exc)
                                {
                                    TraceInfo.Error.ReportException(exc);
                                }
                            }
                        }

                        // A single range instance covering the whole test is shared by every
                        // sample view model. The casts rely on the test times never being null.
                        IPerformanceDataRange testDataRange = new PerformanceDataRangeViewModel((DateTime)TestStartTime, (DateTime)TestStopTime);
                        foreach(IProfilerSampleViewModel vm in _sampleViewModels)
                        {
                            vm.TestTimeRange = testDataRange;
                        }
                    }
                }
                return _sampleViewModels;
            }
            private set { SetProperty(ref _sampleViewModels, value, () => SampleViewModels); }
        }

        public IProfilerSampleViewModel SelectedSampleViewModel
        {
            get
            {
                if (_selectedSampleViewModel == null)
                {
                    // Defaults to the first sample view, normally the blended one. If the
                    // collection is empty the field stays null and the default is retried on each
                    // read.
                    _selectedSampleViewModel = SampleViewModels.FirstOrDefault();
                }
                return _selectedSampleViewModel;
            }
            set { SetProperty(ref _selectedSampleViewModel, value, () => SelectedSampleViewModel); }
        }

        #endregion
    }
}
