using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// What to run and how: the test, the framework settings, the design-time parameters, where the
    /// test's binaries and project are, the kind of run and the steps it starts or stops at. It is
    /// handed to the test execute proxy in the test application domain, so it is serializable.
    /// </summary>
    [Serializable]
    internal class ExecuteTestCommand
    {
        public ExecuteTestCommand(
            Test test,
            Settings settings,
            DesignTimeExecutionParams designTimeExecutionParams,
            string binariesFolder,
            string deploymentFolder,
            ExecutionType exeType,
            Guid firstStepGuid,
            Guid lastStepGuid,
            IntPtr existingBrowserHandle,
            DebuggerOptions debuggerOptions,
            bool wasHtmlFile,
            object vsOptions)
        {
            Test = test;
            Settings = settings;
            DesignTimeExecutionParams = designTimeExecutionParams;
            BinariesFolder = binariesFolder;
            DeploymentFolder = deploymentFolder;
            ExeType = exeType;
            FirstStepGuid = firstStepGuid;
            LastStepGuid = lastStepGuid;
            ExistingBrowserHandle = existingBrowserHandle;
            DebuggerOptions = debuggerOptions;
            WasHtmlFile = wasHtmlFile;
            VsOptions = vsOptions;
            if (designTimeExecutionParams != null)
            {
                TrafficLogFilename = designTimeExecutionParams.TrafficLogFile;
            }
        }

        public Test Test { get; private set; }

        public Settings Settings { get; private set; }

        public DesignTimeExecutionParams DesignTimeExecutionParams { get; private set; }

        /// <summary>
        /// The folder that holds the test's compiled code-behind.
        /// </summary>
        public string BinariesFolder { get; private set; }

        /// <summary>
        /// The project's folder, which test paths are relative to.
        /// </summary>
        public string DeploymentFolder { get; private set; }

        public ExecutionType ExeType { get; private set; }

        public Guid FirstStepGuid { get; private set; }

        public Guid LastStepGuid { get; private set; }

        public IntPtr ExistingBrowserHandle { get; private set; }

        public DebuggerOptions DebuggerOptions { get; private set; }

        public bool WasHtmlFile { get; private set; }

        /// <summary>
        /// The options of a run started from Visual Studio (no caller passes any).
        /// </summary>
        public object VsOptions { get; private set; }

        /// <summary>
        /// The file the HTTP traffic of the run is saved to; none when empty.
        /// </summary>
        public string TrafficLogFilename { get; set; }

        /// <summary>
        /// Whether this run repeats a failed one; the result is marked so.
        /// </summary>
        public bool Rerun { get; set; }
    }
}
