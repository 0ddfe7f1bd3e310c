/*
 * Holds the inputs for one design-time run of a test, with factory methods for each run mode: run
 * to a step, run from a step, run a selected range, and a general CreateNew. The mode factories
 * give the boundary steps new Guids and record them as FirstStepGuid or LastStepGuid, and any
 * boundary a mode does not use stays Guid.Empty. SetPaths needs Test and its Project already set,
 * because it derives both folders from them. Every factory ends up calling it after Test is
 * assigned. The class is serializable, and the bug tracker settings type is declared as a known
 * type for data contract serialization.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.Design.Execution.Profiler;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility.BugTracking;
using ArtOfTest.WebAii.Design.BugTracking;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// Class holding parameters used to execute a DesignTimeExecution
    /// </summary>
    [Serializable]
    [KnownType(typeof(Extensibility.BugTracking.BugTrackerPersistableSettings))]
    public class DesignTimeExecutionParams
    {
        #region Public Properties

        public Test Test
        {
            set;
            get;
        }

        public ProfilerMetadataConfigurationSet ProfilerConfiguration
        {
            set;
            get;
        }

        public Settings Settings
        {
            get;
            set;
        }

        public DebuggerOptions DebuggerOptions
        {
            get;
            set;
        }

        /// <summary>
        /// This is the Guid of the step where a run-from or run-selected execution starts. The
        /// other factories leave it as Guid.Empty.
        /// </summary>
        public Guid FirstStepGuid
        {
            get;
            set;
        }

        /// <summary>
        /// This is the Guid of the step where a run-to or run-selected execution ends. Run-from and
        /// plain CreateNew leave it as Guid.Empty.
        /// </summary>
        public Guid LastStepGuid
        {
            get;
            set;
        }

        /// <summary>
        /// SetPaths fills this with the project's output folder for the test, combined under
        /// DeploymentFolder.
        /// </summary>
        public String BinaryFolder
        {
            get;
            set;
        }

        /// <summary>
        /// SetPaths sets this to the full path of the test's project.
        /// </summary>
        public String DeploymentFolder
        {
            get;
            set;
        }

        public ArtOfTest.Common.Design.ExecutionType Type
        {
            get;
            set;
        }

        /// <summary>
        /// Only the run-from and run-selected factories fill this in from the caller. Otherwise it
        /// keeps the default IntPtr.Zero.
        /// </summary>
        public IntPtr ExistingBrowserHandle
        {
            get;
            set;
        }
        public BugConfigurationSet BugConfiguration { get; set; }

        public String TrafficLogFile { get; set; }

        public int HostPort
        {
            get;
            set;
        }

        public int SocketPort
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies which Window and process to attach to
        /// </summary>
        public ExistingBrowserInfo ExistingBrowserInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Only the run-from and run-selected factories copy this from their caller.
        /// </summary>
        public bool SelectiveRecordingMode { get; set; }
        public Uri RemoteStorageUri { get; set; }
        /// <summary>
        /// Only the run-to factories set this. The settings overload always passes Recording.
        /// </summary>
        public RecorderMode RecorderMode { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// SetPaths resolves the test's full path and uses the project's full path as
        /// DeploymentFolder. It then combines that with the UI project's output folder for the
        /// test. If that output folder is rooted, Path.Combine returns it unchanged.
        /// </summary>
        internal void SetPaths()
        {
			string testPath = ProjectModel.Project.GetFullPath(Test.Path, Test);
			var project = Test.Project;
			DeploymentFolder = project.ProjectFullPath;
			BinaryFolder = Path.Combine(DeploymentFolder, Orchestrator.Current.UIProject.GetOutputFolder(testPath));
        }
        /// <summary>
        /// Creates a params object for RunTo step execution
        /// </summary>
        public static DesignTimeExecutionParams CreateNewRunToHereParams(AutomationStepBase step, BrowserType browserType, RecorderMode recorderMode)
        {
            DesignTimeExecutionParams param = new DesignTimeExecutionParams();

            param.Test = step.OwnerTest;
            param.Type = ExecutionType.RunToStepExecution;
            param.RecorderMode = recorderMode;

            // The step's Guid is replaced before being copied to LastStepGuid, so the two match.
            // Note that this changes the caller's step object.
            step.Guid = Guid.NewGuid();
            param.LastStepGuid = step.Guid;

            // Create settings based on parameter
            param.Settings = new Settings();
            // Only the browser comes from the caller. The timeouts and image search values below
            // come from the active project settings.
            param.Settings.Web.DefaultBrowser = browserType;

            //Get Timeout settings from project settings.
            param.Settings.ClientReadyTimeout = Orchestrator.Current.ActiveSettings.QuickExecutionClientReadyTimeout;
            param.Settings.ElementWaitTimeout = Orchestrator.Current.ActiveSettings.QuickExecutionElementWaitTimeout;

            //Get Image Matching Settings
            param.Settings.EnableImageSearch = Orchestrator.Current.ActiveSettings.EnableImageSearch;
            param.Settings.ElementImageSearchTimeout = Orchestrator.Current.ActiveSettings.ElementImageSearchTimeout;
            param.Settings.ElementImageSearchDelay = Orchestrator.Current.ActiveSettings.ElementImageSearchDelay;
            param.Settings.ScrollOnImageSearch = Orchestrator.Current.ActiveSettings.ScrollOnImageSearch;
            param.Settings.SearchByImageFirst = Orchestrator.Current.ActiveSettings.SearchByImageFirst;

            // Create debugger options
            param.DebuggerOptions = new
                DebuggerOptions();
            // Debugging stays off here, but the current breakpoints are still handed over below.
            param.DebuggerOptions.IsEnabled = false; // no debugging in run to steps
            param.DebuggerOptions.BreakPoints = DesignTimeExecution.BreakPoints;


            // SetPaths must come after Test is assigned above, because it reads Test.Path and
            // Test.Project.
            param.SetPaths();

            return param;
        }

        /// <summary>
        /// Creates a params object for RunTo step execution
        /// </summary>
        public static DesignTimeExecutionParams CreateNewRunToHereParams(AutomationStepBase step, Settings settings, BrowserType browserType)
        {
            // The given settings replace the whole Settings object built by the other overload,
            // including its DefaultBrowser, quick timeouts and image search values.
            DesignTimeExecutionParams param = CreateNewRunToHereParams(step, browserType, RecorderMode.Recording);
            param.Settings = settings;
            return param;
        }

        /// <summary>
        /// Creates a params object for Run From Here execution
        /// </summary>
        public static DesignTimeExecutionParams CreateNewRunFromHereParams(AutomationStepBase step, Settings settings, IntPtr existingBrowserHandle, bool selectiveRecordingMode)
        {
            // CreateNew has already cleared both Guids and called SetPaths before this factory
            // stamps the first step.
            DesignTimeExecutionParams param = CreateNew(step.OwnerTest, settings, new DebuggerOptions() { IsEnabled = false,
            BreakPoints = DesignTimeExecution.BreakPoints }, ExecutionType.RunFromStepExecution);

            // Only the first step gets a new Guid, so LastStepGuid stays Guid.Empty from
            // CreateNew.
            step.Guid = Guid.NewGuid();
            param.FirstStepGuid = step.Guid;
            param.ExistingBrowserHandle = existingBrowserHandle;
            param.SelectiveRecordingMode = selectiveRecordingMode;

            return param;
        }

        /// <summary>
        /// Creates a params object for Run Selected execution
        /// </summary>
        public static DesignTimeExecutionParams CreateNewRunSelectedParams(AutomationStepBase firstStep, AutomationStepBase lastStep, Settings settings, IntPtr existingBrowserHandle, bool selectiveRecordingMode)
        {
            DesignTimeExecutionParams param = CreateNew(firstStep.OwnerTest, settings, new DebuggerOptions() { IsEnabled = false,
            BreakPoints = DesignTimeExecution.BreakPoints }, ExecutionType.RunSelectedExecution);

            // Both Guids are read only after both assignments. If firstStep and lastStep are the
            // same object, FirstStepGuid and LastStepGuid therefore end up equal.
            firstStep.Guid = Guid.NewGuid();
            lastStep.Guid = Guid.NewGuid();
            param.FirstStepGuid = firstStep.Guid;
            param.LastStepGuid = lastStep.Guid;
            param.ExistingBrowserHandle = existingBrowserHandle;

            param.SelectiveRecordingMode = selectiveRecordingMode;

            return param;
        }

        /// <summary>
        /// Creates a new params object for a design time execution
        /// </summary>
        public static DesignTimeExecutionParams CreateNew(
            Test test, 
            Settings setting, 
            DebuggerOptions debugOptions,
            ArtOfTest.Common.Design.ExecutionType type)

        {
            DesignTimeExecutionParams param = new DesignTimeExecutionParams();

            param.Test = test;
            param.Type = type;

            // Both boundaries start empty. The mode factories overwrite the ones they need after
            // this returns.
            param.FirstStepGuid = Guid.Empty;
            param.LastStepGuid = Guid.Empty;

            param.Settings = setting;

            param.DebuggerOptions = debugOptions;
            // Test must be set first, since SetPaths dereferences it and its Project. A null test
            // fails here.
            param.SetPaths();

            return param;
        }
        #endregion
    }
}
