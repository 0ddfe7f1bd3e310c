/*
 * Runs WebAii tests inside the Visual Studio test framework and reports their outcomes back
 * through the test context's result sink. Initialize captures the run context, run id, deployment
 * directory and deployment output folder, and Run uses them for each test it executes. Run posts
 * an in-progress result, picks the run settings and hands the test case to the WebAii execution
 * engine. It then posts a final result whose outcome ComputeResult maps from the engine's result.
 * Run also stores the browser-recycle setting in the run context variables, and Cleanup reads it
 * back to shut down the engine's shared application loader.
 */
using System;
using System.Diagnostics;
using Microsoft.VisualStudio.TestTools.Common;
using Microsoft.VisualStudio.TestTools.Execution;
using Microsoft.VisualStudio.TestTools.TestAdapter;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;

namespace ArtOfTest.WebAiiVSIP
{
    /// <summary>
    /// Implements the VS load test adapter interface; LoadRun and Run share one execution path, and
    /// the stop, abort, pause, resume, message and pre-finish members have empty bodies.
    /// </summary>
    public sealed class WebAiiTestAdapter : ILoadTestAdapter
    {
        /// <summary>
        /// Read from the run context variable TestDeploymentDir during Initialize.
        /// </summary>
        private string _testDeployDir = null;
        /// <summary>
        /// Deployment output folder of the run; Run passes it to the engine twice and also makes it
        /// the log location of the settings.
        /// </summary>
        private string _deploymentOutFolder = null;
        private IRunContext _runContext;
        /// <summary>
        /// Stays Guid.Empty unless Initialize finds a test run on the context; every result Run
        /// creates is tagged with it.
        /// </summary>
        private Guid _runId = Guid.Empty;
        public WebAiiTestAdapter()
        {
        }

        public void Initialize(IRunContext runContext)
        {
            _runContext = runContext;

            _runId = Guid.Empty;
            // Each link of the chain is checked, so a context without a config or test run leaves
            // the id as Guid.Empty here.
            if (_runContext != null && _runContext.RunConfig != null && _runContext.RunConfig.TestRun != null)
            {
                _runId = _runContext.RunConfig.TestRun.Id;
            }
            _testDeployDir = _runContext.RunContextVariables.GetStringValue("TestDeploymentDir");
            _deploymentOutFolder = _runContext.RunConfig.TestRun.RunConfiguration.RunDeploymentOutDirectory;
        }

        public void ReceiveMessage(object obj)
        {
        }

        public void PreTestRunFinished(IRunContext runContext)
        {
        }

        /// <summary>
        /// Run the web test. 
        /// </summary>
        public void Run(ITestElement testElement, ITestContext testContext)
        {
            // Taken from the run configuration's WebAii-specific data when it is present,
            // otherwise from fresh defaults.
            ArtOfTest.WebAii.Core.Settings appSettings;
            WebAiiTest aiiTest = testElement as WebAiiTest;
            // the VS result to be returned
            WebAiiTestResult vsResult = new WebAiiTestResult(Environment.MachineName, _runId, aiiTest);

            // add a "InProgress" result before going forward with the test, answering the question: of hang occurs
            // which test did that happen?
            WebAiiTestResult rr = new WebAiiTestResult(Environment.MachineName, _runId, aiiTest);
            rr.Outcome = TestOutcome.InProgress;
            rr.StartTime = System.DateTime.Now;
            testContext.ResultSink.AddResult(rr);
            // Stays null for test fragments and for failures before execution starts; the finally
            // block then leaves Duration unset.
            Stopwatch stopwatch = null;
            try
            {

                // Read in the run settings and config file of the test.
                WebAiiTestRunConfig testRun = (WebAiiTestRunConfig)_runContext.RunConfig.TestRun.RunConfiguration.GetTestTypeSpecificData(WebAiiTest.WebAiiTestType);
                // With no WebAii-specific configuration, a new Settings object is reset to its
                // defaults instead.
                if (testRun != null)
                {
                    appSettings = testRun.RunSettings;
                }
                else
                {
                    appSettings = new ArtOfTest.WebAii.Core.Settings();
                    appSettings.Reset();
                }

                // If there is a recycle setting attached to execution,
                // indicate that in the vs testrun config object.
                if (appSettings.Web.RecycleBrowser)
                {
                    // Written as 1 or 0 on every run, so Cleanup sees the setting of the most
                    // recent test.
                    _runContext.RunContextVariables.AddIntValue("RecycleOn", 1);
                }
                else
                {
                    _runContext.RunContextVariables.AddIntValue("RecycleOn", 0);
                }
                // Engine logs go to the run's deployment output folder.
                appSettings.LogLocation = this._deploymentOutFolder;

                // Fragments are reported as NotRunnable with an explanatory message and are never
                // executed, so no duration is recorded for them.
                if (aiiTest.IsTestFragment)
                {
                    vsResult.Outcome = TestOutcome.NotRunnable;
                    vsResult.AddTextMessage("Test '" + aiiTest.Name + "' is marked as a Test Fragment (IsTestFragment=true) and it is not runnable! If you would like to run this test as an independent test, please change the 'IsTestFragment' property on the test to false.");
                }
                else
                {
                    if (aiiTest.HasCodeBehind)
                    {
                        // The exception is caught below, so a code-behind test with deployment
                        // disabled ends as Failed with this text as its error message.
                        if (!_runContext.RunConfig.TestRun.RunConfiguration.IsDeploymentEnabled)
                        {
                            throw new Exception("Deployment is Disabled in your .testsettings file! Please enable that setting (double-click) .testsettings, select 'Deployment' and check 'Enable Deployment'. This will allow the code behind file of your test to be copied to the execution folder during Visual Studio execution");
                        }
                    }

                    // Start executing the test.
                    
                    stopwatch = new Stopwatch();
                    stopwatch.Start();

                 
                        // Execute the test here.
                        ExecutionReturnValues result = ExecutionEngine.ExecuteTest(new ExecuteTestCommand(aiiTest.TestCase,
                            appSettings,
                            new DesignTimeExecutionParams(),
                            _deploymentOutFolder,
                            _deploymentOutFolder,
                            ArtOfTest.Common.Design.ExecutionType.VisualStudioExecution,
                            Guid.Empty,
                            Guid.Empty,
                            IntPtr.Zero,
                            new DebuggerOptions(),
                            false,
                            null));

                        
                        stopwatch.Stop();

                        // ComputeResult sets the outcome and error message, and the engine's own
                        // result object is kept on the VS result as well.
                        ComputeResult(vsResult, result.TestResult);
                        vsResult.TestResult = result.TestResult;

                   
                }
            }
            catch (Exception e)
            {
                // Any exception, from the settings lookup through execution, turns the final
                // result into Failed and stores the full exception text, stack trace included.
                vsResult.Outcome = TestOutcome.Failed;
                vsResult.ErrorMessage = e.ToString();
            }
            finally
            {
                if (stopwatch != null)
                {
                    vsResult.Duration = stopwatch.Elapsed;
                }

                // End time is set on every path, while Duration is set only when the stopwatch was
                // created.
                vsResult.EndTime = System.DateTime.Now;
            }

            // This is a second result for the same test, posted after the in-progress one, and it
            // carries the final outcome.
            testContext.ResultSink.AddResult(vsResult);
        }

        /// <summary>
        /// Shuts down the engine's shared application loader only when the last Run stored
        /// RecycleOn as 1; a NullReferenceException from any missing link in that chain is
        /// swallowed.
        /// </summary>
        public void Cleanup()
        {
            try
            {
                if (_runContext.RunContextVariables.GetIntValue("RecycleOn") == 1)
                {
                    ExecutionEngine.s_apploader.TestProxy.ShutDown();
                    // Clears the static reference after its proxy has been shut down.
                    ExecutionEngine.s_apploader = null;
                }
            }
            catch (NullReferenceException)
            {
            }
        }

        public void StopTestRun()
        {

        }

        public void AbortTestRun()
        {

        }

        public void PauseTestRun()
        {
        }

        public void ResumeTestRun()
        {
        }

        /// <summary>
        /// Load-test runs take the same path as ordinary runs.
        /// </summary>
        public void LoadRun(ITestElement testElement, ITestContext testContext)
        {
            Run(testElement, testContext);
        }

        private void ComputeResult(Microsoft.VisualStudio.TestTools.Common.TestResult result, ArtOfTest.WebAii.Design.Execution.TestResult aiiResult)
        {
            // Only Fail, Pass and NotRun are mapped; any other result type leaves the outcome
            // already on the result unchanged.
            switch (aiiResult.Result)
            {
                case ArtOfTest.Common.Design.ResultType.Fail:
                    result.Outcome = TestOutcome.Failed;
                    break;
                case ArtOfTest.Common.Design.ResultType.Pass:
                    result.Outcome = TestOutcome.Passed;
                    break;
                case ArtOfTest.Common.Design.ResultType.NotRun:
                    result.Outcome = TestOutcome.NotExecuted;
                    break;
            }

            // Overwritten on every outcome, Pass included, with whatever message the engine
            // returned.
            result.ErrorMessage = aiiResult.Message;
        }
    }
}
