#pragma warning disable 618

namespace ArtOfTest.WebAii.Design.Execution
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.ComponentModel;
	using System.Text;

	using System.Reflection;
	using System.Threading;
	using System.IO;
	using System.Diagnostics;
	using System.Xml;
	using Path = System.IO.Path;
	using System.Configuration;

	using ArtOfTest.WebAii.Controls.HtmlControls;
	using ArtOfTest.WebAii.Messaging;
	using System.Text.RegularExpressions;
	using ArtOfTest.WebAii.Messaging.Process;
	using System.Runtime.InteropServices;
	using ArtOfTest.Common;
	using ArtOfTest.Common.Win32;
	using ArtOfTest.WebAii.Win32;
	using ArtOfTest.WebAii.Design;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Design.Execution;
	using ArtOfTest.WebAii.ObjectModel;
	using ArtOfTest.Common.Design;
	using ArtOfTest.WebAii.Design.ProjectModel;
	using ArtOfTest.WebAii.TestTemplates;
	using ArtOfTest.WebAii.Design.Execution.Profiler;
	using ArtOfTest.WebAii.Win32.Dialogs;
	using ArtOfTest.WebAii.EventsArgs;
	using ArtOfTest.Common.Design.ProjectModel;
	using ArtOfTest.Common.Design.Extensibility;
	using ArtOfTest.Common.Design.UI;
	using ArtOfTest.Common.Design.Extensibility.Descriptors;
	using ArtOfTest.Common.Design.ProjectModel.Elements;
	using ArtOfTest.Common.Design.Exceptions;
	using ArtOfTest.WebAii.Silverlight;
	using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Wpf;
	using ArtOfTest.WebAii.Exceptions;
	using ArtOfTest.WebAii.Execution.Interfaces;
	using ArtOfTest.Common.Design.BackwardsCompatibility;

	using Telerik.TestingFramework;
	using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
	using System.Windows.Media;
	using ArtOfTest.WebAii.Design.UI;
	using System.Windows;
	using Telerik.TestingFramework.Extensions;
	using ArtOfTest.WebAii.BrowserSpecialized.InternetExplorer;
	using System.Runtime.Remoting;
	using Telerik.TestStudio.Analytics;

	#region ExecutionEngine class
	internal sealed class ExecutionEngine : IExecutionEngine
	{
		#region Fields

		private static BrowserType defaultBrowserType = BrowserType.NotSet;

		private ExecutionContext _executionContext;
	    internal static TestAppLoader s_apploader;
		private ExecutionType _exeType;

		TestResult _whileTestResult;
		private bool _resetExecution;

		private System.Timers.Timer _timer;
		int _waitCounter;

		private static IRunnerTestFinder GetTestFinder(Uri uri)
		{
			if (uri == null) // if this is a local execution
			{
				return new LocalRunnerTestFinder();
			}
			else
			{
				return new CloudRunnerTestFinder();
			}
		}
		#endregion

		#region Public Properties
		internal static BrowserType DefaultBrowserType
		{
			get
			{
				return defaultBrowserType;
			}
			set
			{
				defaultBrowserType = value;
			}

		}

		/// <summary>
		/// The implmenetation of the SDK ExecutionEngine.ExecutionContext property
		/// </summary>
		public ExecutionContext ExecutionContext
		{
			get
			{
				return _executionContext;
			}
		}

		/// <summary>
		/// Gets or sets the type of the execution.
		/// </summary>
		/// <value>
		/// The type of the execution.
		/// </value>
		public ExecutionType ExecutionType
		{
			get { return _exeType; }
			internal set { _exeType = value; }
		}

		public static bool CanUnload { get; private set; }

		#endregion

		#region Events

		/// <summary>
		/// Fired the moment before a step is executed
		/// </summary>
		public event Telerik.TestingFramework.EventHandler<ExecutionEngine, StepExecutionEventArgs> BeforeStepExecuted;

		/// <summary>
		/// Fired the moment after a step is executed
		/// </summary>
		public event Telerik.TestingFramework.EventHandler<ExecutionEngine, StepExecutionEventArgs> AfterStepExecuted;

		#endregion

		private void NotifyBeforeStepExecuted(AutomationStepBase step)
		{
            if (step.AutoStep != null && step.AutoStep.TechnologyType == TechnologyType.Web)
            {
                if (Core.Manager.Current.ActiveBrowser != null && Core.Manager.Current.ActiveBrowser.Window != null)
                {
                    NativeMethods.User32.SetFocus(Core.Manager.Current.ActiveBrowser.Window.Handle);
                }
            }

            TraceInfo.Execution.WriteLine("Executing step {0} \"{1}\"...", step.Order, step.Description);

			ProfilerClient.BeforeExecuteStep(step);
			if (BeforeStepExecuted != null)
				BeforeStepExecuted(this, new StepExecutionEventArgs(step));
		}

		private void NotifyAfterStepExecuted(AutomationStepBase step)
		{
			TraceInfo.Execution.WriteLine("Finished executing step {0} \"{1}\".", step.Order, step.Description);

			ProfilerClient.AfterExecuteStep(step);

			if (AfterStepExecuted != null)
				AfterStepExecuted(this, new StepExecutionEventArgs(step));
		}

		#region ExecutionEngine Creation

		/// <summary>
		/// Initializes a Web test for Design-Time execution
		/// </summary>
		/// <param name="initParams">Initialization Parameters</param>
		public void InitializeWeb(ExecutionEngineCreateParams initParams)
		{
			Settings settings = initParams.Settings;
			_exeType = initParams.ExecutionType;

			Manager mgr = null;

			// With RecycleBrowser set and an existing Manager, the Manager is reused. Enabling
			// Silverlight closes all its browsers, and dialog monitoring is brought in line with
			// the new settings.
			if (settings.Web.RecycleBrowser
				&& Manager.Current != null)
			{
				mgr = Manager.Current;

				// Silverlight
				if (settings.Web.EnableSilverlight &&
					mgr.Settings.Web.EnableSilverlight != settings.Web.EnableSilverlight)
				{
					mgr.Settings.Web.EnableSilverlight = settings.Web.EnableSilverlight;
					foreach (Browser browser in mgr.Browsers)
					{
						browser.Close();
					}
				}

				mgr.Settings.DisableDialogMonitoring = settings.DisableDialogMonitoring;

				if (settings.DisableDialogMonitoring)
				{
					if (mgr.DialogMonitor != null
						&& mgr.DialogMonitor.IsMonitoring)
					{
						mgr.DialogMonitor.Stop();
					}
				}
				else
				{
					if (mgr.DialogMonitor != null
						&& !mgr.DialogMonitor.IsMonitoring)
					{
						mgr.DialogMonitor.Start();
					}
				}
			}
			else
			{
				mgr = new Manager(settings);
				mgr.Start();
			}

			Loader.LoadCustomSilverlightTypes();
			SilverlightApp.InitializeCustomTypes();

            // Design-time execution covers quick runs and the three partial-run modes.
            mgr.IsDesignTimeExecution = initParams.ExecutionType.In(ExecutionType.QuickExecution,
                                                                    ExecutionType.RunToStepExecution,
                                                                    ExecutionType.RunFromStepExecution,
                                                                    ExecutionType.RunSelectedExecution);

			if (initParams.ExecutionType == ExecutionType.RunFromStepExecution ||
				initParams.ExecutionType == ExecutionType.RunSelectedExecution)
			{
				ArtOfTest.WebAii.Silverlight.FrameworkElement.InitKnownSilverlightControlTypes();
			}

			// We were given an existing browser
			if (initParams.BrowserHwnd != IntPtr.Zero)
			{
				// we will only attempt to attach to a browser under two
				// specific scenarios:
				// 1. When we are replaying from step
				// 2. When we are replaying selected steps ONLY
				if (initParams.ExecutionType == ExecutionType.RunFromStepExecution ||
					initParams.ExecutionType == ExecutionType.RunSelectedExecution)
				{
					if (initParams.ExistingBrowserInfo != null)
					{
						ExecutionMediator.Instance.RegisterManager(Manager.Current, initParams.ExistingBrowserInfo.BrowserType);
						ExecutionMediator.Instance.ConnectExistingClient(initParams.ExistingBrowserInfo);
					}
					else
					{
						var browserHwnd = initParams.BrowserHwnd;

						WindowManager.Attach(ref browserHwnd, true, true);

						// The injected code is given the id of this process's parent process.
						// startingIndex is the browser count before injection, so the wait ends
						// when a new browser connects.
						var startingProcessId = ArtOfTest.Common.Extensions.ProcessExtensions.GetParentProcess(Process.GetCurrentProcess()).Id.ToString();

						var startingIndex = Manager.Current.Browsers.Count;
                        InternetExplorerActions.BeginAsyncInjection(new ArtOfTest.Common.Win32.Window(browserHwnd), InternetExplorerActions.ArtOfTestPlugin, Manager.Current.PipeName, startingProcessId, () => { });

						Manager.Current.WaitForBrowserToConnect(startingIndex);
					}
				}
			}
			else
			{
				// Try to launch a known application path (eg: test a silverlight app)
				if (!settings.Web.SilverlightApplicationPath.IsNullOrEmpty())
				{
					// if there is no method that accepts an app file name
					// launch a brand new instance of the browser
					mgr.LaunchNewBrowser(ProcessWindowStyle.Normal, mgr.Settings.Web.SilverlightApplicationPath);

					// if we launched a file => navigate to it
					// if we launched a url => leave as is
					if (mgr.ActiveBrowser.BrowserType != BrowserType.WebKit)
					{
						mgr.ActiveBrowser.NavigateTo(mgr.Settings.Web.SilverlightApplicationPath);
					}

					initParams.BrowserHwnd = mgr.ActiveBrowser.Window.Handle;
				}
				else
				{
					mgr.LaunchNewBrowser(initParams.Settings.Web.DefaultBrowser, true);

					// A headless browser has no window (its Window is null): nothing to focus or hand on.
					ArtOfTest.Common.Win32.Window w = mgr.ActiveBrowser.Window;
					if (w != null)
					{
						w.SetFocus();

						initParams.BrowserHwnd = w.Handle;
					}
				}
			}

			_executionContext = new ExecutionContext(initParams, mgr, this);

			if (ExecutionContext.Manager.ActiveBrowser.Window != null)
			{
				ExecutionContext.Manager.ActiveBrowser.Window.SetFocus();
			}
		}

		/// <summary>
		/// Initializes a WPF test for Design-Time execution
		/// </summary>
		/// <param name="initParams">Initialization Parameters</param>
		public void InitializeWpf(ExecutionEngineCreateParams initParams)
		{
            Settings settings = initParams.Settings;
			_exeType = initParams.ExecutionType;

			Manager mgr = null;

			// WPF never recycles browser because the connection cannot be re-established
			// when a new browser is launched
			settings.Web.RecycleBrowser = false;

			// Create a new Manager
			mgr = new Manager(settings);
			mgr.Start();

			Loader.LoadTranslatorGroups(true);

			SilverlightApp.InitializeCustomTypes();
			Loader.LoadCustomWpfTypes();

			if (initParams.ExecutionType == ExecutionType.RunSelectedExecution)
			{
				ArtOfTest.WebAii.Silverlight.FrameworkElement.InitKnownWpfControlTypes();
			}

			// The handler unsubscribes itself, so only the first connected WPF window initializes
			// custom types.
			mgr.WpfWindowConnected += new EventHandler<GenericEventArgs<WpfWindow>>(mgr_WpfWindowConnected);

			// We were given an existing browser
			if (initParams.BrowserHwnd != IntPtr.Zero)
			{
				// we will only attempt to attach to a browser under two
				// specific scenarios:
				// 1. When we are replaying from step
				// 2. When we are replaying selected steps ONLY
				if (initParams.ExecutionType == ExecutionType.RunFromStepExecution ||
					initParams.ExecutionType == ExecutionType.RunSelectedExecution)
				{
					int pid = 0;
					NativeMethods.User32.GetWindowThreadProcessId(initParams.BrowserHwnd, out pid);

					// Connect to the application that owns the window
					string startId = ArtOfTest.Common.Extensions.ProcessExtensions.GetParentProcess(Process.GetCurrentProcess()).Id.ToString();
					WpfApplication app = Manager.Current.ConnectToApplication(Process.GetProcessById(pid), startId);
					if (app != null)
					{
						// The attached app is marked to quit when detached. Its main window, or
						// else its first window, becomes active.
						app.QuitOnDetach = true;

						if (app.MainWindow != null)
							mgr.SetActiveWpfWindow(app.MainWindow);
						else if (app.Windows.Count > 0)
							mgr.SetActiveWpfWindow(app.Windows[0]);
					}

					initParams.Pid = pid;
				}
			}
			else
			{
				if (string.IsNullOrEmpty(initParams.WpfAppPath))
				{
					throw new Exception(string.Format("Unable to detect an application to launch for test '{0}'. Make sure you configure an application for this test by clicking on 'Configure' from the 'Record' tab.", initParams.Test.Name));
				}

				var wpfAppPath = Environment.ExpandEnvironmentVariables(initParams.WpfAppPath);

				if (!ValidateApplication(wpfAppPath))
				{
					throw new Exception(string.Format("Unable to detect an application to launch for test '{0}'. Make sure you configure an application is not executed under CLR 2.0 .", initParams.Test.Name));
				}

				// Try to launch a known application path (eg: test a silverlight app)
				ProcessStartInfo psi = new ProcessStartInfo(wpfAppPath);
				psi.WorkingDirectory = Path.GetDirectoryName(wpfAppPath);
				WpfApplication app = mgr.LaunchNewApplication(psi);
				initParams.Pid = app.Pid;
			}

			_executionContext = new ExecutionContext(initParams, mgr, this);
		}

		private bool ValidateApplication(string file)
		{
			// A CLR 2.0 image is accepted only when its config file has a startup entry whose
			// first child declares a version that is not v2.0. Other images are always accepted.
			Assembly assembly = Assembly.ReflectionOnlyLoadFrom(file);
			if (assembly != null && assembly.ImageRuntimeVersion.StartsWith("v2.0"))
			{
				string configFile = file + ".config";

				if (!File.Exists(configFile))
					return false;

				ConfigXmlDocument doc = new ConfigXmlDocument();
				doc.XmlResolver = null;
				doc.Load(configFile);

				XmlNode node = doc.SelectSingleNode("configuration/startup");
				if (node == null || node.FirstChild == null)
				{
					return false;
				}

				XmlNode supportedRuntimeNode = node.FirstChild.Attributes.GetNamedItem("version");

				if (supportedRuntimeNode == null || supportedRuntimeNode.Value.StartsWith("v2.0"))
				{
					return false;
				}

			}

			return true;
		}

		#endregion

		#region Execution

		/// <summary>
		/// Called internally, this method executes a test. The initializationResult value is used to add a
		/// prolog message in case the test initialization (creation of ExecutionContext) generated any messages.
		/// </summary>
		/// <param name="test"></param>
		/// <param name="initializationResult"></param>
		/// <returns></returns>
        public TestResult InternalExecuteTest(Test test, TestResult initializationResult)
        {

            // If running in design-time, log messages will be shown to the user
            TraceInfo.Execution.WriteLine(string.Format("Executing test: '{0}', path: '{1}.'", test.Name, test.Path));
            ExecutionContext.Current.Settings.Web.WebKitExecutionDelay = test.WebKitExecutionDelay;

            // A test is data driven if it has its own data or inherits the parent's. It then also
            // needs a data-bound step, or else it runs once with no data.
            bool execDataTest = test.IsDataEnabled || test.InheritParentDataSource;

            // Set DataRow, The GUID DataType, and Create Data columns if any
            if (execDataTest)
            {
                // Set current test and data
                execDataTest = _executionContext.SetCurrentTestAndData(test, !test.InheritParentDataSource);

                // do we have logical wait and for all expressions?
                execDataTest = execDataTest && CheckForLogicalDataBoundChild(test);
            }
            else
            {
                _executionContext.SetCurrentTestNoData(test);
            }

            object codedtest = null;

            if (test.HasCodeBehind)
            {
                codedtest = ExecutionUtils.CreateCodedTestInstance(test, initializationResult, _executionContext.BinariesFolder);
                (codedtest as BaseWebAiiTest).Initialize(_executionContext);
            }

            // Test change notifications are muted during execution and the previous setting is
            // restored afterwards. Restoring is skipped if execution throws.
            var previousValue = test.FireTestChanged;

            test.FireTestChanged = false;

            TestResult result = null;

            // If we are running a data-driven test
            if (execDataTest)
            {
                result = ExecuteDataDrivenTest(test, codedtest);
            }
            else
            {
                result = InternalExecuteTestIteration(codedtest);
            }

            test.FireTestChanged = previousValue;

            // Initialization messages are placed ahead of the run's own messages.
            if (initializationResult.Message.Length > 0)
            {
                initializationResult.AppendSeparatorLine();
                result.PrependMessage(initializationResult.Message);
            }

            return result;
        }

		/// <summary>
		/// Called to shutdown execution engine, any services ...etc that are still running
		/// should be closed here.
		/// </summary>
		public void ShutDownExecution()
		{
			try
			{
				if (_executionContext != null)
				{
					if (_executionContext.Manager != null)
					{
						// A recycled browser stays open and only its dialog monitor is stopped.
						// Otherwise the Manager is disposed, except in partial-run modes, which
						// leave the browser open.
						if (_executionContext.Manager.Settings.Web.RecycleBrowser)
						{
							if (Manager.Current != null
								&& Manager.Current.DialogMonitor != null
								&& Manager.Current.DialogMonitor.IsMonitoring)
							{
								Manager.Current.DialogMonitor.RemoveAllBatchDialogs();
								Manager.Current.DialogMonitor.Stop();
							}
						}
						else
						{
							// if single step - don't close
							// leave single-step browsers open
							if (_exeType != ExecutionType.RunToStepExecution
								&& _exeType != ExecutionType.RunFromStepExecution
								&& _exeType != ExecutionType.RunSelectedExecution)
							{
								// HACK: There is a crash occuring in IE
								// when the browser is closed. Giving it a bit
								// of time so that the callback is starting to
								// execute seems to make a difference
								Thread.Sleep(100);

								_executionContext.VisualDebugger.ShutDown();

								_executionContext.Manager.Dispose();
							}
						}

					}
				}
			}
			catch { } // eat everything
		}
		#endregion

		#region Private Methods



        private TestResult ExecuteDataDrivenTest(Test test, object codeInstance)
        {
            TestResult result = new TestResult(test);
            result.ExeType = ExecutionType;
            result.AppendMessage("Detected DataDriven Test. Starting data iterations.");
            result.IsDataDrivenResult = true;
            ExecutionEventsManager.FireTestResultCreated(result);

            // dataRowIndex is 1-based and indexes ActiveDataRows at dataRowIndex - 1.
            int dataRowIndex = 1;
            int loopNumber = test.ReuseAppWindow;

            if (_executionContext.ActiveDataRows != null && _executionContext.ActiveDataRows.Count > 0)
            {

                while (dataRowIndex <= _executionContext.ActiveDataRows.Count)
                {
                    var row = _executionContext.ActiveDataRows[dataRowIndex - 1];
                    string iter = ExecutionUtils.GetDataIterationMessage(dataRowIndex, row);

                    result.AppendSeparatorLine();
                    result.AppendMessage(iter);
                    result.AppendSeparatorLine();

                    _executionContext.SetCurrentDataRow(row);
                    var iterationResult = InternalExecuteTestIteration(codeInstance, true);

                    result.AddDataIterationResult(new DataIterationResult(iterationResult, iter));

                    // if single step, we should stop after data iteration regardless of the result
                    if (_exeType == ExecutionType.RunToStepExecution
                        && _executionContext.IsRunToStepTestExecuted())
                    {
                        break;
                    }

                    if (_exeType == ExecutionType.RunFromStepExecution)
                    {
                        break;
                    }

                    if (_exeType == ExecutionType.RunSelectedExecution)
                    {
                        break;
                    }

                    //Check if we need to refresh the browser before starting a new iteration

                    bool refreshed = false;
                    // ReuseAppWindow acts as the next row number at which to relaunch the browser,
                    // moving forward by the original value each time. For example, with 3 the
                    // browser is relaunched after rows 3, 6, 9… but never after the last row.
                    if (test.ReuseAppWindow == dataRowIndex && dataRowIndex < _executionContext.ActiveDataRows.Count && (test.TestType == TestType.Web))
                    {
                        var bt = _executionContext.Manager.ActiveBrowser.BrowserType;
                        //Reset - close and reopen the browser
                        _executionContext.Manager.ActiveBrowser.Close();

                        _executionContext.Manager.LaunchNewBrowser(bt);

                        _executionContext.Manager.ActiveBrowser.WaitUntilReady();

                        refreshed = true;

                        test.ReuseAppWindow += loopNumber;
                    }


                    if (Orchestrator.Current == null)
                        Console.WriteLine($"Iteration: {dataRowIndex}/{_executionContext.ActiveDataRows.Count} Completed! Refreshed: {refreshed}");

                    dataRowIndex++;
                }
            }
            else
            {
                result.AppendMessage("There is no data to execute the test with.");
            }

            result.AppendOverallResult(true);

            return result;
        }

        private TestResult InternalExecuteTestIteration(object codeBehindInstance, bool isDataDriven = false)
        {
            if (Manager.Current != null)
            {
                Manager.Current.ErrorStatus = string.Empty;
            }

            bool addedTrackers = false;

            BaseWebAiiTest codedTest = codeBehindInstance as BaseWebAiiTest;

            TestResult overAllResult = new TestResult(_executionContext.Test);
            overAllResult.ExeType = ExecutionType;


            if (!isDataDriven && !ExecutionContext.Current.ExecutingTestAsStep)
            {
                ExecutionEventsManager.FireTestResultCreated(overAllResult);
            }

            _executionContext.VisualDebugger.SetCurrentResult(overAllResult);

            //Fires an event if there is a debug message from the driver
            EventHandler<LogWriteEventArgs> callback = (obj, msg) =>
                {
                    // Driver log lines are attached only while this test's result is the one being
                    // built, which filters out nested sub-test runs.
                    if (overAllResult.TestId.Equals(_executionContext.Test.UniqueId.ToString()))
                    {
                        overAllResult.AppendMessage("LOG: " + msg.FormattedMessage);
                    }
                };

            // get user-profile settings
            // monitor script alerts of all active browsers
            bool dialogTracksCreated = _executionContext.IsTrackingPopups;

            try
            {
                overAllResult.SetStartTime();

                // log webaii driver logs to our result
                _executionContext.Manager.Log.LogWrite += callback;

                if (!ExecutionContext.ExecutingTestAsStep)
                {
                    ExtractionDataStore.Init();
                }

                _executionContext.SetDialogMonitoring();

                // check interactive mode
                if (!_executionContext.Manager.Settings.IsUserInteractiveMode)
                {
                    overAllResult.AppendMessage("The process is not running in 'Interactive Mode'! The 'DialogMonitor'"
                        + " has been disabled for this Browser.");
                }

                // call custom methods

                var startedArgs = new BeforeTestStartedArgs(_executionContext.Test);
                ExtensionsManager.Current.OnBeforeTestStarted(_executionContext, _executionContext.Test);

                if (codedTest != null)
                {
                    codedTest.OnBeforeTestStarted(startedArgs);
                }

                addedTrackers = _executionContext.SetNewBrowserTracking(_executionContext.Test, codeBehindInstance);

                if (addedTrackers)
                {
                    overAllResult.AppendMessage("Enabling Html Popup Tracker. Test expecting Popups.");
                }

                // An extension or coded test may cancel the run. Steps are then recorded as
                // results but not executed.
                if (!startedArgs.CancelTestExecution)
                {
                    bool stopExecution = false;

                    InternalExecuteSteps(_executionContext.Test.Steps, overAllResult, codeBehindInstance, ref stopExecution);
                }
                else
                {
                    string msg = string.Format("The 'CancelTestExecution' was set to 'True'. The test '{0}' will not be executed!", startedArgs.Test.Name);
                    System.Console.WriteLine(msg);

                    overAllResult.AppendMessage(msg);

                    if (startedArgs.Test.Steps.Count > 0)
                    {
                        StepsTracer tracer = new StepsTracer(startedArgs.Test);
                        foreach (AutomationStepBase step in startedArgs.Test.Steps)
                        {
                            var order = tracer.GetOrder(step.RunTimeId);

                            AutomationStepResult stepResult = CreateStepResult(step, _executionContext.Test, order);
                            overAllResult.AddStepResult(stepResult);
                        }
                    }
                }

                // there is code-behind...
                if (codedTest != null)
                {
                    try
                    {
                        codedTest.CleanUp();
                    }
                    catch (Exception e)
                    {
                        overAllResult.AppendMessage("Calling Cleanup() caused an exception. Details:");
                        overAllResult.AppendMessage(e.ToString());

                        overAllResult.Result = ResultType.Fail;
                    }
                }
            }
            finally
            {
                // Popup tracking is removed only when this run added it and it was not already
                // active.
                if (addedTrackers)
                {
                    if (!dialogTracksCreated)
                    {
                        _executionContext.ResetNewBrowserTracking();
                    }
                }
            }

            // completed
            overAllResult.AppendOverallResult(true);
            ProfilerClient.TestCompleted(overAllResult);

            try
            {
                ExtensionsManager.Current.OnAfterTestCompleted(_executionContext, overAllResult);

                if (codedTest != null)
                {
                    codedTest.OnAfterTestCompleted(overAllResult);
                }
            }
            catch (Exception e)
            {
                overAllResult.AppendMessage("Exception from OnAfterTestCompleted custom code!");
                overAllResult.AppendMessage(e.ToString());
            }


            // An extension may replace the final result.
            if (ExtensionsManager.Current.CurrentTestResult != null)
            {
                overAllResult = ExtensionsManager.Current.CurrentTestResult;
            }

            _executionContext.Manager.Log.LogWrite -= callback;

            return overAllResult;
        }

		/// <summary>
		/// Executes a collection of steps and stores the result under the "testResult" object.
		/// </summary>
		/// <param name="stepList">Step list to execute</param>
		/// <param name="testResult">Store execution results under testResult</param>
		/// <param name="codeBehindInstance">The code-behind instance of the test, if any</param>
		/// <param name="stopExecution">Used with nested steps to indicate whether we need to break out of the loop</param>
		private void InternalExecuteSteps(AutomationStepList stepList, TestResult testResult, object codeBehindInstance, ref bool stopExecution)
		{
			// Messages to provide some helpful information
			if (Manager.Current != null)
			{
				if (Manager.Current.ActiveBrowser != null)
				{
					testResult.AppendMessage(string.Format("Using '{0}' version '{1}' as default browser. ",
						Manager.Current.ActiveBrowser.BrowserType.ToString(), Manager.Current.ActiveBrowser.Version));
				}

				if (Manager.Current.ActiveApplication != null)
				{
					testResult.AppendMessage(string.Format("Using '{0}' application.",
						Manager.Current.ActiveApplication.AppFileName));
				}

				if (!string.IsNullOrEmpty(Manager.Current.Settings.Web.BaseUrl))
				{
					testResult.AppendMessage(string.Format("Using '{0}' as base url.",
						Manager.Current.Settings.Web.BaseUrl));
				}
			}

			StepsTracer stepTracer = null;
			if (stepList.Count > 0)
			{
				// The tracer is built from the first step's owner test. For an empty list the
				// for-loop never runs, so a null tracer is never used.
				stepTracer = new StepsTracer(stepList[0].OwnerTest);
			}

			for (int index = 0; index < stepList.Count; index++)
			{
                // if exit condition - break the loop
                if (ExecutionContext.ShouldAbort)
                {
                    return;
                }

                var currentStep = (AutomationStep)stepList[index];

				// execute steps based on execution type
				if (!_executionContext.RunFromHereStepExecuted)
				{
					if (_exeType == ExecutionType.RunFromStepExecution ||
						_exeType == ExecutionType.RunSelectedExecution)
					{
						// Steps before the start step are recorded, and logical steps are
						// descended into, so nested chosen steps can still run.
						if (!currentStep.Guid.Equals(_executionContext.FirstStepGuid))
						{
							// execute selective steps
							SelectiveExecution(currentStep, testResult, codeBehindInstance, ref stopExecution);

							if (stopExecution)
							{
								return;
							}
							else
							{
								continue; // to next step
							}
						}
						else
						{
							// this step is executed now
							// so set this flag to true
							_executionContext.RunFromHereStepExecuted = true;
						}
					}
				}

				// Now we are running!
				AutomationStepResult result = CreateStepResult(currentStep, _executionContext.Test, stepTracer.GetOrder(currentStep.RunTimeId));
				// An error status set on the Manager outside step execution fails the first
				// enabled step. Execution of this list then stops without running the remaining
				// steps.
				if (currentStep.Enabled && !string.IsNullOrEmpty(ExecutionContext.Manager.ErrorStatus))
				{
					result.ResultType = ResultType.Fail;
					var hostState = new AutomationHostState(string.Empty, ExecutionContext.Manager.ErrorSnapshot, BrowserStateCaptureMode.ImageOnly, TechnologyType.Unknown, ExecutionContext.Manager.ErrorStatus);
					hostState.CacheDataToDisk();
					result.Exception = new ExecutionException(hostState, ExecutionContext.Manager.ErrorStatus);
					testResult.AddStepResult(result);
					return;
				}

				// To enable replay when the conditional information from the site has changed
				int nLoopNumber = 0;
				bool bLoop = true;

				// bLoop is set back to true by ExecuteLogicalSteps only when a loop step's branch
				// ran, so a while-step runs again until its condition yields no steps.
				while (bLoop)
				{
					bLoop = false;

					// Ensure that if the step is not disabled then we have a browser
					// A user may disable browser based steps while running the test
					// engine connected to a Smart Device
					bool executeBrowserStep = _executionContext.Test.TestType == TestType.Wpf || ExecutionContext.Manager.ActiveBrowser != null && CanRunAgainstBrowser(ExecutionContext.Manager.ActiveBrowser, currentStep, testResult);

					if (currentStep.Enabled && executeBrowserStep)
					{
						// Set current step for any potential expression evaluation
						if (currentStep.AutoStep.StepType == AutomationDescriptorType.Logical)
						{
							(currentStep.AutoStep as LogicalDescriptor).LoopCurrent = nLoopNumber;
							currentStep.RefreshDescription();

							_executionContext.CurrentLogicalStep = currentStep;
						}

						_executionContext.VisualDebugger.SetCurrentStep(currentStep);
						_executionContext.VisualDebugger.SetMessage(string.Format("{0}.{1}", currentStep.Order, currentStep.CustomOrNormalDescription));
						_executionContext.VisualDebugger.SetProgress(currentStep.Order, stepList.Count);
						_executionContext.VisualDebugger.SetDetail("Executing...");

						// After a single step in step mode, the pause before the next step is
						// skipped once and step mode is cleared.
						if (_executionContext.VisualDebugger.IsStepMode)
						{
							_executionContext.VisualDebugger.IsStepMode = false;
						}
						else
						{
							PauseIfNeeded(currentStep.AutoStep, true, result, ref index);
						}

						_executionContext.SetCurrentStep(currentStep);

						if (currentStep.StepState == AutomationStepState.NoCode)
						{
							result = ExecuteStep(stepTracer.GetOrder(currentStep.RunTimeId));
						}
						else
						{

							// Coded steps find elements through find expressions, so the element
							// factory is reset in case an earlier image search changed it.
							ElementContainer<ITargetElement, IFindExpression>.Factory = FindExpressionElementFactory.Instance;
							result = ExecuteCodedStep(currentStep, codeBehindInstance, stepTracer, result);
						}

						PauseIfNeeded(currentStep.AutoStep, false, result, ref index);
					}
					else
					{
						result.ResultType = ResultType.NotRun;
					}

					bool stopLoop;
					LogicalStepResult logicalResult = ExecuteLogicalSteps(result, codeBehindInstance, currentStep, testResult, ref stopExecution, ref bLoop, out stopLoop);
					// stopLoop means the logical step produced no further steps and already stored
					// its own result, so nothing more is added here.
					if (stopLoop)
					{
						break;
					}

					// replay if reset execution requested
					if (_resetExecution)
					{
						// Re-runs the current step until the user resumes or the re-run passes. A
						// passing result ends the loop even if _resetExecution is still true.
						do
						{
							// reset browser mode
							_executionContext.VisualDebugger.ConfirmState(true);

							if (currentStep.StepState == AutomationStepState.Coded)
							{
								result = ExecuteCodedStep(currentStep, codeBehindInstance, stepTracer, result);
							}
							else
							{
								result = ExecuteStep(stepTracer.GetOrder(currentStep.RunTimeId));
							}

							// ensure the resume was request to prevent reloop
							if (!_executionContext.VisualDebugger.IsResumeRequested)
							{
								// check if we need to pause after step execution
								PauseIfNeeded(currentStep.AutoStep, false, result, ref index);
							}
							else if (_executionContext.VisualDebugger.IsReRunRequested)
							{
								// must ensure that this pause only triggers when the user requested it to
								// because if the pause is already triggered in Pause mode RE-Run is allowed to leave
								PauseIfNeeded(currentStep.AutoStep, false, result, ref index);
							}
							else
							{
								_resetExecution = false;
							}

							// repeat operating mode
						} while (_resetExecution && result.ResultType == ResultType.Fail); // don't loop if the re-run is OK

						// Logical steps are evaluated again with the re-run result so that branch
						// and loop decisions use the latest outcome.
						logicalResult = null;
						logicalResult = ExecuteLogicalSteps(result, codeBehindInstance, currentStep, testResult, ref stopExecution, ref bLoop, out stopLoop);

						// reset re-run mode
						_resetExecution = false;
					}

					// NOTE: When a condition is not true, we want to NOT store any result information
					// because a user may still change the condition and we want to be able to support
					// replay from that point on. Because we don't know when this code is executing
					// what the user will do we remove any logical steps with loop numbers greater
					// than 1. If a user re-runs, this method will be called a new "non-recursive"
					// and will add these loop numbers back due to iteration
					if (logicalResult != null
						&& logicalResult.LoopIteration > 1)
					{
						testResult.RemoveLastStepResult();
					}

					testResult.AddStepResult(result);

					// If we were executing conditionally, clear the condition step number
					if (currentStep.AutoStep.StepType == AutomationDescriptorType.Logical)
					{
						_executionContext.CurrentLogicalStep = null;
					}

					// The "activeResult" is used here to write out any messages
					if (!DoContinueExecution(currentStep, result, testResult))
					{
						stopExecution = true;
						break;
					}

					// In run-to-step or selected mode, execution stops once the target step has
					// run.
					if (_executionContext.IsRunToOrSelectedStepExecuted(currentStep.Guid))
					{
						stopExecution = true;
						break;
					}

					nLoopNumber++;
				}

				// If we encounterd a break, we will need to break out of this one also!
				if (stopExecution)
				{
					break;
				}

			}
		}

		/// <summary>
		/// Executes a step from code-behind
		/// </summary>
		/// <param name="step"></param>
		/// <param name="codeBehindInstance"></param>
		/// <param name="result"></param>
		/// <returns></returns>
		private AutomationStepResult ExecuteCodedStep(AutomationStep step, object codeBehindInstance, StepsTracer tracer, AutomationStepResult result)
		{
			try
			{
				System.Console.WriteLine(string.Format("Coded Step: '{0}'", step.CustomOrNormalDescription));

				// Coded steps are found by matching the step Id to a public method name on the
				// code-behind type.
				MethodInfo method = codeBehindInstance.GetType().GetMethod(step.Id);

				// The resolver is attached only while the coded method runs and is removed in the
				// finally block. It lets the code-behind bind to assemblies already loaded in this
				// domain.
				AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

				try
				{
					// Execute the method
					if (method != null)
					{
						NotifyBeforeStepExecuted(step);

						method.Invoke(codeBehindInstance, null);

						NotifyAfterStepExecuted(step);

						result.ResultType = ResultType.Pass;
					}
					else
					{
						throw new ArgumentException(string.Format("The coded step method '{0}' does not exist.", step.Id));
					}
				}
				catch (TargetInvocationException ex)
				{
					// Reflection wraps user exceptions. The inner exception is reported together
					// with the captured host state.
					if (ex.InnerException != null)
					{
						// Throw the inner exception instead
						AutomationHostState state = ExecutionUtils.GetHostState(_executionContext.ActiveHost, BrowserStateCaptureMode.DomAndImage);

						throw new ExecutionException(state, string.Format("Exception thrown executing coded step: '{0}'.", step.CustomOrNormalDescription), ex.InnerException);
					}
					else
					{
						throw ex;
					}
				}
				finally
				{
					// Do the next code after the above "if" block which could have replaced the inner exception
					if ((codeBehindInstance as BaseWebAiiTest).CodedTestResult != null)
					{
						ExecutionContext.ExecutingTestAsStep = false;

						result = CreateStepResult(step, _executionContext.Test, true, tracer.GetOrder(step.RunTimeId));
						(result as TestAsStepResult).TestResult = (codeBehindInstance as BaseWebAiiTest).CodedTestResult;
						(codeBehindInstance as BaseWebAiiTest).CodedTestResult = null;
					}

					AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve);
				}
			}
			catch (ExecutionException fex)
			{
				result.ResultType = ResultType.Fail;
				result.Exception = fex;
			}
			catch (Exception e)
			{
				AutomationHostState state = ExecutionUtils.GetHostState(_executionContext.ActiveHost, BrowserStateCaptureMode.DomAndImage);

				result.ResultType = ResultType.Fail;
				result.Exception = new ExecutionException(state, string.Format("Exception thrown executing coded step: '{0}'.", step.CustomOrNormalDescription), e);
			}
			finally
			{
				// Extensions are notified of every failure, whether or not an exception was
				// thrown.
				if (result.ResultType == ResultType.Fail)
				{
					ExtensionsManager.Current.OnStepFailure(_executionContext, result);
				}
			}

			return result;
		}

		/// <summary>
		/// Executes any logical steps. Steps can be if/elseifs/else conditionals
		/// or while loop conditionals
		/// </summary>
		/// <returns></returns>
		private LogicalStepResult ExecuteLogicalSteps(AutomationStepResult result, object codeBehindInstance, AutomationStep step, TestResult testResult, ref bool stopExecution, ref bool loop, out bool loopCompleted)
		{
			LogicalStepResult logicalResult = result as LogicalStepResult;

			loopCompleted = false;

			if (logicalResult != null && result.ResultType == ResultType.Pass)
			{
				// GetNextSteps returns null when the condition chose no branch or a loop finished.
				// In that case loopCompleted is set to true.
				AutomationStepList stepsToExecute = logicalResult.GetNextSteps();

				if (stepsToExecute != null)
				{
					logicalResult.ChildResult = new TestResult(_executionContext.Test);
					logicalResult.ChildResult.ExeType = ExecutionType;

					logicalResult.InnerResult = new TestResult();
					logicalResult.InnerResult.ExeType = ExecutionType;
					logicalResult.InnerResult.TestId = _executionContext.Test.UniqueId.ToString();

					// The inner result is kept so that a failing logical step reported later in
					// CatchExecuteStepException can take its TestId and TestName.
					_whileTestResult = logicalResult.InnerResult;

					InternalExecuteSteps(stepsToExecute, logicalResult.InnerResult, codeBehindInstance, ref stopExecution);
					// Only loop descriptors ask the caller to evaluate the step again after the
					// branch runs.
					loop = (step.AutoStep as LogicalDescriptor).IsLoop;
				}
				else
				{
					// Only the first iteration adds the result here. Later iterations are removed
					// and re-added by the caller, so adding them here too would duplicate entries.
					if (logicalResult.LoopIteration == 1)
					{
						// we have to add it here because of
						// this code is called again by "recursive" event
						testResult.AddStepResult(result);
					}

					loopCompleted = true;
				}
			}

			return logicalResult;
		}

		/// <summary>
		/// Resolves assemblies that are already loaded in the current domain.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="ResolveEventArgs"/> instance containing the event data.</param>
		/// <returns></returns>
		private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			// Ignore missing resources
			if (new AssemblyName(args.Name).Name.EndsWith(".resources"))
				return null;

			// Find assembly
			return AppDomain.CurrentDomain.GetAssemblies().Where(x => x.FullName == args.Name).FirstOrDefault();
		}

		/// <summary>
		/// Executes steps in a selective mode
		/// </summary>
		/// <param name="step"></param>
		/// <param name="testResult"></param>
		/// <param name="codeBehindInstance"></param>
		private void SelectiveExecution(AutomationStep step, TestResult testResult, object codeBehindInstance, ref bool stopExecution)
		{
			if (step.AutoStep is LogicalDescriptor)
			{
				var logicalDs = step.AutoStep as LogicalDescriptor;

				// Need to setup result before executing steps in order for
				// steps to be added properly
				LogicalStepResult setUpResult = null;

				bool branchTakenFound = false;

				// Selective execution does not understand the concept of an Else (for obvious reasons)
				foreach (KeyValuePair<int, LogicalBranchData> branchInfo in logicalDs.Branches) // from the dictionary {branch_Key(0, 1, 2,..), branch_Value(LogicalBranchData)}
				{
					LogicalStepResult lsr = new LogicalStepResult
					{
						ChildResult = new TestResult(_executionContext.Test),
						InnerResult = new TestResult(),
						ResultType = ResultType.NotRun,
						TestId = _executionContext.Test.UniqueId.ToString()
					};

					lsr.ChildResult.ExeType = ExecutionType;
					lsr.InnerResult.ExeType = ExecutionType;
					lsr.InnerResult.TestId = _executionContext.Test.UniqueId.ToString();

					// Need to setup result before executing steps in order for
					// steps to be added properly
					if (setUpResult == null)
					{
						setUpResult = lsr;
					}


					// run selective steps
					_executionContext.SetDialogMonitoring(branchInfo.Value.StepList, _executionContext.Test.TestType);
					InternalExecuteSteps(branchInfo.Value.StepList,
											lsr.InnerResult, codeBehindInstance, ref stopExecution);


					// The delegate is declared before it is assigned so that the lambda can call
					// itself for nested logical results.
					Func<TestResult, bool> wasBranchTaken = null;
					wasBranchTaken = new Func<TestResult, bool>((TestResult t) =>
					{
						bool result = false;

						if (t != null)
						{
							if (t.StepResults.Any(stepResult => stepResult.ResultType != ResultType.NotRun))
								result = true;
							else
							{
								// Only the last nested logical result decides the outcome, because
								// each loop pass overwrites result.
								foreach (var logicalResult in t.StepResults.OfType<LogicalStepResult>())
								{
									result = wasBranchTaken(logicalResult.InnerResult);
								}
							}
						}

						return result;
					});

					// Now find the branch that was taken (if any)
					if (wasBranchTaken(lsr.InnerResult))
					{
						setUpResult.BranchTaken = branchInfo.Key;
						setUpResult.InnerResult = lsr.InnerResult;

						branchTakenFound = true;
						break;
					}




				}

				// BranchTaken = -1 marks that no branch ran. This assumes Branches is not empty;
				// setUpResult is null otherwise.
				if (!branchTakenFound)
				{
					setUpResult.BranchTaken = -1;
				}

				testResult.AddStepResult(setUpResult);
			}
			else
			{
				// Normal steps
				testResult.AddStepResult(new AutomationStepResult
				{
					TestId = _executionContext.Test.UniqueId.ToString(),
					HashCode = step.HashCode,
					StepDescription = step.CustomOrNormalDescription,
					Order = step.Order
				});
			}
		}

		private AutomationStepResult ExecuteStep(int order)
		{
			// Let's hide the access window after the step is executed and the mouse returns to IDE
			// To solve the problem if there is a Recorder window activated - WEBDESIGN-4843
			if (ExecutionType == ExecutionType.VisualStudioExecution
				&& ExecutionContext != null
				&& ExecutionContext.VisualDebugger != null)
			{
				ExecutionContext.VisualDebugger.SetFocus();
			}

			// get current step
			AutomationStepBase stepItem = _executionContext.CurrentStep;
            if (stepItem.AutoStep.OwnerTest == null)
            {
                stepItem.AutoStep.OwnerTest = _executionContext.Test;
            }


			Manager mgr = _executionContext.Manager;

			// Per-step wait timeout overrides the ElementWaitTimeout setting only when
			// UseStepWaitOnElementsTimout is set.
			int timeout = stepItem.AutoStep.UseStepWaitOnElementsTimout ? stepItem.AutoStep.WaitOnElementsTimeout : mgr.Settings.ElementWaitTimeout;

			bool searchByImageFirst = false;
			switch (stepItem.AutoStep.SearchByImageFirst)
			{
				case SearchElementOrderType.ParentSetting:
					searchByImageFirst = mgr.Settings.SearchByImageFirst;
					break;
				case SearchElementOrderType.True:
					searchByImageFirst = true;
					break;
				case SearchElementOrderType.False:
					searchByImageFirst = false;
					break;
			}

			int siluplWaitTimeout = mgr.Settings.ClientReadyTimeout;

			AutomationStepResult result = null;
			bool fireBeforeEvent = false;
			bool stepExecutedSuccessfully = false;

			Console.WriteLine(stepItem.CustomOrNormalDescription);

			try
			{
				PipelineProfilerComponent.AddEvent(PipelineEventType.AttemptStepBegin, stepItem.HashCode, stepItem.Order, stepItem.CustomOrNormalDescription);

				// new request marks new step, so insert a think time if recording
				if (_executionContext.HttpRecorder != null)
				{
					_executionContext.HttpRecorder.InsertThinkTime();
				}

				IAutomationHost host = null;
				stepItem.AutoStep.Data = _executionContext.CurrentDataRow;

				result = CreateStepResult(stepItem, _executionContext.Test, order);

				if (stepItem.Enabled)
				{
                    
					// Each descriptor has an associcated control type which defines the "high-level" control being used
					// automation action descriptors for example have an "HtmlActionDescriptor" class that has a member called "htmlControlType"
					// but its associated with a ControlType method "ControlType.HtmlControl"
					if (this.ExecutionContext.Test.TestType == TestType.Web)
					{
						host = mgr.ActiveBrowser;
					}
					else
					{
						// For WPF steps, the host is the window named by the first element
						// descriptor's frame caption. The wait is bounded by ClientReadyTimeout.
						if (stepItem.AutoStep.ElementDescriptors.Any())
						{
							string wn = (stepItem.AutoStep.ElementDescriptors.First().Value.Frame as WpfWindowNode).Caption;

							_executionContext.VisualDebugger.SetDetail(string.Format("Waiting for window ({0}).", wn));
							this.StartWaitTimer(siluplWaitTimeout);
                            host = mgr.ActiveApplication.WaitForWindow(wn, siluplWaitTimeout);
							this.StopWaitTimer();
						}
						else
							host = mgr.ActiveWpfWindow;
					}

					

					if (host == null)
					{
                        mgr.Desktop.Annotator.Annotate(stepItem.CustomOrNormalDescription, true);
					}
					else
					{
						(host as IAnnotationHost).Annotator.Annotate(stepItem.CustomOrNormalDescription, true);
					}

					if (stepItem.AutoStep is LogicalDescriptor)
					{
						// Find the elements in the verification and after that
						// all the other tasks.
						LogicalDescriptor logical = stepItem.AutoStep as LogicalDescriptor;
						if (logical != null)
						{
							logical.Verification.OwnerTest = logical.OwnerTest;
						}
						// Exists verifications do their own waiting, so elements are located up
						// front only for other conditions.
						if (logical.Verification is ExistsVerificationDescriptor == false)
						{
							if (logical.Verification == null)
							{
								throw new ArgumentException("Verification condition is missing!" + Environment.NewLine
									+ "Please add verification condition for the IF(...) or While(...) statement!");
							}

							// This is to ensure that elements following the built-in verifications (any expression that derive from the
							// VerificationDescriptor class) are not found. This is an optimization. For example, we don't want
							// to find the elements of verifications AllTextVerification and AttributeVerification after this > or <
							// verifications are executed. Any element found will be stored in memory.
							this.StartWaitTimer(timeout);
							host = ExecutionUtils.WaitForAllElements(host, logical.Verification, timeout, mgr.Settings.ElementImageSearchTimeout, mgr.Settings.ElementImageSearchDelay, searchByImageFirst).TargetHost;
							this.StopWaitTimer();
						}

						if (logical.Verification.EnsureStateIsCurrent && host != null)
						{
							// Ensure the state of our host before executing the custom verification
							if (logical.Verification.TechnologyType.SupportsImageCapture() && searchByImageFirst)
							{
								// if the we are supposed to search by image first, then when the step was executed at first - the default
								// element factory was an image factory, and the search by image - must return true. At pre-step, by EnsureStateIsCurrent
								// the search should be first by find expression and only verify that that there is a screen impact, if by any case
								// changes to search by image - should be updated
								ElementFindResult findResult = new ElementFindResult();
								ExecutionUtils.FindByImageIfElementNotFound(findResult, host, logical.Verification, timeout, mgr.Settings.ElementImageSearchDelay);
								if (findResult.FoundByImage)
								{
									ExecutionUtils.FindTargets(host, logical.Verification);
								}
							}
							else
							{
								// if the we are supposed to search by image first, then when the step was executed at first - the default
								// element factory was a find expression factory, and the search by expression - must return true. At pre-step, by EnsureStateIsCurrent
								// the search should be first by find expression and only verify that that there is a screen impact
								ElementFindResult beforeStepElementFindResult = ExecutionUtils.FindTargets(host, logical.Verification);
								if (logical.Verification.TechnologyType.SupportsImageCapture())
								{
									ExecutionUtils.FindByImageIfElementNotFound(beforeStepElementFindResult, host, logical.Verification, mgr.Settings.ElementImageSearchTimeout, mgr.Settings.ElementImageSearchDelay);
								}
							}
						}
					}
					else if (!(stepItem.AutoStep is ExistsVerificationDescriptor))
					{
						_executionContext.VisualDebugger.SetDetail("Locating elements...");
						this.StartWaitTimer(timeout);
						var elementFindResult = ExecutionUtils.WaitForAllElements(host, stepItem.AutoStep, timeout, mgr.Settings.ElementImageSearchTimeout, mgr.Settings.ElementImageSearchDelay, searchByImageFirst);
						host = elementFindResult.TargetHost;
						this.StopWaitTimer();

						VerificationDescriptor vd = stepItem.AutoStep as VerificationDescriptor;
						if (vd != null && vd.EnsureStateIsCurrent && host != null)
						{
							host.EnsureStateIsCurrent();
							if (vd.TechnologyType.SupportsImageCapture() && searchByImageFirst)
							{
								// if the we are supposed to search by image first, then when the step was executed at first - the default
								// element factory was an image factory, and the search by image - must return true. At pre-step, by EnsureStateIsCurrent
								// the search should be first by find expression and only verify that that there is a screen impact, if by any case
								// changes to search by image - should be updated
								ElementFindResult findResult = new ElementFindResult();
								ExecutionUtils.FindByImageIfElementNotFound(findResult, host, vd, timeout, mgr.Settings.ElementImageSearchDelay);
								if (findResult.FoundByImage)
								{
									ExecutionUtils.FindTargets(host, vd);
								}
							}
							else
							{
								// if the we are supposed to search by image first, then when the step was executed at first - the default
								// element factory was a find expression factory, and the search by expression - must return true. At pre-step, by EnsureStateIsCurrent
								// the search should be first by find expression and only verify that that there is a screen impact
								ElementFindResult beforeStepElementFindResult = ExecutionUtils.FindTargets(host, vd);
								if (vd.TechnologyType.SupportsImageCapture())
								{
									ExecutionUtils.FindByImageIfElementNotFound(beforeStepElementFindResult, host, vd, mgr.Settings.ElementImageSearchTimeout, mgr.Settings.ElementImageSearchDelay);
								}
							}
						}

						// An element found by a search method other than the preferred one still
						// passes, but a warning is recorded so the test can be tuned.
						if (elementFindResult.Found && elementFindResult.FoundByImage && !searchByImageFirst)
						{
							// the element should have been found by expression (first option) but was found by image
							FoundByImageWarning findByImage = new FoundByImageWarning();
							findByImage.Message = elementFindResult.ErrorMessage;
							findByImage.FindExpression = elementFindResult.Expression.Expression;
							findByImage.FindExpressionKey = elementFindResult.Expression.GetUniqueKey();
                            findByImage.ImageKey = elementFindResult.ImageCluase?.Image;
							result.AddWarning(findByImage);
						}
						else if (searchByImageFirst && elementFindResult.Found && !elementFindResult.FoundByImage && stepItem.AutoStep.TechnologyType == TechnologyType.Web)
						{
							// the element should have been found by image first (since Search By Image is set to true - elementFactory was Image Factory) but was found by find expresssion
							FoundByFindExpressionWarning findByFindExpression = new FoundByFindExpressionWarning();
							findByFindExpression.Message = elementFindResult.ErrorMessage;
							findByFindExpression.FindExpression = elementFindResult.Expression.Expression;
							findByFindExpression.FindExpressionKey = elementFindResult.Expression.GetUniqueKey();
							findByFindExpression.ImageKey = elementFindResult.ImageCluase?.Image;
							result.AddWarning(findByFindExpression);
						}
					}

					// When re-capturing, new elements and snapshots need to be
					// discovered for the Dom/Wpf information
					if (ExecutionType == ExecutionType.Recapture)
					{
						result.StoreHostState(host, stepItem.AutoStep.Targets.Values.ToList(), stepItem.CustomOrNormalDescription);
					}

					_executionContext.VisualDebugger.SetDetail("Executing...");
					NotifyBeforeStepExecuted(stepItem);
					fireBeforeEvent = true;

					// if inheritable, take control of waits, else descriptor will handle wait logic
					switch (stepItem.AutoStep.StepType)
					{
						case AutomationDescriptorType.Action:
							ActionDescriptor ad = stepItem.AutoStep as ActionDescriptor;

							if (ad is ExecuteTestActionDescriptor) // execute code inside the BaseWebAiiTest class
							{
								// A sub-test may change WebKitExecutionDelay, so the parent's
								// value is restored after it runs.
								int savedWaitTime = ExecutionContext.Current.Settings.Web.WebKitExecutionDelay;

								// ExecutingTestAsStep stops the sub-test from firing its own
								// TestResultCreated event. If Execute throws, the flag and delay
								// are not restored here.
								ExecutionContext.ExecutingTestAsStep = true;

								(ad as ExecuteTestActionDescriptor).Execute(host, result as TestAsStepResult);

								ExecutionContext.ExecutingTestAsStep = false;
							    ExecutionContext.Current.Settings.Web.WebKitExecutionDelay = savedWaitTime;

								// A failing sub-test fails this step, as BaseWebAiiTest.ExecuteTest does for a coded one.
								if ((result as TestAsStepResult).TestResult.Result == ResultType.Fail)
								{
									throw new ExecutionException(null, string.Format("The test '{0}' failed.", (result as TestAsStepResult).TestResult.TestName));
								}
                            }
							else
							{
                                if (ad.RequiresHostToExecute && host == null)
                                {
								    throw new InvalidOperationException("No target to execute the action against! Please make sure the browser/window has not been already closed.");
                                }

                                if(ad is ArtOfTest.WebAii.Design.Extensibility.HtmlActionDescriptor action && action.AjaxTimeout > 0)
                                {
                                    _executionContext.Manager.ActiveBrowser.WaitForAjax(action.AjaxTimeout);
                                }

                                ad.Execute(host);
							}

							break;
						case AutomationDescriptorType.Verification:


							VerificationDescriptor vd = stepItem.AutoStep as VerificationDescriptor;
							DescriptorValueStore descriptorData = new DescriptorValueStore();
							vd.ExtractData(host, descriptorData);

							VerificationResult vr = vd.Verify(descriptorData);

							if (!vr.Passed)
							{
								throw new VerificationException(ExecutionUtils.GetHostState(_executionContext.ActiveHost, host, BrowserStateCaptureMode.DomAndImage), vr, descriptorData);
							}

							break;
						case AutomationDescriptorType.Wait:

							// This is to measure how long it takes the element to be visible, in the case of "exists" wait type
							VerificationDescriptor vdWait = stepItem.AutoStep as VerificationDescriptor;
							if (vdWait is ExistsVerificationDescriptor)
							{
								// For exists waits the countdown shows the descriptor's own
								// timeout instead of the element wait timeout.
								timeout = vdWait.Timeout;
								this.StartWaitTimer(timeout);
							}

							VerificationWaitResult vwr = vdWait.PerformWait(host);
							this.StopWaitTimer();

							if (!vwr.Passed)
							{
								throw new ArtOfTest.Common.Design.Exceptions.VerificationWaitException(ExecutionUtils.GetHostState(_executionContext.ActiveHost, host, BrowserStateCaptureMode.DomAndImage), vwr);
							}

							break;

						case AutomationDescriptorType.Logical:

							LogicalDescriptor lgDesc = stepItem.AutoStep as LogicalDescriptor;
							LogicalStepResult lgRes = result as LogicalStepResult;

							// Perform Verification or wait to get the step index to run
							IVerificationResult vResult;
							DescriptorValueStore store = new DescriptorValueStore();
							lgDesc.Verification.OwnerTest = lgDesc.OwnerTest;
							if (lgDesc.Verification.StepType == AutomationDescriptorType.Wait)
							{
								vResult = lgDesc.Verification.PerformWait(host);
							}
							else
							{
								lgDesc.Verification.ExtractData(host, store);
								vResult = lgDesc.Verification.Verify(store);
							}

							int branchIndex;
							var stepsToExecute = lgDesc.GetNextSteps(vResult, store, out branchIndex);

							// The flag is set only around the dialog monitoring setup for the
							// branch steps.
							this.ExecutionContext.ExecutingLogicalStep = true;
							_executionContext.SetDialogMonitoring(stepsToExecute, _executionContext.Test.TestType);
							this.ExecutionContext.ExecutingLogicalStep = false;

							lgRes.SetNextSteps(stepsToExecute, branchIndex);

							if (!(lgDesc is LoopLogicalDescriptor))
							{
								StringBuilder builder = new StringBuilder();

								builder.AppendLine("Condition Evaluation Details:");

								builder.Append(VerificationException.BuildFriendlyErrorMessage(lgDesc.Verification, store
									, true));

								lgRes.LogicDetails = builder.ToString();
							}

							// branchIndex -1 means no branch matched, so the original description
							// is kept.
							if (branchIndex != -1)
							{
								lgRes.OriginalDescription = lgRes.StepDescription;
								lgRes.StepDescription = lgDesc.GetBranchDescription(branchIndex);
							}
							break;

						case AutomationDescriptorType.Extraction:

							VerificationDescriptor ed = stepItem.AutoStep as VerificationDescriptor;
							DescriptorValueStore extractedValueStore = new DescriptorValueStore();
							ed.ExtractData(host, extractedValueStore);
							ExtractionDataStore.AddToStore(ed, extractedValueStore);
							break;
					}

					NotifyAfterStepExecuted(stepItem);
					stepExecutedSuccessfully = true;

					result.ResultType = ResultType.Pass;
				}
				else
				{
					result.ResultType = ResultType.NotRun;
				}
			}
			catch (Exception ex)
			{
                CatchExecuteStepException(stepItem, ref result, ex);
            }
            finally
            {

                // Once the before-event fired, the pending AttemptStepBegin profiler event is
                // dropped.
                if (fireBeforeEvent)
                {
                    PipelineProfilerComponent.RemoveLastAttemptStepBegin();
                }

                if (!stepExecutedSuccessfully)
                {
                    PipelineProfilerComponent.AddEvent(PipelineEventType.StepEnd, stepItem.HashCode, stepItem.Order, stepItem.CustomOrNormalDescription);
                }

                _executionContext.VisualDebugger.SetDetail("Step '" + result.ResultType.ToString() + "'");

                if (result.ResultType == ResultType.Fail)
                {
                    ExtensionsManager.Current.OnStepFailure(_executionContext, result);
                }

                // Per-step data and found targets are cleared so the next run or data row looks
                // them up again.
                if (stepItem != null)
                {
                    stepItem.AutoStep.Data = null;
                    stepItem.AutoStep.Targets.Clear();
                }

            }

			return result;
		}

		private void CatchExecuteStepException(AutomationStepBase step, ref AutomationStepResult currentStepResult, Exception ex)
		{
			// report this to trace info
			TraceInfo.Error.ReportException(ex);

			if (currentStepResult != null)
			{
				currentStepResult.ResultType = ResultType.Fail;

				if (ex is ExecutionException)
				{
					currentStepResult.Exception = ex as ExecutionException;

					// if this is expected result - we are done
					// remember the fail result to use for trace
					// because user could ignore this failure in UntilResult condition
					if (currentStepResult is LogicalStepResult && (currentStepResult as LogicalStepResult).InnerResult == null)
					{
						LogicalStepResult lsr = currentStepResult as LogicalStepResult;

						lsr.InnerResult = new TestResult()
						{
							FailureException = ex as ExecutionException,
							Result = ResultType.Fail,
							TestOwner = _executionContext.Test.Owner,
							TestDescription = _executionContext.Test.Description
						};

						lsr.InnerResult.ExeType = ExecutionType;

						if (_whileTestResult != null)
						{
							lsr.InnerResult.TestId = _whileTestResult.TestId;
							lsr.InnerResult.TestName = _whileTestResult.TestName;
						}

						AutomationStepResult resultToAdd = new AutomationStepResult();

						resultToAdd.Exception = ex as ExecutionException;
						resultToAdd.LogMessageOnError = currentStepResult.LogMessageOnError;
						resultToAdd.ResultType = ResultType.Fail;
						resultToAdd.StepDescription = currentStepResult.StepDescription;

						resultToAdd.TestId = currentStepResult.TestId;
						resultToAdd.TestName = currentStepResult.TestName;
						resultToAdd.TestPath = currentStepResult.TestPath;
						resultToAdd.RunTimeStepId = currentStepResult.RunTimeStepId;
						resultToAdd.HashCode = step.HashCode;

						lsr.InnerResult.AddStepResult(resultToAdd);
					}
					else
					{
						CaptureCurrentState(currentStepResult, ex);
					}
				}
				else // unknown exception, need to capture host state
				{
					if (step.AutoStep is ManualStepActionDescriptor)
					{
						currentStepResult.UserComment = (step.AutoStep as ManualStepActionDescriptor).UserComment;
					}

					CaptureCurrentState(currentStepResult, ex);
				}
			}
		}

		private void CaptureCurrentState(AutomationStepResult currentStepResult, Exception ex)
		{
			// if there is already an exception - no need for host state
			if (ex is ExecutionException)
			{
				return;
			}

			// capture host state at the time of failure
			AutomationHostState hostState = null;

			// this means something went wrong before execution
			// so no host state is available
			if (_executionContext.ActiveHost != null)
			{
				hostState = ExecutionUtils.GetHostState(_executionContext.ActiveHost, BrowserStateCaptureMode.DomAndImage);
			}

			// If the step was Manual, just make the message be the entire exception message
			if (currentStepResult.IsManual)
			{
				currentStepResult.Exception = new ExecutionException(hostState, ex.Message); // The message of the exception was already prepended with "Unexpected exception, details: "
			}
			else
			{
				currentStepResult.Exception = new ExecutionException(hostState, ex.Message, ex);
			}
		}

		/// <summary>
		/// Used to set whether Silverlight support should be enabled or not for WPF windows
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mgr_WpfWindowConnected(object sender, GenericEventArgs<WpfWindow> e)
		{
			((Manager)sender).WpfWindowConnected -= mgr_WpfWindowConnected;

			e.Value.InitializeCustomWpfTypes();
		}

		#endregion

		#region Static Methods
		/// <summary>
		/// Called by ExecuteStep in order to determine whether we need to continue executing steps based
		/// on the result of the current step being executed
		/// </summary>
		/// <param name="step">The step that was just executed</param>
		/// <param name="result"> The result of the step</param>
		/// <param name="activeResult"> The result of the test being executed</param>
		/// <returns></returns>
		private static bool DoContinueExecution(AutomationStep step, AutomationStepResult result, TestResult activeResult)
		{
			// A failure stops execution unless the step is marked ContinueOnFailure. A failed
			// child result of a logical step always stops execution.
			if (result.ResultType == ResultType.Fail && step.ContinueOnFailure)
			{
				activeResult.AppendMessage("Detected a failure. Step is marked 'ContinueOnFailure=True' continuing test execution.");
			}
			else if (result.ResultType == ResultType.Fail)
			{
				activeResult.AppendMessage("Detected a failure. Step is marked 'ContinueOnFailure=False' aborting test execution.");
				return false;
			}

			if (result is LogicalStepResult)
			{
				LogicalStepResult logicalResult = result as LogicalStepResult;
				if (logicalResult.ChildResult != null && logicalResult.ChildResult.Result == ResultType.Fail)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Called by the static ExecuteStep method and determines whether in the case the current
		/// step has a "RunsAgainstXXX" constraint, the activeBrowser is of such constraint type
		/// </summary>
		/// <param name="activeBrowser">Active browser</param>
		/// <param name="step">The step to analyze</param>
		/// <param name="activeResult">The activeresult in the case we need to store a message</param>
		/// <returns>Boolean: true of the step runsagainst matches the active browser version</returns>
		private static bool CanRunAgainstBrowser(Browser activeBrowser, AutomationStep step, TestResult activeResult)
		{
			BrowserType type = activeBrowser.BrowserType;

			string constraint = step.AutoStep.Constraints.GetValue("RunsAgainst");
			BrowserConstraints bc = BrowserConstraints.AllBrowsers;
			// A missing or unknown RunsAgainst value falls back to AllBrowsers.
			if (Enum.IsDefined(typeof(BrowserConstraints), constraint))
			{
				bc = (BrowserConstraints)Enum.Parse(typeof(BrowserConstraints), constraint);
			}

			// RunsAgainst: Browser Constraint
			// RunsAgainstVersion: The version
			// RunsAgainstVersionCompare: The version comparer enum
			if (BrowserTypeMatchesConstraints(bc, type))
			{
				// WebKit skips the version check.
				if (type == BrowserType.WebKit
					|| CanRunAgainstBrowserVersion(activeBrowser.Version, step.AutoStep))
				{
					return true;
				}
				else
				{
					var compare = step.AutoStep.RunsAgainstVersionCompare.ToString() + " '" + step.AutoStep.RunsAgainstVersion + "'";

					activeResult.AppendMessage(string.Format("Current step '{0}' runs against: '{1}', version: {2}. Active browser version is '{3}'. Skipping step.",
						step.CustomOrNormalDescription, bc.ToString(), compare, activeBrowser.Version));
				}
			}
			else
			{
				activeResult.AppendMessage(string.Format("Current step '{0}' runs against: '{1}'. Active browser types '{2}'. Skipping step.",
						step.CustomOrNormalDescription, bc.ToString(), type.ToString()));
			}

			return false;
		}

		/// <summary>
		/// Determines the contents of a step BrowserConstraints attribute and determines if
		/// the given BrowserType can "Run" the step
		/// </summary>
		/// <param name="bc">Browser constraint</param>
		/// <param name="type">The active browser type</param>
		private static bool BrowserTypeMatchesConstraints(BrowserConstraints bc, BrowserType type)
		{
			// A constraint matches only its own browser type. AllBrowsers matches every type.
			if (bc != BrowserConstraints.AllBrowsers
				&& !(bc == BrowserConstraints.InternetExplorerOnly && type == BrowserType.InternetExplorer)
				&& !(bc == BrowserConstraints.FirefoxOnly && type == BrowserType.FireFox)
				&& !(bc == BrowserConstraints.SafariOnly && type == BrowserType.Safari)
                && !(bc == BrowserConstraints.ChromeOnly && type == BrowserType.Chrome)
                && !(bc == BrowserConstraints.EdgeChromiumOnly && type == BrowserType.EdgeChromium)
                && !(bc == BrowserConstraints.MicrosoftEdgeOnly && type == BrowserType.MicrosoftEdge))
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Calls the underlying Framework's runtime comparer
		/// </summary>
		/// <param name="version">The avtive browser version</param>
		/// <param name="descriptor">The step in execution</param>
		private static bool CanRunAgainstBrowserVersion(
			string version,
			AutomationDescriptor descriptor)
		{
			var browser = new BrowserVersion(version);

			return browser.Match(descriptor.RunsAgainstVersion, descriptor.RunsAgainstVersionCompare);
		}
		#endregion

		#region Helper Methods
		private AutomationStepResult CreateStepResult(AutomationStepBase step, Test test, int order)
		{
			return CreateStepResult(step, test, false, order);

		}

		/// <summary>
		/// CreateStepResult function.  Creates a blank StepResult based on the current step properties.
		///
		/// </summary>
		/// <param name="step">The step to create a result for</param>
		/// <param name="test">The current test being executed</param>
		/// <returns>A blank step result to be initialized according to the executed step</returns>
		private AutomationStepResult CreateStepResult(AutomationStepBase step, Test test, bool isCodedTestAsStep, int order)
		{
			AutomationStepResult result = null;

			if (isCodedTestAsStep || step.AutoStep is ExecuteTestActionDescriptor)
			{
				result = new TestAsStepResult();
				result.RunTimeStepId = step.RunTimeId; // we need this, as we can't serialize the entire step
			}
			else if (step.AutoStep is LogicalDescriptor)
			{
				result = new LogicalStepResult
				{
					IsLoop = (step.AutoStep as LogicalDescriptor).IsLoop,
					LoopIteration = (step.AutoStep as LogicalDescriptor).LoopCurrent + 1,
					RunTimeStepId = step.RunTimeId // we need this, as we can't serialize the entire step
				};
			}
			else
			{
				result = new AutomationStepResult();
				result.RunTimeStepId = step.RunTimeId; // we need this, as we can't serialize the entire step
			}

			if (step.AutoStep is ManualStepActionDescriptor)
			{
				result.IsManual = true;
			}

			result.TestId = test.UniqueId.ToString();
			result.TestName = test.Name;
			result.TestPath = test.Path;

			// Order is 1-based, so TestStepIndex is 0-based; for example Order 3 gives index 2.
			result.TestStepIndex = step.Order - 1;
			result.HashCode = step.HashCode;
			result.Order = order;

			result.LogMessageOnError = step.AutoStep.LogMessageOnFailure;

			result.StepDescription = step.CustomOrNormalDescription;

			return result;
		}


		/// <summary>
		/// Checks if the execution should pause now
		/// </summary>
		/// <param name="stepIndex">The index of the step that was executed or about to be executed</param>
		/// <param name="beforeStepExecution">Indicates if the step was not executed yet and the execution should pause before executing the step</param>
		private void PauseIfNeeded(AutomationDescriptor ad, bool beforeStepExecution, AutomationStepResult stepResult, ref int stepIndex)
		{
			#region Custom Pause
			if (_executionContext.Settings.LogLocation.Equals("PAUSE"))
			{
				if (beforeStepExecution && ad.Pause == StepPauseType.Before)
				{
					ShowTopmostDialog(string.Format("Pausing execution before '{0}'. Click OK to continue execution.", ad.CustomOrFriendlyDescription), "Pause");
				}
				else if (!beforeStepExecution && ad.Pause == StepPauseType.After)
				{
					ShowTopmostDialog(string.Format("Pausing execution after '{0}'. Click OK to continue execution.", ad.CustomOrFriendlyDescription), "Pause");
				}
			}
			#endregion


			#region Operating mode / default pause
			if (_executionContext.VisualDebugger.CheckPause(stepResult, beforeStepExecution))
			{
				// The re-run flag is read before ConfirmState(true), so the value the user chose
				// is the one acted on.
				bool isReRunRequested = _executionContext.VisualDebugger.IsReRunRequested;

				// don't allow the debugger to prevent the Rerun
				_executionContext.VisualDebugger.ConfirmState(true);

				// Waits only when the user has not already asked to resume, or when a re-run was
				// requested.
				if (!_executionContext.VisualDebugger.IsResumeRequested || isReRunRequested)
				{
					if (_executionContext.VisualDebugger.ResetSignal == null)
					{
						AutoResetEvent sig = new AutoResetEvent(false);
						_executionContext.VisualDebugger.ResetSignal = sig;
					}
					else
					{
						_executionContext.VisualDebugger.ResetSignal.Reset();
					}

					// Blocks the execution thread until the visual debugger signals ResetSignal.
					// Reset() is called first so a signal left over from an earlier pause cannot
					// release this wait immediately.
					_executionContext.VisualDebugger.ResetSignal.WaitOne();
				}

				// after step execution
				if (!beforeStepExecution)
				{
					// if re-run requested
					if (_executionContext.VisualDebugger.IsReRunRequested)
					{
						// If re-run requested ONLY from after the user gets to see what the step did
						// NOTE: there is a bug that requires us to Only decrement the stepIndex based on this
						// condition here. There are two code paths that call this method:
						// *************************************
						// 1. InternalExecuteTest > InternalExecuteSteps
						// 2. InternalExecuteTest > InternalExecuteSteps > ExecuteStep
						// *************************************
						// If a pause occurs while running inside the ExecuteStep method, we will NEED to leave
						// the stepIndex where it is in order to properly iterate on the same step if the user
						// requests a reRun. If Visual Debugging/Operating Modes are completely disabled (none
						// is paused) and we rerun, this method will not be called any AFTER the resetExecution
						// flag has been set to true. This fact is important because when it is false we need to
						// do the stepIndex decrement here because re-calling ExecuteStep pulls up the next step
						// and we don't want that
						if (!_resetExecution)
						{
							stepIndex = (stepIndex - 1);
						}

						// Setting _resetExecution tells InternalExecuteSteps to re-execute the
						// current step in its do/while loop instead of moving on.
						_resetExecution = true;
						return;
					}
					else // we don't want to decrement the index since we are moving onto the next step
					{
						// Moving to the next step, so any pending re-run request is cleared.
						_resetExecution = false;
					}
				}

				_executionContext.VisualDebugger.ConfirmState(false);
				_executionContext.VisualDebugger.Reset();
			}
			#endregion
		}




		/// <summary>
		/// Recurses and makes a determination about whether this test should
		/// use per-value enable/disable data-driven semantics or
		/// per-iteration enable/disable data-driven semantics
		/// </summary>
		/// <returns></returns>
		private static bool CheckForLogicalDataBoundChild(Test test)
		{
			return CheckForLogicalDataBoundChild(test.Steps);
		}

		/// <summary>
		/// Check if any of the target BaseIfDescriptors have any databinding expressions, if none found,
		/// do not use "per-value" enable disable. Activate "per-iteration" enable/disable
		/// </summary>
        /// <param name="stepList"></param>
        /// <returns></returns>
        private static bool CheckForLogicalDataBoundChild(AutomationStepList stepList)
        {
            // A null or empty list has no data-bound step.
            if (stepList == null || stepList.Count == 0)
            {
                return false;
            }

            // Disabled steps are ignored. Coded steps, test-as-step actions, bound expressions,
            // data-driven find expressions and bound logical conditions all make the test
            // data-dependent. Only the first match is needed.
            foreach (AutomationStepBase step in stepList.Where(x => x.Enabled == true))
            {
                if (step.AutoStep is CodedStepDescriptor)
                {
                    return true;
                }
                else if (step.AutoStep is ExecuteTestActionDescriptor)
                {
                    return true;
                }
                else if (step.AutoStep.DataBindingExpressions.Count > 0)
                {
                    return true;
                }


                if (step.AutoStep is LogicalDescriptor)
                {
                    LogicalDescriptor myDescriptor = step.AutoStep as LogicalDescriptor;

                    if (myDescriptor != null
                        && myDescriptor.Verification != null
                        && myDescriptor.Verification.DataBindingExpressions.Count > 0)
                        return true;

                    foreach (var detail in (step.AutoStep as LogicalDescriptor).Branches.Values)
                    {
                        if (CheckForLogicalDataBoundChild(detail.StepList))
                            return true;
                    }
                }

                else
                {
                    if (step.AutoStep.ElementDescriptors != null)
                    {
                        if (step.AutoStep.ElementDescriptors.Values.Any(ed => ed.FindExpressionInfo != null && ed.FindExpressionInfo.IsDataDriven))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

		private void ShowTopmostDialog(string message, string caption)
		{
			// The dialog needs an STA thread. The caller blocks until the dialog closes.
			AutoResetEvent signal = new AutoResetEvent(false);
			Thread thread = new Thread(delegate()
			{
			TopMostDialog diag = new TopMostDialog(message, caption);
			ModalWindow.Show(diag, null, Double.NaN, Double.NaN, false, true, null, null);
			signal.Set();
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			signal.WaitOne();
		}

		private void StartWaitTimer(int waitTimeout)
		{
			// The countdown is in whole seconds. For example, 10000 ms gives 10, and the first
			// tick fires after 1.5 s, with later ticks every 1 s.
			_waitCounter = waitTimeout / 1000;
			_timer = new System.Timers.Timer();
			_timer.Interval = 1500;
			_timer.Elapsed += new System.Timers.ElapsedEventHandler(TimerTick);
			_timer.Start();
		}

		private void TimerTick(Object sender, EventArgs e)
		{
			// The timer is stopped while ticking so that handlers cannot overlap.
			_timer.Stop();
			try
			{
				if (_waitCounter > 0)
				{
					_waitCounter--;
				}

				_timer.Interval = 1000;
				_executionContext.VisualDebugger.UpdateTimer(_waitCounter);
			}
			catch (Exception)
			{
				// Most likely the exception here is that timer tick raced
				// with the process exiting in which case this Object has been disposed
			}
			_timer.Start();
		}

		private void StopWaitTimer()
		{
			// _timer is disposed but not cleared, so a later call disposes it again and updates
			// the debugger.
			if (_timer != null)
			{
				_waitCounter = 0;
				_timer.Stop();
				_timer.Dispose();
				_executionContext.VisualDebugger.UpdateTimer(_waitCounter);
			}
		}
		#endregion

		#region Public Static methods for runtime execution

		/// <summary>
		/// Executes a single test from an 'Execute Test' action
		/// </summary>
		/// <param name="relativeTestPath">The appropriate relative path for the coded test to execute</param>
		/// <returns>A new test result object of the sub test</returns>
		public static TestResult ExecuteTestInCurrentContext(string relativeTestPath)
		{
			ExecutionContext ctx = ExecutionContext.Current;
			if (ctx == null)
			{
				throw new ArgumentNullException("ExecuteTestInCurrentContext() can't be called when ExecutionContext is null");
			}

			Loader.LoadTranslatorGroups(true);
			string testPathFromProject = string.Empty;

			// when we reach a relative path to a test inside another test (Execute Test) find the test
			// in two places first in the deployment folder and then in the project
			if (ctx.ExecutionEngine.ExecutionType == ExecutionType.VisualStudioExecution)
			{
				testPathFromProject = Path.Combine(ctx.DeploymentDirectory, Path.GetFileName(relativeTestPath));
				if (!File.Exists(testPathFromProject))
				{
					// In Visual Studio runs the sub-test is looked for first by file name in the
					// deployment folder, then by the relative path under it.
					var tempTestPath = Path.Combine(ctx.DeploymentDirectory, relativeTestPath);
					if (File.Exists(tempTestPath))
					{
						testPathFromProject = tempTestPath;
					}
				}
			}
			else
			{
				// Other runs locate the sub-test through a finder: the local one when there is no
				// remote storage URI, otherwise the cloud one.
				testPathFromProject = GetTestFinder(ctx.RemoteStorageUri).EnsureSubTestExistsByPath(ctx.DeploymentDirectory, relativeTestPath);
			}

			var _subTest = Project.LoadTest(testPathFromProject);

			if (_subTest != null)
			{
				return ExecuteTestInCurrentContext(_subTest);
			}

			throw new FileNotFoundException(string.Format("Unable to find test '{0}'", testPathFromProject));
		}

		public static TestResult ExecuteTestInCurrentContext(Test test)
		{
			ExecutionContext ctx = ExecutionContext.Current;
			// ctx is dereferenced here before the null check below.
			TestResult childResult = new TestResult(test);
			childResult.ExeType = ctx.ExecutionEngine.ExecutionType;

			// Error
			if (ctx == null)
			{
				throw new ArgumentNullException("ExecuteTestInCurrentContext() can't be called when ExecutionContext is null");
			}

			// The caller's test is restored after the sub-test runs, so that later steps of the
			// parent run against it.
			Test ctxTest = ctx.Test != null ? ctx.Test : test;

			TestResult result = null;

			try
			{


				result = ctx.ExecutionEngine.InternalExecuteTest(test, childResult);
			}
			catch (Exception e)
			{
				childResult.Result = ResultType.Fail;
				childResult.AppendSeparatorLine();
				childResult.AppendMessage("Error attempting to execute a Test As Step. Details:");
				childResult.AppendMessage(e.ToString());

				result = childResult;
			}
			finally
			{
				// leave current test like before
				if (test.IsDataEnabled || test.InheritParentDataSource)
				{
					ctx.ResetCurrentTestAndData(test, ctxTest);
				}
				else
				{
					ctx.SetCurrentTestNoData(ctxTest);
				}
			}

			return result;
		}

		#endregion

		public static IAsyncResult ExecuteTestAsync(ExecuteTestCommand command, TestExecutionCompleted completedCallBack)
		{
			AsyncCallback callback = new AsyncCallback(TestCompleted);
			ExecuteTestDelegate ted = new ExecuteTestDelegate(ExecuteTest);

			return ted.BeginInvoke(command, callback, completedCallBack);
		}

		public static void TestCompleted(IAsyncResult result)
		{

			System.Runtime.Remoting.Messaging.AsyncResult ar = (System.Runtime.Remoting.Messaging.AsyncResult)result;
			ExecuteTestDelegate ted = (ExecuteTestDelegate)ar.AsyncDelegate;
			var ret = ted.EndInvoke(result);

			((TestExecutionCompleted)ar.AsyncState)(ret, true);
		}

		public static ExecutionReturnValues ExecuteTest(ExecuteTestCommand command)
		{
			try
			{
                if (Manager.Current != null)
				{
					Manager.Current.ErrorStatus = string.Empty;
				}

				TestAppLoader loader = null;

				// The app loader is reused across runs only for web tests with RecycleBrowser set.
				// Any other run creates a new loader and replaces the static one.
				if (command.Test.TestType == TestType.Web
					&& command.Settings.Web.RecycleBrowser
					&& s_apploader != null)
				{
					loader = s_apploader;
				}
				else
				{
					loader = new TestAppLoader(command.BinariesFolder, string.Empty);
				}
				s_apploader = loader;

				if (command.Test.Project != null)
				{
					loader.LoadRefAssemblies(command.Test.Project.UserSettings.ProjectReferences, command.DeploymentFolder);
				}
				else
				{
					loader.LoadRefAssemblies(command.Test.CurrentReferences, command.DeploymentFolder);
				}

				// The first run fixes the default browser type. Later runs are forced to use that
				// browser.
				if(defaultBrowserType == BrowserType.NotSet)
				{
                    defaultBrowserType = command.Settings.Web.DefaultBrowser;
                }
				else
				{
					command.Settings.Web.DefaultBrowser = defaultBrowserType;
				}

				ExecutionReturnValues exec = loader.TestProxy.ExecuteTest(command);

				// Hack: This is required to enable recorder client re-connection when the user has configured
				// Browser Action execution type to "Manual". When using this execution flag, even though the
				// test has finished executing, the browsers remain open. We are currently, re-loading the recorder
				// here to allow the recorder to reconnect. This is a known problem but needs to be revisited
				// at a later time. Until then, continue this procedure.
				if (Manager.Current != null &&
					Manager.Current.ActiveBrowser != null &&
					command.ExeType.In(ExecutionType.RunToStepExecution))
				{
					if (command.DesignTimeExecutionParams.Settings.Web.Browser == BrowserExecutionType.Manual
						|| command.DesignTimeExecutionParams.Settings.Web.Browser == BrowserExecutionType.Suspended
						|| command.DesignTimeExecutionParams.Settings.Web.Browser == BrowserExecutionType.Diagnostic
						|| command.DesignTimeExecutionParams.Settings.Web.Browser == BrowserExecutionType.Recording)
					{
						bool isMainWindow = true;
						foreach (Browser ieHtmlInner in Manager.Current.Browsers)
						{
							ieHtmlInner.Actions.InvokeScript($"window.top.postMessage(JSON.stringify({{ tjsr_cmd_message: 'loadRecorder_v_2', tjsr_cmd_baseUrl: 'http://localhost:{command.DesignTimeExecutionParams.HostPort.ToString()}/WebUI/', tjsr_cmd_socketPort:{command.DesignTimeExecutionParams.SocketPort}, tjsr_cmd_isMainWindow:{(isMainWindow ? "true" : "false")}, tjsr_cmd_webComponents:{(command.Settings.Web.WebComponents ? "1" : "0")}}}), \"*\");");
							isMainWindow = false;
						}
					}
				}

				// If the settings specify that we should not recycle, then shut down the test app
				// now.
				if (command.Settings.Web.RecycleBrowser == false
					&& !command.ExeType.In(ExecutionType.RunToStepExecution,
											ExecutionType.RunFromStepExecution,
											ExecutionType.RunSelectedExecution
											))
				{
					if (s_apploader != null && s_apploader.TestProxy != null)
					{
						s_apploader.TestProxy.ShutDown();
					}

					// HACK: There is a crash occuring in IE
					// when the browser is closed. Giving it a bit
					// of time so that the callback is starting to
					// execute seems to make a difference
					Thread.Sleep(500);

					s_apploader = null;
				}

				exec.TestResult.IsRerun = command.Rerun;
				return exec;
			}
			catch (Exception ex)
			{
				var tr = new TestResult(command.Test);
				tr.Message = ex.ToString();
				tr.Result = ResultType.Fail;
				tr.ExeType = command.ExeType;
				tr.AppendOverallResult(true);

				return new ExecutionReturnValues(tr, null, new IntPtr[0], command.Test.TestType);
			}
		}

		#region Internal Classes
		/// <summary>
		/// Used to provide information to the Step execution events that are fired
		/// </summary>
		public class StepExecutionEventArgs : EventArgs
		{
			AutomationStepBase _step;

			/// <summary>
			/// Gets the step for the step execution event.
			/// </summary>
			/// <value>The step.</value>
			public AutomationStepBase Step
			{
				get { return _step; }
			}

			/// <summary>
			/// Creates a new instance of this class.
			/// </summary>
			/// <param name="step">The step.</param>
			public StepExecutionEventArgs(AutomationStepBase step)
			{
				_step = step;
			}

		}

		private class TopMostDialog : ManualStepPrompt
		{
			public TopMostDialog(string text, string caption)
			{
			  this.InitializeComponent();
			  this.GroupForComment.Visibility = System.Windows.Visibility.Collapsed;
			  this.FailureComment.Visibility = System.Windows.Visibility.Collapsed;
			  this.StepDescription.Text = text;
			  this.GroupBoxContainer.Header = caption;
			}

			public override string Title
			{
			  get
			  {
				return "Pause ...";
			  }
			}

			public override System.Windows.Forms.DialogResult[] GetButtons()
			{
			  return new System.Windows.Forms.DialogResult[1] { System.Windows.Forms.DialogResult.Cancel };
			}

			public override string OverrideButtonText(System.Windows.Forms.DialogResult button)
			{
			  return "Ok";
			}
		}
		#endregion
	}
	#endregion
}

#pragma warning restore
