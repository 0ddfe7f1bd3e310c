/*
 * WPF code-behind for the performance view. Initialize receives a StandaloneHost, hands it to the
 * view model, subscribes to the host's test deleted, selected and saving events through the Host
 * setter, and then loads the stored profiles asynchronously while the view model reports busy.
 * Ribbon commands arrive through CanExecute and HandleCommand, which open the profile
 * configuration dialog or switch between the steps and history panes through ShowHistoryView.
 * PerformanceRunProfiler starts a run. When the view model's IsProfilerRunning turns false,
 * IsProfilerRunning_Changed clears the busy state and shows either the steps pane or an error
 * window. The view model is read from DataContext, so DataContext must be set before Initialize,
 * Host or any command is used.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.UI;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Wpf;
using Telerik.TestStudio.BaseUI.UI;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.Execution.Profiler.Storage;
using System.ComponentModel;
using System.IO;
using ModalWindow = ArtOfTest.Common.Design.UI.ModalWindow;

namespace ArtOfTest.WebAii.Design.UI
{
	/// <summary>
	/// Interaction logic for PerformanceMainView.xaml
	/// </summary>
    [WPFToolkit.TemplateVisualState(Name = SHOW_PERFORMANCE_WELCOME_VIEW_STATE, GroupName = "PerformanceWelcomeViewStateGroup")]
    [WPFToolkit.TemplateVisualState(Name = HIDE_PERFORMANCE_WELCOME_VIEW_STATE, GroupName = "PerformanceWelcomeViewStateGroup")]
    [WPFToolkit.TemplateVisualState(Name = SHOW_ANALYZE_VIEW_STATE, GroupName = "AnalyzeViewStateGroup")]
    [WPFToolkit.TemplateVisualState(Name = HIDE_ANALYZE_VIEW_STATE, GroupName = "AnalyzeViewStateGroup")]
    [WPFToolkit.TemplateVisualState(Name = SHOW_HISTORY_VIEW_STATE, GroupName = "HistoryViewStateGroup")]
    [WPFToolkit.TemplateVisualState(Name = HIDE_HISTORY_VIEW_STATE, GroupName = "HistoryViewStateGroup")]
    [WPFToolkit.TemplateVisualState(Name = SHOW_LOADING_SCREEN_STATE, GroupName = "LoadingScreenStateGroup")]
    [WPFToolkit.TemplateVisualState(Name = HIDE_LOADING_SCREEN_STATE, GroupName = "LoadingScreenStateGroup")]
    public partial class PerformanceMainView : UserControl, IStandaloneView, ICommandHandler
    {
        #region Constants
        /// <summary>
        /// These are the visual state names used in the TemplateVisualState attributes above; each
        /// show/hide pair shares one state group, so only one state of a pair is active at a time.
        /// </summary>
        internal const string SHOW_PERFORMANCE_WELCOME_VIEW_STATE = "ShowPerformanceWelcomeViewState";
        internal const string HIDE_PERFORMANCE_WELCOME_VIEW_STATE = "HidePerformanceWelcomeViewState";
        internal const string SHOW_ANALYZE_VIEW_STATE = "ShowAnalyzeViewState";
        internal const string HIDE_ANALYZE_VIEW_STATE = "HideAnalyzeViewState";
        internal const string SHOW_HISTORY_VIEW_STATE = "ShowHistoryViewState";
        internal const string HIDE_HISTORY_VIEW_STATE = "HideHistoryViewState";
        internal const string SHOW_LOADING_SCREEN_STATE = "ShowLoadingPanelState";
        internal const string HIDE_LOADING_SCREEN_STATE = "HideLoadingPanelState";
        internal const int MaxStepsVisibleInChart = 10;
        #endregion //Constants

        #region Fields (1)

        /// <summary>
        /// The host for this UI. 
        /// </summary>
        private StandaloneHost _host;
        #endregion //Fields

        #region Ctor (1)
        /// <summary>
        /// Default Ctor
        /// </summary>
        public PerformanceMainView()
        {
            // Loads the XAML, which creates the named parts used below, such as
            // _mainContentSelector, _historyContent, _stepsContent and _detailsView.
            InitializeComponent();
        }

        #endregion //Ctor

        #region Properties (10)

        /// <value>The view model.</value>
        internal PerformanceMainViewModel ViewModel
        {
            get
            {
                // Yields null when DataContext is not a PerformanceMainViewModel; the members
                // below dereference it without a check.
                return DataContext as PerformanceMainViewModel;
            }
        }

        /// <summary>
        /// Check if host was set and initialized again when a new profile is created..
        /// </summary>
        /// <value><c>true</c> if is host initialized; otherwise, <c>false</c>.</value>
        public bool IsHostInitialized { get; private set; }

        /// <summary>
        /// The steps run in order: the view model gets the host, then the Host setter subscribes to
        /// host events and may fill ViewModel.Test, and only then is the profile list enumerated.
        /// Because the method is async void, callers cannot await the end of the load.
        /// </summary>
        public async void Initialize(StandaloneHost host)
        {
            ViewModel.UIProject = host;

            Host = host;

            // Only changes of IsProfilerRunning are forwarded to IsProfilerRunning_Changed; other
            // view-model property changes are ignored here.
            ViewModel.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e)
            {
                if (e.PropertyName == "IsProfilerRunning")
                {
                    IsProfilerRunning_Changed(sender, e);
                }
            };

            // Set true here and reset to false in _host_TestSelected.
            IsHostInitialized = true;

            ViewModel.BusyContent = "Loading local performance results...";
            // IsBusy stays true until EnumProfilesAsync completes; the busy text is set first so
            // it is already in place when the indicator appears.
            ViewModel.IsBusy = true;
            await ViewModel.EnumProfilesAsync();
            ViewModel.IsBusy = false;
        }


        /// <summary>
        /// Gets the host for this UI. 
        /// </summary>
        public StandaloneHost Host
        {
            get
            {
                return _host;

            }
            set
            {
                // Assigning the same host again does nothing, so the same handlers are never
                // subscribed twice.
                if (value != _host)
                {
                    // Unregister any event handlers we registered to the 
                    // old host.
                    if (_host != null)
                    {
                        // Detaches from the previous host first so its events no longer reach this
                        // view after the switch.
                        _host.TestDeleted -= new EventHandler<DeleteTestEventArg>(_host_TestDeleted);
                        _host.TestSelected -= new EventHandler<TestEventArg>(_host_TestSelected);
                        _host.TestSaving -= new EventHandler<TestEventArg>(_host_TestSaving);
                    }

                    _host = value;

                    _host.TestDeleted += new EventHandler<DeleteTestEventArg>(_host_TestDeleted);
                    _host.TestSelected += new EventHandler<TestEventArg>(_host_TestSelected);
                    _host.TestSaving += new EventHandler<TestEventArg>(_host_TestSaving);


                    // Fills the test only when none is set yet, using the orchestrator's active
                    // test; if that object is not a Test, the as cast leaves it null.
                    if (ViewModel.Test == null)
                    {
                        ViewModel.Test = Orchestrator.Current.ActiveTest as Test;
                    }
                }
            }
        }

        public bool ShowHistoryView
        {
            // True only when the selector shows _historyContent. Any other selected item reads as
            // false.
            get { return _mainContentSelector.SelectedItem == _historyContent; }
            set
            {
                if (value != ShowHistoryView)
                {
                    // Setting false always selects _stepsContent. For example, if a third item is
                    // selected, the getter returns false, so setting false changes nothing because
                    // the value already matches.
                    _mainContentSelector.SelectedItem = value ? _historyContent : _stepsContent;
                }
            }
        }
        #endregion //Properties

        #region Methods (13)

        private void _viewHistoryButton_Click(object sender, RoutedEventArgs e)
        {
            // Goes through HandleCommand so that the button and the ribbon command share one path;
            // null is accepted because HandleCommand never reads its event args.
            HandleCommand(RibbonCommands.PerformanceShowHistory, null);
        }

        private void _hideHistoryButton_Click(object sender, RoutedEventArgs e)
        {
            ShowHistoryView = false;
        }
        # region Command Handling

        // Public methods (2) 

        /// <summary>
        /// This method determines whether this logical tab can handle
        /// the specified command's execution.
        /// </summary>
        /// <param name="command">The command to check.</param>
        /// <param name="e">The event args for the executing command.</param>
        /// <returns>true if the command can be handled, false otherwise.</returns>
        public bool CanExecute(RoutedCommand command, CanExecuteRoutedEventArgs e)
        {
            // Defaults to enabled, and only the run-profiler command gets a condition. The listed
            // commands and any unlisted command stay executable.
            e.CanExecute = true;

            if (command == RibbonCommands.PerformanceRunProfiler)
            {
                // Disabled while a run is in progress, when no test is selected, or until the
                // first-time configuration is complete.
                e.CanExecute = !ViewModel.IsProfilerRunning && ViewModel.Test != null && ViewModel.ConfigurationViewModel.FirstTimeUserConfigurationComplete;
            }
            else if (command == RibbonCommands.PerformanceCreateNewProfile ||
                     command == RibbonCommands.PerformanceShowMainProfile ||
                     command == RibbonCommands.PerformanceShowHistory ||
                     command == RibbonCommands.PerformanceCompareProfiles ||
                     command == RibbonCommands.PerformanceShowOptions)
            {
                // Do nothing
            }
            return e.CanExecute;
        }

        /// <summary>
        /// Executes the performance run profiler quick execution
        /// </summary>
        /// <param name="browserType">Type of the browser.</param>
        public void PerformanceRunProfiler(BrowserType browserType)
        {
            // If the host will not prepare the test, the UI switches to the Record context and no
            // profiler run starts.
            if (!Host.PrepareToExecuteTest(ViewModel.Test, true))
            {
                Host.UIInteraction.SwitchUIContext(UIWindowsContext.Record);
                return;
            }

            // The browser type is stored on the view model before RunProfiler is called.
            ViewModel.ProfilerRunBrowserType = browserType;
            ViewModel.RunProfiler();

            ViewModel.BusyContent = "Running the Performance Test";
            // Busy reflects whether the run actually started. If RunProfiler leaves
            // IsProfilerRunning false, no busy indicator is shown.
            ViewModel.IsBusy = ViewModel.IsProfilerRunning;
            Telerik.TestStudio.Analytics.AnalyticsManager.Instance.TrackEvent("Execution", "Performance", "QuickExecution", 1);
        }

        /// <summary>
        /// This method handles the command execution.
        /// </summary>
        /// <param name="command">The command to execute.</param>
        /// <param name="e">The event args for the executing command.</param>
        public void HandleCommand(RoutedCommand command, ExecutedRoutedEventArgs e)
        {
            // Commands not listed here are ignored.
            if (command == RibbonCommands.PerformanceCreateNewProfile)
            {
                // Opens the configuration dialog at 800 by 800, bound to the view model's
                // ConfigurationViewModel.
                ModalWindow.Show(new PerformanceConfigurationView
                {
                    DataContext = ViewModel.ConfigurationViewModel
                }, 800, 800);
            }
            else if (command == RibbonCommands.PerformanceShowMainProfile)
            {
                ShowHistoryView = false;

            }
            else if (command == RibbonCommands.PerformanceShowHistory)
            {
                ShowHistoryView = true;
            }
        }
        #endregion //Command Handling

        public void LoadProfilerResult(string strResultsFilePath, bool reloadHistory, ProfilerResultsFile perfResult = null)
        {
            // Shows a wait cursor while the results load.
            CursorManager.DoWaitUntilIdle(this);

            // Replaces the active profile with one built from the results path and the optional
            // already-loaded result, which defaults to null.
            ViewModel.ActiveProfile = new PerformanceProfileViewModel(ViewModel, strResultsFilePath, perfResult);
            // Refreshes the details view after the active profile has been replaced.
            _detailsView.UpdateBlendedView();

            if (reloadHistory)
            {
                // Clears AllProfiles only when reloadHistory is true; otherwise the list is left
                // as it is.
                ViewModel.AllProfiles = null;
            }

            // Always ends on the steps pane, showing the profile just loaded.
            ShowHistoryView = false;
        }

        private void _host_TestDeleted(object sender, ArtOfTest.WebAii.Design.EventArguments.DeleteTestEventArg e)
        {
            // Clears the selected test only when the deleted test has the same UniqueId; deleting
            // another test leaves it unchanged.
            if (ViewModel.Test != null && ViewModel.Test.UniqueId == e.Test.UniqueId)
            {
                ViewModel.Test = null;
            }
        }

        private void _host_TestSelected(object sender, ArtOfTest.WebAii.Design.EventArguments.TestEventArg e)
        {
            // Marks the host as needing initialization again for the newly selected test, then
            // shows that test's history.
            IsHostInitialized = false;
            ViewModel.Test = e.Test as Test;
            _detailsView.UpdateBlendedView();

            ShowHistoryView = true;
        }

        private void _host_TestSaving(object sender, ArtOfTest.WebAii.Design.EventArguments.TestEventArg e)
        {
            ViewModel.OnTestSaving();
        }

        private void OnCancelProfileRunButtonClick(object sender, RoutedEventArgs e)
        {
            ViewModel.AbortProfiler();
        }

        private void IsProfilerRunning_Changed(object sender, EventArgs e)
        {
            // Runs on every change of IsProfilerRunning, so the busy indicator turns on when a run
            // starts and off when it ends.
            ViewModel.BusyContent = "Running the Performance Test";
            ViewModel.IsBusy = ViewModel.IsProfilerRunning;

            if (!ViewModel.IsProfilerRunning)
            {
                // When there is no last result or no TestResult, nothing else happens after the
                // run ends.
                if (ViewModel.LastProfilerRunResult != null && ViewModel.LastProfilerRunResult.TestResult != null)
                {
                    var path = string.Empty;

                    // For data-driven results only the last iteration's profiler path is used.
                    // With three iterations, the third one's path is checked.
                    if (ViewModel.LastProfilerRunResult.TestResult.IsDataDrivenResult)
                    {
                        path = ViewModel.LastProfilerRunResult.TestResult.DataIterationResults.Last().Result.ProfilerResultsPath;

                    }
                    else
                    {
                        path = ViewModel.LastProfilerRunResult.TestResult.ProfilerResultsPath;
                    }

                    // File.Exists returns false for a null or empty path, so a result without a
                    // path leads to the error window.
                    if (File.Exists(path))
                    {
                        _mainContentSelector.SelectedItem = _stepsContent;
                    }
                    else
                    {
                        // Shows the test result's message in a read-only text viewer at 800 by
                        // 600.
                        var ver = new TextViewer2(ViewModel.LastProfilerRunResult.TestResult.Message, "Error: The performance run terminated abnormally.", false);
                        ModalWindow.Show(ver, 800, 600);
                    }
                }
            }
        }
        #endregion //Methods

        #region IStandaloneView Members
        /// <summary>
        /// Leaving the view does nothing; the host event subscriptions stay in place.
        /// </summary>
        void IStandaloneView.LeavingView()
        {

        }
        #endregion
    }
}
