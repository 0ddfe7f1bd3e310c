using System;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.IO;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;

using ArtOfTest.Common.Win32;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.TestStudio.Shared.Communication.Transports;

namespace ArtOfTest.WebAii.Design.Execution.Interfaces
{
    /// <summary>
    /// Controls one remote runner process: launch, run, ping, and shutdown, with results delivered
    /// through the events below. Disposable, so owners must dispose it to release the process
    /// connection.
    /// </summary>
    public interface IRunnerController : IDisposable
    {
        // job from RemoteRunner
        event EventHandler PingResponded;
        /// <summary>
        /// Raised when the runner reports a finished test.
        /// </summary>
        event EventHandler<TestCompletedEventArgs> TestCompleted;
        /// <summary>
        /// Raised for errors reported during execution.
        /// </summary>
        event EventHandler<ExecutionErrorEventArgs> ExecutionError;
        /// <summary>
        /// Separate from ExecutionError so callers can tell a test that never completed from a
        /// failure inside it.
        /// </summary>
        event EventHandler<ExecutionErrorEventArgs> TestFailedToCompleteError;
        /// <summary>
        /// Raised when the runner process exits, whether requested through Exit or not.
        /// </summary>
        event EventHandler Exited;
        /// <summary>
        /// Standard process output lines from the runner, usable for diagnostics.
        /// </summary>
        event EventHandler<DataReceivedEventArgs> OutputDataReceived;

        /// <summary>
        /// RemoteRunner is healthy and hasn't missed pings.  Use this to 
        /// see if we should we continue waiting for a response or error out early.
        /// </summary>
        bool IsRunnerResponding { get; }

        /// <summary>
        /// Process object for remote runner Process
        /// </summary>
        Process RunnerProc { get; }

        /// <summary>
        /// Launch the remote runner process, set the environment variables if specified and wait for it to be ready.
        /// </summary>
        /// <param name="waitForReadyTimeout">Timeout to wait for the runner to be ready</param>
        /// <param name="pathToRunner">Path to the runner exe</param>
        /// <param name="isManual">Is manual execution or scheduled</param>
        /// <param name="browser">Browser type to launch for extraction settings</param>
        /// <param name="runnerResponseTimeout">Timeout value to see if runner is responding</param>
        /// <param name="runnerProcId">out Runner process id upon launch</param>
        /// <param name="hideConsole">If True, it will hide the console window</param>
        /// <param name="isDesignTimeRun">If True, it will mark the execution as designtime run (the reporting writes only logging reports,
        /// access db is skipped)</param>
        /// <returns>If there was an error launching the process</returns>
        bool Launch(int waitForReadyTimeout, string pathToRunner, bool isManual,
            BrowserType browser, double runnerResponseTimeout, out int runnerProcId, bool hideConsole = false,
            bool isDesignTimeRun = false);

        /// <summary>
        /// Run the specified test.
        /// </summary>
        /// <param name="test">The GUI Test to run</param>
        /// <param name="settings">The browser settings to use</param>
        /// <param name="designTimeExecutionParams">The Design time execution params - if not null the command is a design time run</param>
        /// <param name="binaryFolder">The binary folder for the test</param>
        /// <param name="deploymentFolder">The deployment folder for the test</param>
        /// <param name="exeType"></param> 
        /// <param name="firstStepGuid">The guid of the first step to execute. "null" for execution from the first step.</param>
        /// <param name="lastStepGuid">The guid of the last step to execute. "null" for execution to the last step.</param>
        /// <param name="existingBrowserHandle">The handle of existing browser to execute the test against.</param>
        /// <param name="debuggerOptions">Represents the Debugger options</param>
        void Run(
            Test test, 
            Settings settings, 
            DesignTimeExecutionParams designTimeExecutionParams,
            string binaryFolder,
            string deploymentFolder, 
            ExecutionType exeType,
            Guid firstStepGuid,
            Guid lastStepGuid,
            IntPtr existingBrowserHandle,
            DebuggerOptions debuggerOptions, bool rerun,
            string trafficLogFilename = null);

        /// <summary>
        /// Send a ping to the remote runner process.
        /// </summary>
        void Ping();

        /// <summary>
        /// Send command to remote runner to raise RunCompleted
        /// </summary>
        void RaiseRunCompleted();

        /// <summary>
        /// Send command to remote runner to reset browser state
        /// </summary>
        void RaiseResetBrowser();

        /// <summary>
        /// Send command to remote runner
        /// </summary>
        void Exit();

        /// <summary>
        /// Forcefully shutdown the runner, and perform any necessary cleanup.
        /// </summary>
        void ForceShutdown(bool performCleanup);

        /// <summary>
        /// Disconnect from runner if it's still running.
        /// </summary>
        void Disconnect();
    }
}
