using System;
using System.Collections.Generic;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestingFramework.Extensions;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// The designer's runs of a test (a quick execution, run to here, run from here, run selected):
    /// one at a time, on a thread of its own, through the execution engine. A run that stops at a
    /// step (run to here and the partial runs) leaves its browser open and hands it to the caller,
    /// which attaches the recorder to it. The break points are the steps (their run-time ids) a
    /// debugged run pauses before.
    /// </summary>
    public static class DesignTimeExecution
    {
        private static readonly object s_lock = new object();
        private static readonly List<Guid> s_breakPoints = new List<Guid>();
        private static Thread s_runThread;

        public static List<Guid> BreakPoints
        {
            get { return s_breakPoints; }
        }

        /// <summary>
        /// The test being run, or null.
        /// </summary>
        public static Test RunningTest { get; private set; }

        /// <summary>
        /// Starts the run of the params' test; completed gets what the engine returned, error the
        /// text of an error that stopped the run (also when a run is going on already), and
        /// browserLaunched, for a run that stops at a step, the browser left open (or null and why).
        /// </summary>
        public static void Execute(DesignTimeExecutionParams qp, Action<TestCompletedEventArgs> completed,
            Action<ExecutionErrorEventArgs> error, Action<IAutomationHost, string> browserLaunched)
        {
            lock (s_lock)
            {
                if (RunningTest != null)
                {
                    if (error != null)
                    {
                        error(new ExecutionErrorEventArgs(string.Format("The test '{0}' is running already.", RunningTest.Name)));
                    }
                    return;
                }

                RunningTest = qp.Test;
                s_runThread = new Thread(() => Run(qp, completed, error, browserLaunched)) { IsBackground = true };
                s_runThread.SetApartmentState(ApartmentState.STA);
                s_runThread.Start();
            }
        }

        /// <summary>
        /// Runs the step's test up to the step and hands its browser to the recorder.
        /// </summary>
        public static void RunToHere(AutomationStep step, Action<IAutomationHost, string> connectedCallback, BrowserType browserType, RecorderMode mode)
        {
            DesignTimeExecutionParams qp = DesignTimeExecutionParams.CreateNewRunToHereParams(step, browserType, mode);
            Execute(qp, null, e => connectedCallback(null, e.Error), connectedCallback);
        }

        /// <summary>
        /// Shuts the test application (and the browser it keeps) down when no run is going on, or
        /// always when forced.
        /// </summary>
        public static void EnsureShutDown(bool force)
        {
            lock (s_lock)
            {
                if (!force && RunningTest != null)
                {
                    return;
                }

                TestAppLoader loader = ExecutionEngine.s_apploader;
                ExecutionEngine.s_apploader = null;
                if (loader != null && loader.TestProxy != null)
                {
                    loader.TestProxy.ShutDown();
                }
            }
        }

        /// <summary>
        /// Stops the run going on and shuts the test application down.
        /// </summary>
        public static void Abort()
        {
            Thread runThread;
            lock (s_lock)
            {
                runThread = s_runThread;
            }

            if (runThread != null && runThread.IsAlive && runThread != Thread.CurrentThread)
            {
                runThread.Abort();
                runThread.Join();
            }

            EnsureShutDown(true);
        }

        private static void Run(DesignTimeExecutionParams qp, Action<TestCompletedEventArgs> completed,
            Action<ExecutionErrorEventArgs> error, Action<IAutomationHost, string> browserLaunched)
        {
            ExecutionReturnValues values = null;
            string failure = null;
            try
            {
                ExecuteTestCommand command = new ExecuteTestCommand(qp.Test, qp.Settings, qp, qp.BinaryFolder, qp.DeploymentFolder,
                    qp.Type, qp.FirstStepGuid, qp.LastStepGuid, qp.ExistingBrowserHandle, qp.DebuggerOptions, false, null);
                values = ExecutionEngine.ExecuteTest(command);
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
                failure = "The run was aborted.";
            }
            catch (Exception ex)
            {
                failure = ex.ToString();
            }
            finally
            {
                lock (s_lock)
                {
                    RunningTest = null;
                    s_runThread = null;
                }
            }

            if (failure != null)
            {
                if (error != null)
                {
                    error(new ExecutionErrorEventArgs(failure));
                }
                return;
            }

            if (browserLaunched != null && qp.Type.In(ExecutionType.RunToStepExecution, ExecutionType.RunFromStepExecution, ExecutionType.RunSelectedExecution))
            {
                Browser browser = Manager.Current != null ? Manager.Current.ActiveBrowser : null;
                if (browser != null && values.TestResult.Result != ResultType.Fail)
                {
                    browserLaunched(browser, null);
                }
                else
                {
                    browserLaunched(null, browser == null ? "No browser is open after the run." : values.TestResult.Message);
                }
            }

            if (completed != null)
            {
                completed(new TestCompletedEventArgs(values));
            }
        }
    }
}
