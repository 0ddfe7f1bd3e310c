using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.TestingFramework.Extensions;
using ArtOfTest.WebAii.Design.Execution.Profiler;
using ArtOfTest.WebAii.Design.Execution.Profiler.Storage;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestingFramework;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// View model of the performance tab: the test whose profiles are shown, the profiles stored in
    /// its results directory (the .tsperf files the profiler writes), the profile being viewed, the
    /// benchmark profile that the others are compared with, and the profiler components.
    /// </summary>
    public class PerformanceMainViewModel : ViewModelBase<PerformanceMainViewModel>
    {
        #region Fields

        private Test _test;
        private ObservableCollection<PerformanceProfileMetadataViewModel> _allProfiles;
        private PerformanceProfileViewModel _activeProfile;
        private PerformanceProfileMetadataViewModel _benchmarkProfile;
        private ObservableCollection<ProfilerComponentWrapperViewModel> _profilerComponentViewModels;
        private bool _isBusy;
        private string _busyContent;
        private string _lastProfileLog;
        private StandaloneHost _uiProject;
        private PerformanceConfigurationViewModel _configurationViewModel;
        private bool _isProfilerRunning;
        private BrowserType _profilerRunBrowserType;
        private ExecutionReturnValues _lastProfilerRunResult;
        private bool _testSwitchedAndNeedsAttention;

        #endregion

        #region Properties

        /// <summary>
        /// The test whose profiles are shown. Another test drops the loaded profiles, the active
        /// one and the benchmark.
        /// </summary>
        public Test Test
        {
            get { return _test; }
            set
            {
                if (SetProperty(ref _test, value, () => Test))
                {
                    TestSwitchedAndNeedsAttention = value != null;
                    AllProfiles = null;
                    ActiveProfile = null;
                    BenchmarkProfile = null;
                }
            }
        }

        /// <summary>
        /// The profiles of the test, filled by EnumProfilesAsync; null until then.
        /// </summary>
        public ObservableCollection<PerformanceProfileMetadataViewModel> AllProfiles
        {
            get { return _allProfiles; }
            set { SetProperty(ref _allProfiles, value, () => AllProfiles); }
        }

        public PerformanceProfileViewModel ActiveProfile
        {
            get { return _activeProfile; }
            set { SetProperty(ref _activeProfile, value, () => ActiveProfile); }
        }

        /// <summary>
        /// The profile the others are compared with. The old and the new benchmark are told, so
        /// their IsBenchmark check boxes follow.
        /// </summary>
        public PerformanceProfileMetadataViewModel BenchmarkProfile
        {
            get { return _benchmarkProfile; }
            set
            {
                var old = _benchmarkProfile;
                if (SetProperty(ref _benchmarkProfile, value, () => BenchmarkProfile))
                {
                    if (old != null)
                    {
                        old.ExternallyNotifyIsBenchmarkChanged();
                    }
                    if (value != null)
                    {
                        value.ExternallyNotifyIsBenchmarkChanged();
                    }
                }
            }
        }

        /// <summary>
        /// One wrapper for each profiler component found (ProfilerComponents).
        /// </summary>
        public ObservableCollection<ProfilerComponentWrapperViewModel> ProfilerComponentViewModels
        {
            get
            {
                if (_profilerComponentViewModels == null)
                {
                    _profilerComponentViewModels = new ObservableCollection<ProfilerComponentWrapperViewModel>(
                        ProfilerComponents.AllProfilerComponents.Select(c => new ProfilerComponentWrapperViewModel(this, c)));
                }
                return _profilerComponentViewModels;
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value, () => IsBusy); }
        }

        public string BusyContent
        {
            get { return _busyContent; }
            set { SetProperty(ref _busyContent, value, () => BusyContent); }
        }

        /// <summary>
        /// The log of the last profiler run, shown by the history view's "Test Log" link.
        /// </summary>
        public string LastProfileLog
        {
            get { return _lastProfileLog; }
            set { SetProperty(ref _lastProfileLog, value, () => LastProfileLog); }
        }

        /// <summary>
        /// The host of the project (the view's host), whose test events the tab follows.
        /// </summary>
        public StandaloneHost UIProject
        {
            get { return _uiProject; }
            set { SetProperty(ref _uiProject, value, () => UIProject); }
        }

        public PerformanceConfigurationViewModel ConfigurationViewModel
        {
            get
            {
                if (_configurationViewModel == null)
                {
                    _configurationViewModel = new PerformanceConfigurationViewModel(this);
                }
                return _configurationViewModel;
            }
        }

        /// <summary>
        /// True while another test was chosen and the welcome view asks for the user's attention;
        /// the welcome view's close button clears it.
        /// </summary>
        public bool TestSwitchedAndNeedsAttention
        {
            get { return _testSwitchedAndNeedsAttention; }
            set { SetProperty(ref _testSwitchedAndNeedsAttention, value, () => TestSwitchedAndNeedsAttention); }
        }

        /// <summary>
        /// The browser the next profiler run uses.
        /// </summary>
        public BrowserType ProfilerRunBrowserType
        {
            get { return _profilerRunBrowserType; }
            set { SetProperty(ref _profilerRunBrowserType, value, () => ProfilerRunBrowserType); }
        }

        public bool IsProfilerRunning
        {
            get { return _isProfilerRunning; }
            private set { SetProperty(ref _isProfilerRunning, value, () => IsProfilerRunning); }
        }

        /// <summary>
        /// What the engine returned for the last profiler run; null while a run goes on and after a
        /// run that failed to start or was aborted.
        /// </summary>
        public ExecutionReturnValues LastProfilerRunResult
        {
            get { return _lastProfilerRunResult; }
            private set { SetProperty(ref _lastProfilerRunResult, value, () => LastProfilerRunResult); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts a profiling run of the test (a quick execution with the profiler on, its results
        /// written to the test's results directory) in the browser ProfilerRunBrowserType names.
        /// IsProfilerRunning is true until it ends; then LastProfilerRunResult holds what the engine
        /// returned (or LastProfileLog why it did not run) and the profile list is read again.
        /// </summary>
        public void RunProfiler()
        {
            if (IsProfilerRunning || Test == null)
            {
                return;
            }

            var settings = new Settings();
            settings.Web.DefaultBrowser = ProfilerRunBrowserType;
            settings.Web.IsProfilingExecution = true;

            DesignTimeExecutionParams qp = DesignTimeExecutionParams.CreateNew(Test, settings, new DebuggerOptions(), ExecutionType.QuickExecution);
            qp.ProfilerConfiguration = Test.LoadProfilerConfiguration();
            settings.Web.CollectServerProfilingSampleData = qp.ProfilerConfiguration.Metadata._bCollectProfilerSampleData;

            LastProfilerRunResult = null;
            IsProfilerRunning = true;

            var dispatcher = Dispatcher;
            DesignTimeExecution.Execute(qp,
                completed => dispatcher.BeginInvoke(new Action(() => OnProfilerRunEnded(completed.Result, null))),
                error => dispatcher.BeginInvoke(new Action(() => OnProfilerRunEnded(null, error.Error))),
                null);
        }

        /// <summary>
        /// Stops the profiling run going on.
        /// </summary>
        public void AbortProfiler()
        {
            if (IsProfilerRunning)
            {
                DesignTimeExecution.Abort();
            }
        }

        private async void OnProfilerRunEnded(ExecutionReturnValues result, string error)
        {
            LastProfilerRunResult = result;
            LastProfileLog = error ?? (result != null && result.TestResult != null ? result.TestResult.Message : null);
            IsProfilerRunning = false;
            await EnumProfilesAsync();
        }

        /// <summary>
        /// Reads the metadata of every profile (.tsperf) in the test's results directory, off the
        /// UI thread, and sets AllProfiles to them, oldest first. Files of another test or that
        /// can't be read are skipped.
        /// </summary>
        public async Task EnumProfilesAsync()
        {
            var test = Test;
            if (test == null)
            {
                AllProfiles = null;
                return;
            }

            string directory = test.ProfilerResultsDirectory.TrimToEmpty();
            if (directory.Length == 0)
            {
                directory = Directory.GetCurrentDirectory();
            }

            var files = await Task.Run(() =>
            {
                if (!Directory.Exists(directory))
                {
                    return new ProfilerResultsFile[0];
                }
                return Directory.GetFiles(directory, "*.tsperf")
                    .Select(path =>
                    {
                        try
                        {
                            return ProfilerResultsFile.Load(test.UniqueId, path, null);
                        }
                        catch (Exception exc)
                        {
                            TraceInfo.Error.ReportException(exc);
                            return null;
                        }
                    })
                    .Where(f => f != null)
                    .ToArray();
            });

            // The test may have changed while the files were read.
            if (test != Test)
            {
                return;
            }

            var profiles = new ObservableCollection<PerformanceProfileMetadataViewModel>(
                files.OrderBy(f => f.Metadata._startTime)
                     .Select(f => new PerformanceProfileMetadataViewModel(this, null, f.Metadata)));
            for (int i = 0; i < profiles.Count; i++)
            {
                profiles[i].Index = i + 1;
            }
            AllProfiles = profiles;
        }

        /// <summary>
        /// Deletes a profile's file and takes it out of the list; a deleted benchmark or active
        /// profile is dropped too.
        /// </summary>
        public void DeleteProfile(PerformanceProfileMetadataViewModel profile)
        {
            if (profile == null)
            {
                return;
            }

            if (File.Exists(profile.FilePath))
            {
                File.Delete(profile.FilePath);
            }

            if (AllProfiles != null)
            {
                AllProfiles.Remove(profile);
            }
            if (BenchmarkProfile == profile)
            {
                BenchmarkProfile = null;
            }
            if (ActiveProfile != null && ActiveProfile.ResultsFile != null &&
                ActiveProfile.ResultsFile.Metadata._resultsId == profile.Metadata._resultsId)
            {
                ActiveProfile = null;
            }
        }

        /// <summary>
        /// The test is being saved: the metadata of the loaded profiles (a description saves itself
        /// when edited, the choice to collect sample data does not) is saved with it.
        /// </summary>
        public void OnTestSaving()
        {
            if (AllProfiles == null || Test == null)
            {
                return;
            }
            foreach (var profile in AllProfiles)
            {
                profile.Save();
            }
        }

        #endregion
    }
}
