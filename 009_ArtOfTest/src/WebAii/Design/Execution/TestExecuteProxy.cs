/*
 * Runs one test per call inside the AppDomain it is remoted into, then tears down the automation
 * state. ExecuteTest builds a TestResult and applies bug-tracker settings. It then adjusts the
 * command's settings for Silverlight, dialog monitoring and browser choice, and creates an
 * ExecutionEngine for Web or WPF. It can also record HTTP traffic around the run, and it packs
 * browser handles or a process id into the return values. Exceptions raised during the run become
 * a failed result, and the finally block shuts down the engine, or disposes the current Manager if
 * no engine was made. ShutDown clears the shared ExecutionContext, and the lease override keeps
 * the remoted object alive.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Remoting.Lifetime;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.BugTracking;
using ArtOfTest.WebAii.Design.Execution.Profiler;
using ArtOfTest.WebAii.Design.Extensibility.BugTracking;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.TrafficRecording;

using System.Text.RegularExpressions;
using System.ServiceModel;
using Telerik.TestingFramework.Extensions;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Represents a proxy class that is
    /// remoted to an AppDomain outside of
    /// the VsPackage process for executing tests.
    //  This allows the loading and unloading of assemblies
    //  (i.e. dlls) as needed.
    /// </summary>
    class TestExecuteProxy : MarshalByRefObject, ITestExecuteProxy
    {
        #region ITestExecuteProxy Methods

        /// <summary>
        /// Executes the controls on the test that was specified in the execution
        /// command.
        /// </summary>
        /// <param name="command"></param>
        public ExecutionReturnValues ExecuteTest(ExecuteTestCommand command)
        {
            // Stays null until creation succeeds, which lets the finally block choose between
            // engine shutdown and disposing Manager.Current.
            ExecutionEngine engine = null;
            // Created before anything can fail, so that errors raised before the engine runs still
            // have a result to be written into.
            TestResult result = new TestResult(command.Test);
            //This is to preserve browser setting if multiple runs are executed in quick execution
            if (command.Settings.Web.UseMultiBrowserExecution)
            {
                // Clears the static default browser so that a value left by an earlier run is not
                // reused. The test name is also suffixed, so a test named Login becomes Login(X),
                // where X is the configured browser.
                ExecutionEngine.DefaultBrowserType = BrowserType.NotSet;
                result.TestName = string.Format("{0}({1})", command.Test.Name, command.Settings.Web.Browser);
            }
            // Runs outside the try block; ConfigureBugTrackers catches its own exceptions and
            // writes them into the result.
            ConfigureBugTrackers(command.DesignTimeExecutionParams.BugConfiguration, result);

            // Holds the initial result, so a failure before the engine returns still hands this
            // result back to the caller.
            ExecutionReturnValues returnValues = new ExecutionReturnValues(result, null, null, command.Test.TestType);
            // Stays true until InternalExecuteTest returns; the catch block uses it to tell
            // whether the engine ever produced a result.
            bool firstTime = true;

            try
            {
                // add some main info to the result
                // these can also be done in the Engine.Execute but since we are
                // changing properties of the test (i.e. silverlight enablement)
                // we only want to ouput these messages to the TR if the execution
                // is told to continue use the same browser
                result.AppendMessage(string.Format("Executing test: '{0}', path: '{1}.'",
                    result.TestName, result.TestPath));

                result.AppendMessage(string.Format("Using .Net Runtime version: '{0}' for test execution. Build version is '{1}'.",
                Environment.Version, command.Settings.CurrentVersion));

                result.AppendMessage("Starting execution....");

                // Designate the Web Application Under Test if Silverlight property has been enabled:
                command.Settings.Web.EnableSilverlight = (command.Settings.Web.EnableSilverlight
                    || ExecutionUtils.TestRequiresSilverlight(command.Test, command.DeploymentFolder, command.ExeType));

                // When no Silverlight path is set, the local directory is used with the embedded
                // client if there is no web URL or the embedded client is already chosen;
                // otherwise the web URL is used. A set path matching the pattern, such as
                // ".\app.xap" or "4.xap", forces the embedded client, while a path starting with a
                // letter is left as it is.
                if (command.Test.IsSilverlightApp)
                {
                    if (string.IsNullOrEmpty(command.Settings.Web.SilverlightApplicationPath))
                    {
                        //not XBAP case
                        if (string.IsNullOrEmpty(command.Test.SilverlightAppWebUrl) || command.Settings.Web.Browser == BrowserExecutionType.EmbeddedClient)
                        {
                            command.Settings.Web.Browser = BrowserExecutionType.EmbeddedClient;
                            command.Settings.Web.SilverlightApplicationPath = command.Test.SilverlightAppLocalDirectory;
                        }
                        else
                        {
                            command.Settings.Web.SilverlightApplicationPath = command.Test.SilverlightAppWebUrl;
                        }
                    }
                    else if (new Regex(@"^\d*\..*").IsMatch(command.Settings.Web.SilverlightApplicationPath))
                    {
                        // this is a XAP file
                        command.Settings.Web.Browser = BrowserExecutionType.EmbeddedClient;
                    }
                }
                else
                {
                    // If the Test is not a Sl test do not use the SL path in settings
                    command.Settings.Web.SilverlightApplicationPath = string.Empty;
                }

                // The compound OR means a test can only turn dialog monitoring off; it never
                // re-enables monitoring that the settings already disabled.
                command.Settings.DisableDialogMonitoring |= command.Test.DisableDialogMonitoring;                    

                if (command.Settings.Web.EnableSilverlight)
                {
                    result.AppendMessage("Detected a Silverlight Test. Setting EnableSilverlight=True");
                }

                // Bundles the adjusted command and the design-time parameters into the one object
                // the engine and the profiler are initialized from.
                ExecutionEngineCreateParams cp = new ExecutionEngineCreateParams()
                {
                    Settings = command.Settings,
                    FirstStepGuid = command.FirstStepGuid,
                    LastStepGuid = command.LastStepGuid,
                    ExecutionType = command.ExeType,
                    DeploymentDirectory = command.DeploymentFolder,
                    DebuggerOptions = command.DebuggerOptions,
                    BrowserHwnd = command.ExistingBrowserHandle,
                    ExistingBrowserInfo = command.DesignTimeExecutionParams.ExistingBrowserInfo,
                    TestType = command.Test.TestType,
                    BinariesFolder = command.BinariesFolder,
                    Test = command.Test,
                    ProfilerConfiguration = command.DesignTimeExecutionParams.ProfilerConfiguration,
                    BugConfiguration = command.DesignTimeExecutionParams.BugConfiguration,
                    RemoteStorageUri = command.DesignTimeExecutionParams.RemoteStorageUri
                };

                // For Web tests run in one of these four execution types, the test's own browser
                // type overrides the default browser, unless it maps to NotSet.
                if (cp.TestType == TestType.Web &&
                    command.ExeType.In(
                        ExecutionType.QuickExecution,
                        ExecutionType.RunToStepExecution,
                        ExecutionType.RunFromStepExecution,
                        ExecutionType.RunSelectedExecution))
                {
                    BrowserType executionBrowserType = Settings.GetBrowserType(command.Test.BrowserType);
                    cp.Settings.Web.DefaultBrowser = executionBrowserType == BrowserType.NotSet ? command.Settings.Web.DefaultBrowser : executionBrowserType;
                }
                // The profiler is initialized before the engine exists, but Start needs the
                // engine's ExecutionContext, and Stop comes after the run.
                ProfilerClient.Initialize(command.Settings.Web.IsProfilingExecution, command.Settings.Web.CollectServerProfilingSampleData, cp);

                // create engine and initialize it
                engine = this.CreateAndInitializeEngine(command.Test, cp);
                // The update package is read right after initialization, so it is returned even if
                // the run itself later fails.
                returnValues.UpdatePackage = engine.ExecutionContext.UpdatePackage;

                //start profiler
                ProfilerClient.Start(engine.ExecutionContext);

                HttpTrafficRecorder recorder = null;
                // Traffic is recorded only when a log filename is given. With an active browser,
                // its process name plus ".exe" is the filter, so a process named foo gives
                // foo.exe.
                if (!string.IsNullOrEmpty(command.TrafficLogFilename))
                {
                    recorder = new HttpTrafficRecorder(engine.ExecutionContext.Manager);

                    if (engine.ExecutionContext.Manager.ActiveBrowser != null)
                    {
                        recorder.FilterProgramName = Path.GetFileName(engine.ExecutionContext.Manager.ActiveBrowser.Window.OwnerProcess.ProcessName + ".exe");
                    }

                    // The recorder is attached to the context only for the duration of the run and
                    // is detached after the traffic is saved.
                    engine.ExecutionContext.HttpRecorder = recorder;
                    recorder.Start();
                }
                // Run the test
                result = engine.InternalExecuteTest(command.Test, result);
                firstTime = false;

                // Recording is stopped and marked as think-time analyzed before it is saved to the
                // log file.
                if (recorder != null)
                {
                    recorder.Stop();
                    recorder.Traffic.ThinkTimeAnalyzed = true;
                    recorder.SaveTraffic(command.TrafficLogFilename);

                    engine.ExecutionContext.HttpRecorder = null;
                }
                //stop server profiling
                ProfilerClient.Stop(command.Test, result);

                returnValues.TestResult = result;

                // Web runs return the handles of browsers that are usable and are neither IE
                // dialogs nor frames. WPF runs return the process id read back from cp after
                // engine initialization.
                if (command.Test.TestType == TestType.Web)
                {
                    List<IntPtr> brwHandlers = new List<IntPtr>();
                    Manager.Current.Browsers.ForEach(b =>
                    {
                        if (!b.IsIEDialog && b.IsUsable && !b.IsFrame)
                        {
                            brwHandlers.Add(b.Hwnd);
                        }
                    });

                    returnValues.Hwnds = brwHandlers.ToArray();
                }
                else if (command.Test.TestType == TestType.Wpf)
                {
                    returnValues.Pid = cp.Pid;
                }
            }
            catch (Exception exc)
            {
                // The failure is traced, written into the result with separators, and marked Fail
                // with an end time. A wrapping ExecutionException is added only if the result
                // carries no failure exception yet.
                TraceInfo.Error.ReportException(exc);

                // If execution threw some exceptions, then
                // add a message to the result, create a failure exception
                // and return.
                result.AppendMessage("Failure detected during execution. Details:");
                result.AppendSeparatorLine();
                result.AppendMessage(exc.ToString());
                result.AppendSeparatorLine();
                result.Result = ResultType.Fail;
                result.EndTime = DateTime.Now;
                if (result.FailureException == null)
                {
                    result.FailureException = new Common.Design.Exceptions.ExecutionException(null, "General execution error.", exc);
                }

                //This is result because execution engine failed to create TestResult
                if (firstTime && ExecutionEventsManager.FireEvents)
                {
                    ExecutionEventsManager.FireTestResultCreated(result);
                }
            }
            finally
            {
                // First do ask the engine to clean up
                if (engine != null)
                {
                    engine.ShutDownExecution();
                }
                else if (Manager.Current != null)
                {
                    Manager.Current.Dispose();
                }
            }

            // Records the browser on the result only for non-WPF tests, and only when settings and
            // their Web section exist.
            if (command.Test.TestType != TestType.Wpf && command.Settings != null && command.Settings.Web != null)
            {
                result.Browser = command.Settings.Web.DefaultBrowser;
            }

            result.AppendMessage("Test completed!");

            return returnValues;
        }


        /// <summary>
        /// Shuts down the proxy and clean up the remote AppDomain
        /// </summary>
        public void ShutDown()
        {
            // Does nothing when there is no current context; otherwise it disposes the context's
            // Manager and clears the static context.
            if (ExecutionContext.Current != null)
            {
                if (ExecutionContext.Current.Manager != null)
                {
                    ExecutionContext.Current.Manager.Dispose();
                }
                ExecutionContext.Current = null;
            }
        }

        /// <summary>
        /// This method is overridden to keep
        // this marshalled object for the lifetime
        // of this App domain.
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // Lease times can only be changed while the lease is in its Initial state; in .NET
            // Remoting, a zero initial lease time means the lease never expires.
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.Zero; // forever
            }
            return lease;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates an engine based on the test Type
        /// and initialize it so it can execute actions
        /// on controls.
        /// </summary>
        /// <param name="test"></param>
        /// <returns></returns>
        private ExecutionEngine CreateAndInitializeEngine(Test test, ExecutionEngineCreateParams cp)
        {
            // Every test type other than Web, not only WPF, goes down the WPF initialization path.
            ExecutionEngine engine = new ExecutionEngine();

            if (test.TestType == TestType.Web)
            {
                engine.InitializeWeb(cp);
            }
            else
            {
                engine.InitializeWpf(cp);
            }
            return engine;
        }

        private void ConfigureBugTrackers(BugConfigurationSet bugConfigurationSet, TestResult result)
        {
            // Holds the name of the provider currently being configured and is reset after each
            // provider. This way the error message names a provider only when the failure happened
            // while that provider's settings were being applied.
            string currentbugTrackerName = string.Empty;
            try
            {
                // Nothing is configured unless at least one tracker has settings, so active
                // providers are not marked when the settings map is empty.
                if (bugConfigurationSet != null && bugConfigurationSet.BugTrackerSettings != null && bugConfigurationSet.BugTrackerSettings.Keys.Any())
                {
                    foreach (var provider in BugTrackersFactory.Current.LoadedProviders)
                    {
                        currentbugTrackerName = provider.Name;
                        if (bugConfigurationSet.BugTrackerSettings.ContainsKey(provider.Name))
                        {
                            provider.ApplyPersistableSettings(bugConfigurationSet.BugTrackerSettings[provider.Name]);
                        }
                        currentbugTrackerName = string.Empty;
                    }
                    if (bugConfigurationSet.BugActiveProviders != null)
                    {
                        // Providers named in the active list are marked to submit; nothing here
                        // ever sets ShouldSubmit back to false.
                        foreach (var item in BugTrackersFactory.Current.ProviderCollection)
                        {
                            if (bugConfigurationSet.BugActiveProviders.Contains(item.Name))
                            {
                                item.ShouldSubmit = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An empty name means the failure happened outside per-provider configuration,
                // such as in the active-provider loop, so a generic message is written.
                if (string.IsNullOrEmpty(currentbugTrackerName))
                {
                    result.AppendMessage("Configuring a bug tracker throws exception! Unable to retrieve the bug tracker name as well!  Error: " + ex.Message + Environment.NewLine + ex.StackTrace);
                }
                else
                {
                    result.AppendMessage(string.Format("Configuring bug tracker {0} throws exception! Error: {1}{2}{3}", currentbugTrackerName, ex.Message, Environment.NewLine, ex.StackTrace));
                }
            }
        }
        #endregion
    }

}
