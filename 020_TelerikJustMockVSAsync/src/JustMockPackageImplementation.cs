/*
 * Connects the mocking add-in to Visual Studio. It reacts to shell, solution and debugger events,
 * keeps the global enabled flag in the registry, saves per-solution settings in the solution user
 * options, and resolves assemblies from project references. The debug window gets its data from a
 * separate service host process: a ServiceHostMonitor starts that process, its started event
 * creates two subscription clients, and their events pass through a private SimpleDispatcher queue
 * and then the UI dispatcher to MockDebugWindow, but only while isDebugging is true.
 * isDebuggingSync guards the debugging flag and debugServiceHostMonitorSync guards the monitor.
 * Background work runs through a JoinableTaskFactory created in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Threading;

using JustMockStartPage;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Threading;

using EnvDTE;
using EnvDTE80;
using VSLangProj;
using Window = EnvDTE.Window;
using Process = System.Diagnostics.Process;
using Thread = System.Threading.Thread;
using Timer = System.Timers.Timer;

using Telerik.JustMock.Analytics;
using Telerik.JustMock.AddIn;
using Telerik.JustMock.AddIn.Dialogs;
using Telerik.JustMock.AddIn.VSIntegration;
using Telerik.JustMock.DebugWindow.Service.Client;
using Telerik.JustMock.DebugWindow.Service.Model;
using Telerik.JustMock.VS;
using Telerik.JustMock.VS.Async.Commands;
using Telerik.JustMock.VS.Async.Core;
using Telerik.JustMock.VS.Async.Helpers;
using Telerik.JustMock.VS.Async.ExceptionHandling;
using Telerik.JustMock.VS.Dialogs;
using Telerik.JustMock.VS.Helpers;
using Telerik.JustMock.VS.Tracking;
using Telerik.Telemetry;

namespace Telerik.JustMock.VS.Async
{
	public partial class JustMockPackageImplementation : IJustMockPackageImplementation, IDisposable, IVsPersistSolutionOpts, IVsShellPropertyEvents, IStateAddIn, IVsSolutionEvents, IVsSolutionLoadEvents
	{
		private const string PackageInitializationErrorFormatString = "JustMockPackage: Exception in Initialize: {0}";

		private readonly Package						 package;
		private readonly DTE2							 applicationObject;
		private readonly VSCommandsService				 commandsService;
		/// <summary>
		/// Named mutex, visible to other processes under the same name. SetEnabledInternal waits up
		/// to 500 ms for it before writing the enabled value to the registry.
		/// </summary>
		private readonly Mutex							 refCountMutex;		
		private readonly JoinableTaskContext			 taskContext				= ThreadHelper.JoinableTaskContext;
		/// <summary>
		/// Held while the service host monitor is configured, started, stopped or disposed, so
		/// those steps do not interleave.
		/// </summary>
		private readonly object							 debugServiceHostMonitorSync= new object();
		/// <summary>
		/// Guards isDebugging. Each subscriber event handler reads the flag under this lock, and
		/// the debugger event handlers change it under the same lock.
		/// </summary>
		private readonly object							 isDebuggingSync			= new object();
		
		private bool									 enabled;
		private NotifyIcon								 notifyIcon;
		private IVsSolution 							 solutionService;
		private const string							 DefaultFrameworkMoniker = "net45";
		private DTEEvents								 dteEvents;
		private DebuggerEvents							 debuggerEvents;
		private bool									 debugWindowEnabled;
		/// <summary>
		/// Parsed from the services string built in the constructor.
		/// AddressHelper.MakeServiceAddress uses it to build the address of each subscription
		/// service.
		/// </summary>
		private Dictionary<string, int>					 debugWindowServices;
		private TraceEventsSubscriptionServiceClient	 traceEventsSubscriber;
		private MockRepositorySubscriptionServiceClient	 mockRepositorySubscriber;
		private ServiceHostMonitor						 debugServiceHostMonitor;
		private System.Windows.Threading.Dispatcher		 uiThreadDispatcher;
		/// <summary>
		/// Queue between the subscriber events and the UI dispatcher. ClearPendingTasks uses it to
		/// drop updates that are still queued when debugging ends.
		/// </summary>
		private SimpleDispatcher						 subscriberEventsDispatcher;
		private readonly JoinableTaskFactory			 taskFactory;
		private bool									 isDebugging;
		private ISession								 trackingSession;
		/// <summary>
		/// Holds the results of ResolveAssembly, including null for names that no project reference
		/// matched. Later calls for the same name therefore return the cached value without
		/// searching the projects again.
		/// </summary>
		private Dictionary<AssemblyName, Assembly>		 resolveAssemblyCache		= new Dictionary<AssemblyName, Assembly>();
		/// <summary>
		/// Makes whole ResolveAssembly calls run one at a time. The cache dictionary is locked
		/// separately, on itself, by its two helper methods.
		/// </summary>
		private object									 resolseAssemblySync		= new object();
		private const int								 ResolveAssemblyCacheElementsMaxCount = 100;
		/// <summary>
		/// Milliseconds before the timer in ResolveAssembly cancels the token passed to the
		/// UI-thread lookup.
		/// </summary>
		private const int								 ResolveAssemblyFromProjectsTimeout = 100;

		/// <summary>
		/// True if JustMock is enabled globally (applies to all devenv instances).
		/// This setting is stored in the registry.
		/// </summary>
		private static bool?							 justMockEnabled;

		/// <summary>
		/// The JustMock Update Reference Presenter.
		/// </summary>
		private UpdateReferencePresenter				 updateReferencePresenter;

		/// <summary>
		/// Defines how long the balloon should show up in OS When We are asking the user to
		/// participate in the Analytics Consent Prompt.
		/// </summary>
		private static readonly TimeSpan				 balloonVisibleDuration		= TimeSpan.FromSeconds(3);

		/// <summary>
		/// Sets up registry state, the task factory, the debug window services and the environment
		/// variables before any command can run. The order of the later steps matters for Enabled,
		/// as noted below.
		/// </summary>
		public JustMockPackageImplementation(DTE2 appObject, ISession trackingSession, Package package)
		{
			this.package = package;
			applicationObject = appObject;

			this.trackingSession = trackingSession;
				
			RegistryHelper.DeleteAllRegistryLeftoversIfAny();

			refCountMutex = new Mutex(false, @"Telerik.JustMock.RefCount");

			RegistryHelper.CreateCurrentInstanceKey();

			// The factory is tied to its own JoinableTaskCollection, so every RunAsync call in
			// this class joins that collection.
			taskFactory = taskContext.CreateFactory(taskContext.CreateCollection());

			// The debug window starts enabled only when the registry default allows it and the
			// trial has not expired. The result is written back so the registry and the field
			// agree from the start.
			RegistryHelper.DebugWindowEnabled = debugWindowEnabled = RegistryHelper.DebugWindowEnabledDefault && !TrialVersionManager.IsExpired();

			// The services string is also saved to the registry because
			// StartDebugWindowServiceHost later passes that stored value to the host process with
			// --services.
			string servicesString = DebugWindowServicesHelper.GetNextServicesString();

			RegistryHelper.DebugWindowServicesString = servicesString;

			debugWindowServices = AddressHelper.ServicesFromString(servicesString);

			// Processes that devenv starts after this point inherit this variable, which carries
			// the current process id.
			Environment.SetEnvironmentVariable("JUSTMOCK_INSTANCE", JustMockConstants.CurrentProcessId.ToString());

			// Applies only when the DTE Version string starts with "15.", for example "15.0".
			// Other versions get neither debug view variable.
			if (debugWindowEnabled && VisualStudioVersion.StartsWith("15."))
			{
			   Environment.SetEnvironmentVariable("JUSTMOCK_DEBUG_VIEW_SERVICES"			 , servicesString);
			   Environment.SetEnvironmentVariable("JUSTMOCK_DEBUG_VIEW_PLUGIN_DIRECTORY"	 , Path.Combine(InstallPathHelper.JustMockInstallPath.Value, "DebugWindow"));
			}

			// commandsService must exist before Enabled is set. The enabled field starts as false,
			// so setting it to true goes through SetEnabledInternal, which ends by calling
			// commandsService.UpdateCommands.
			commandsService = new VSCommandsService(this, applicationObject, this.package);
			Enabled = true;
			SolutionConfiguration = new JustMockSolutionConfiguration();

			TargetFrameworkMoniker = DefaultFrameworkMoniker;

			try 
			{
				// A failure here does not stop construction. It is reported only when some tracker
				// already exists to receive it.
				AnalyticsTracker.Instance.CreateDefaultTracker(AnalyticsConfiguration.EnableAnalytics, AnalyticsAccountType.JustMock);
			}
			catch (Exception ex)
			{
				if (AnalyticsTracker.Current != null)
				{
					AnalyticsTracker.Current.TrackException(ex);
				}
			}
		}

		#region Public methods.

		public void ShellInitialize() 
		{
			// Startup UI waits until the shell-initialized UI context is active. Inside the
			// callback, any exception is swallowed so the IDE keeps starting.
			KnownUIContexts.ShellInitializedContext.WhenActivated(() => 
			{ 
				try
				{
					if (TrialVersionManager.SoonToExpireTrialDialog())
					{
						try
						{
                            new WpfHostWindow<LicenseInformationWindow>(this.applicationObject.MainWindow.HWnd) {
							    WindowStyle 		  = System.Windows.WindowStyle.None,
							    AllowsTransparency	  = true,
							    Background			  = System.Windows.Media.Brushes.Transparent,
							    WindowStartupLocation = WindowStartupLocation.CenterOwner
                            }.Show();
						}
						catch
						{
							//Do nothing because we don't want to interrupt the usage of the IDE.
						}
					}

					// The consent balloon appears only when the start page presenter allows it.
					if (JustMockStartPage.AnalyticsConsentPromptPresenter.CanShowAnalyticsConsentPrompt)
					{
						ShowAnalyticsConsentPrompt();
					}
					
					RunAutoUpdater();
				}
				catch (System.Exception) 
				{
					//Do nothing because we don't want to interrupt the usage of the IDE.
				}
			});
		}

        /// <summary>
        /// Starts the event queue right away and then, on a background thread, starts the service
        /// host process. If the host executable is missing, the method turns the debug window off
        /// in the registry and refreshes the commands.
        /// </summary>
        public void StartDebugWindowServiceHost()
		{
			// The queue is created once and restarted on every call.
			if (subscriberEventsDispatcher == null)
			{
				subscriberEventsDispatcher = new SimpleDispatcher();
			}

			subscriberEventsDispatcher.Start();
                        
			taskFactory.RunAsync(async () =>
			{
				// Moves the file check and the process start off the UI thread.
				await TaskScheduler.Default;

				string serviceHostFullPath = Path.Combine(InstallPathHelper.JustMockInstallPath.Value, "DebugWindow", "Telerik.JustMock.DebugWindow.Service.Host.exe");

				string outputMessage = null;

				bool disableDebugWindowAndCommands = false;

				if (!File.Exists(serviceHostFullPath))
				{
					outputMessage = string.Format("ServiceInitialize: Unable to find service host executable at the specified path: {0}", serviceHostFullPath);

					disableDebugWindowAndCommands = true;
				}
				else
				{
					// The monitor is built only once, so later calls reuse it. If its constructor
					// throws, the field stays null and the locked block below does nothing.
					if (debugServiceHostMonitor == null)
					{
						try
						{
                            debugServiceHostMonitor = new ServiceHostMonitor(serviceHostFullPath, $"--services {RegistryHelper.DebugWindowServicesString}");
						}
						catch (Exception ex)
						{
							debugServiceHostMonitor = null;

							outputMessage = string.Format("ServiceInitialize: Unexpected error: {0}", ex.Message);
						}
					}
				}

				if (!string.IsNullOrEmpty(outputMessage))
				{
					// Passing true activates the pane, so the error message is visible to the
					// user.
					var outputWindow = GetOutputWindowPane("JustMock", true);

					if (outputWindow != null)
					{
						outputWindow.OutputString(outputMessage);
					}
				}

				if (disableDebugWindowAndCommands)
				{
					RegistryHelper.DebugWindowEnabled = false;

					commandsService.UpdateCommands();
				}

				await TaskScheduler.Default;

				lock (debugServiceHostMonitorSync)
				{
					if (debugServiceHostMonitor != null)
					{
						//Attaching the event s as early as possible so that further showing the view pane we don't
						// miss the service restarted event 

						uiThreadDispatcher.BeginInvoke(new Action<bool>((show) =>
						{
							MockDebugWindow window = GetToolWindow<MockDebugWindow>();

							if (window != null)
							{
								window.ShowWaitPane(show, "Connecting to service, please wait...", true);
							}
						}), true);

						// EnableRestart lets the monitor restart the host. ServiceStopped also
						// reads this flag to choose its messages.
						debugServiceHostMonitor.EnableRestart	   = true;

						debugServiceHostMonitor.ServiceStarted	  += DebugServiceHostMonitor_ServiceStarted;
						debugServiceHostMonitor.ServiceStopped	  += DebugServiceHostMonitor_ServiceStopped;

						debugServiceHostMonitor.StartService(2000);
					}
				}
			});
		}

		/// <summary>
		/// Shows a wait pane, then turns off restarts before stopping the host. Because
		/// EnableRestart is cleared first, the ServiceStopped handler sees restartEnabled as false
		/// and shows no progress indicator.
		/// </summary>
		public void StopDebugWindowServiceHost()
		{
			taskFactory.RunAsync(async () =>
			{
				await TaskScheduler.Default;

				lock (debugServiceHostMonitorSync)
				{
					uiThreadDispatcher.BeginInvoke(new Action<bool, string>((show, text) =>
					{
						MockDebugWindow window = GetToolWindow<MockDebugWindow>();

						if (window != null)
						{
							window.ShowWaitPane(show, text, true);
						}
					}), true, "Disconnecting from service, please wait...");

					if (debugServiceHostMonitor != null)
					{
						debugServiceHostMonitor.EnableRestart = false;
						debugServiceHostMonitor.StopService();
					}
				}
			});
		}

		#endregion Public methods.

		#region Solution Listener Events and Methods.

		//placed them as Instance methods since in the previous implementation(preVS2010) they were instance.

		public int OnAfterCloseSolution(object pUnkReserved)
		{
			return VSConstants.S_OK;
		}

		public int OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy)
		{
			return VSConstants.S_OK;
		}

		/// <summary>
		/// Adds each opened project that references the library to the update-reference presenter,
		/// unless the user chose not to see it again for this solution.
		/// </summary>
		public int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded)
		{
			if (!UpdateReferencePresenter.DontShowAgainInSolution)
			{
				var projectDescription = new ProjectDescription(pHierarchy);

				//this action might be called before the UpdateReferencePresenter is initialized when statups
				// so null might be le returned probably at first call

				if (projectDescription.JmReference != null)
				{
					UpdateReferencePresenter.AddItem(projectDescription);
				}
			}

			return VSConstants.S_OK;
		}

		public int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
		{
			// The update-references command can run only while a solution is open.
			// OnBeforeCloseSolution turns this flag off again.
			commandsService.UpdateReferencesCommand.CanExecuteUpdateReferencesCommand = true;

			commandsService.UpdateCommands();

			// Only when the Version string starts with "10." is the update window shown on open.
			// In all versions, OnQueryCloseSolution also shows it.
			if (IsVisualStudio2010)
			{
				UpdateReferencePresenter.ShowUpdateWindowUsingSolutionSettings();
			}

			return VSConstants.S_OK;
		}

		public int OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved)
		{
			return VSConstants.S_OK;
		}

		/// <summary>
		/// Disposes the presenter and sets it to null, so the lazy property creates a new one for
		/// the next solution.
		/// </summary>
		public int OnBeforeCloseSolution(object pUnkReserved)
		{
			if (updateReferencePresenter != null)
			{
				updateReferencePresenter.Dispose();
				updateReferencePresenter = null;
			}

			
			commandsService.UpdateReferencesCommand.CanExecuteUpdateReferencesCommand = false;

			commandsService.UpdateCommands();

			return VSConstants.S_OK;
		}

		public int OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy)
		{
			return VSConstants.S_OK;
		}

		public int OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel)
		{
			return VSConstants.S_OK;
		}

		/// <summary>
		/// pfCancel is never set, so closing is never cancelled here. Framework usage is recorded
		/// before the tracking session is stopped.
		/// </summary>
		public int OnQueryCloseSolution(object pUnkReserved, ref int pfCancel)
		{
			UpdateReferencePresenter.ShowUpdateWindowUsingSolutionSettings();

			Solution solution		  = applicationObject.Solution;
			
			TrackFrameworkUsage(solution);

			trackingSession.Stop();

			return VSConstants.S_OK;
		}

		public int OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel)
		{
			return VSConstants.S_OK;
		}

		public int OnAfterBackgroundSolutionLoadComplete()
		{
			return VSConstants.S_OK;
		}

		public int OnAfterLoadProjectBatch(bool fIsBackgroundIdleBatch)
		{
			return VSConstants.S_OK;
		}

		public int OnBeforeBackgroundSolutionLoadBegins()
		{
			return VSConstants.S_OK;
		}

		public int OnBeforeLoadProjectBatch(bool fIsBackgroundIdleBatch)
		{
			return VSConstants.S_OK;
		}

		public int OnBeforeOpenSolution(string pszSolutionFilename)
		{
			// Resets the settings to their defaults. ReadUserOptions replaces them later if the
			// solution has stored options.
			SolutionConfiguration = new JustMockSolutionConfiguration();

			return VSConstants.S_OK;
		}

		public int OnQueryBackgroundLoadProjectBatch(out bool pfShouldDelayLoadToNextIdle)
		{
			// Project loading is never deferred to idle time.
			pfShouldDelayLoadToNextIdle = false;

			return VSConstants.S_OK;
		}

		#endregion Solution Listener Events and Methods.

		#region Private Member functions.

		/// <summary>
		/// Kills the child processes of devenv whose names start with the given prefix, ignoring
		/// case. For example, the prefix "QTAgent" also matches "qtagent32". Errors for a single
		/// child, and errors in the search itself, are swallowed.
		/// </summary>
		private static void KillChildProcessesByNamePrefix(string processNamePrefix)
		{
			try
			{
				using (Process currentProcess = Process.GetCurrentProcess())
				{
					foreach (Process child in GetChildProcesses(currentProcess.Id))
					{
						try
						{
							if (!child.HasExited && child.ProcessName.StartsWith(processNamePrefix, StringComparison.OrdinalIgnoreCase))
								child.Kill();
						}
						catch
						{
						}
						finally
						{
							// Each child Process object is disposed, whether it was killed or not.
							child.Dispose();
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Finds direct children of the given process by querying WMI Win32_Process on
		/// ParentProcessId. A process that has exited between the query and GetProcessById is
		/// skipped by the catch.
		/// </summary>
		private static IEnumerable<Process> GetChildProcesses(int processId)
		{
			List<Process> result = new List<Process>();

			using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(String.Format("SELECT * FROM Win32_Process Where ParentProcessId = {0}", processId)))
			{
				using (ManagementObjectCollection processList = searcher.Get())
				{
					foreach (ManagementObject win32Process in processList)
					{
						try
						{
							// The WMI ProcessId property is a boxed UInt32, so it must be unboxed
							// as uint before it is converted to int.
							Process childProcess = Process.GetProcessById((Int32)(UInt32)win32Process["ProcessId"]);

							result.Add(childProcess);
						}
						catch
						{
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Shows the analytics consent prompt.
		/// </summary>
		private void ShowAnalyticsConsentPrompt()
		{
			// A new tray icon is created on each call, and the balloon stays up for
			// balloonVisibleDuration.
			this.notifyIcon = new NotifyIcon();
			try
			{
				// The icon comes from the file of the assembly that contains the presenter. An
				// ArgumentException leaves the icon unset and the balloon still shows.
				this.notifyIcon.Icon = Icon.ExtractAssociatedIcon(Assembly.GetAssembly(typeof(JustMockStartPage.AnalyticsConsentPromptPresenter)).ManifestModule.FullyQualifiedName);
			}
			catch (ArgumentException)
			{
				// Do not handle Associate Icon exceptions. Balloon will be shown without an icon.
			}
			this.notifyIcon.BalloonTipTitle = "Help us improve JustMock!";
			this.notifyIcon.BalloonTipText = "Set up JustMock Customer Experience Improvement Program";
			this.notifyIcon.BalloonTipIcon = ToolTipIcon.Info;
			this.notifyIcon.BalloonTipClicked += this.NotifyIcon_Clicked;
			// A click on the balloon and a click on the tray icon both go to the same handler.
			this.notifyIcon.Click += this.NotifyIcon_Clicked;

			if (!this.notifyIcon.Visible)
			{
				this.notifyIcon.Visible = true;
				// 3 seconds converts to 3000 ms.
				this.notifyIcon.ShowBalloonTip((int)balloonVisibleDuration.TotalMilliseconds);
			}
		}

		/// <summary>
		/// Removes both subscriptions and hides the icon before launching the start page, so only
		/// the first click launches it.
		/// </summary>
		private void NotifyIcon_Clicked(object sender, EventArgs e)
		{
			this.notifyIcon.BalloonTipClicked -= this.NotifyIcon_Clicked;
			this.notifyIcon.Click -= this.NotifyIcon_Clicked;
			this.notifyIcon.Visible = false;

			VSCommandsService.StartJustMockStartPage("-analytics");
		}

		/// <summary>
		/// Cleans up after the host process exits. It disposes both subscription clients on a
		/// background thread, then updates the wait pane and the output window.
		/// </summary>
		private void DebugServiceHostMonitor_ServiceStopped(object sender, ServiceHostStoppedEventArgs e)
		{
			// Both values are captured at once, before the asynchronous work starts, so later
			// changes to the monitor do not affect the messages.
			int		processExitCode	  = e.Process.ExitCode;
			bool	restartEnabled	  = debugServiceHostMonitor != null && debugServiceHostMonitor.EnableRestart;

			taskFactory.RunAsync(async ()  =>
			{
				await TaskScheduler.Default;

				// Handlers are removed before each client is disposed. The fields are set to null
				// so a later ServiceStarted event creates new clients.
				if (traceEventsSubscriber != null)
				{
					traceEventsSubscriber.TraceEvent -= Subscriber_TraceEvent;
					traceEventsSubscriber.Dispose();
					traceEventsSubscriber = null;

				}

				if (mockRepositorySubscriber != null)
				{
					mockRepositorySubscriber.RepositoryCreatedEvent -= MockRepositorySubscriber_RepositoryCreatedEvent;
					mockRepositorySubscriber.RepositoryRetiredEvent -= MockRepositorySubscriber_RepositoryRetiredEvent;
					mockRepositorySubscriber.MockCreatedEvent		-= MockRepositorySubscriber_MockCreatedEvent;
					mockRepositorySubscriber.MockInvokedEvent		-= MockRepositorySubscriber_MockInvokedEvent;
					mockRepositorySubscriber.MockUpdatedEvent		-= MockRepositorySubscriber_MockUpdatedEvent;

					mockRepositorySubscriber.Dispose();
					mockRepositorySubscriber = null;
				}

			}).Task.ContinueWith(task =>
			{
				// When the debug window is disabled, the monitor handlers are removed, so later
				// restarts are not handled here.
				if (!debugWindowEnabled)
				{
					debugServiceHostMonitor.ServiceStarted -= DebugServiceHostMonitor_ServiceStarted;
					debugServiceHostMonitor.ServiceStopped -= DebugServiceHostMonitor_ServiceStopped;
				}

				// The text depends on two flags. For example, with debugWindowEnabled true and
				// restartEnabled false, the pane shows the "Connecting to service failed" text
				// without progress. With both flags true, it shows the reconnecting text with
				// progress.
				uiThreadDispatcher.BeginInvoke(new Action<bool, string, bool>((show, text, showProgress) =>
				{
					MockDebugWindow window  = GetToolWindow<MockDebugWindow>();

					if (window != null)
					{
						window.ShowWaitPane(show, text, showProgress);
					}
				}), true, !debugWindowEnabled ? "This view is currently disabled" : (restartEnabled ? "Reconnecting to service, please wait..." : "Connecting to service failed, debug view is unavailable at this time" ), restartEnabled);

				var outputWindow = GetOutputWindowPane("JustMock", false);

				if (outputWindow != null)
				{
					string msg = string.Format(!debugWindowEnabled ? "\nServiceStopped: service host has stopped, exit code: {0}" : (restartEnabled ? "\nServiceStopped: service host has exited unexpectedly with code: {0}, restating..." : "\nServiceStopped: the maximum retry count for restarting the service host has exceeded, last known exit code: {0}"), processExitCode);

					outputWindow.OutputString(msg);
				}
			});
		}
		
		/// <summary>
		/// Builds the two subscription clients each time the host starts. Then, if both report the
		/// service as available, it updates the wait pane and writes the process id to the output
		/// window.
		/// </summary>
		private void DebugServiceHostMonitor_ServiceStarted(object sender, ServiceHostStartedEventArgs e)
		{
			int procId = e.Process.Id;

			try
			{
                // Adds the host process to the job tracker. If that fails with a Win32Exception,
                // the failure is only traced and the connection still proceeds.
                JobProcessTracker.AddProcess(e.Process);
			}
			catch (System.ComponentModel.Win32Exception ex)
			{
				Trace.WriteLine(string.Format("Filed to add service host process to the job tracker: {0}", ex.Message));
			}

			taskFactory.RunAsync(async () =>
				{
					// Each client is constructed on the main thread. Attaching handlers, waiting
					// for the service and subscribing then happen on the thread pool.
					await taskFactory.SwitchToMainThreadAsync();

					traceEventsSubscriber = new TraceEventsSubscriptionServiceClient(AddressHelper.MakeServiceAddress("TraceEventsSubscriptionService", debugWindowServices));

					await TaskScheduler.Default;

					traceEventsSubscriber.TraceEvent += Subscriber_TraceEvent;

					// Waits until the service is available before subscribing.
					traceEventsSubscriber.WaitForServiceAvailability();

					traceEventsSubscriber.Subscribe();

					await taskFactory.SwitchToMainThreadAsync();

					mockRepositorySubscriber = new MockRepositorySubscriptionServiceClient(AddressHelper.MakeServiceAddress("MockRepositorySubscriptionService", debugWindowServices));

					await TaskScheduler.Default;

					mockRepositorySubscriber.RepositoryCreatedEvent	+= MockRepositorySubscriber_RepositoryCreatedEvent;
					mockRepositorySubscriber.RepositoryRetiredEvent += MockRepositorySubscriber_RepositoryRetiredEvent;
					mockRepositorySubscriber.MockCreatedEvent		+= MockRepositorySubscriber_MockCreatedEvent;
					mockRepositorySubscriber.MockInvokedEvent		+= MockRepositorySubscriber_MockInvokedEvent;
					mockRepositorySubscriber.MockUpdatedEvent		+= MockRepositorySubscriber_MockUpdatedEvent;

					mockRepositorySubscriber.WaitForServiceAvailability();

					mockRepositorySubscriber.Subscribe();

				}).Task.ContinueWith(task =>
				{
					// The success messages need both clients to exist and report availability.
					if (traceEventsSubscriber != null && traceEventsSubscriber.ServiceAvailable && mockRepositorySubscriber != null && mockRepositorySubscriber.ServiceAvailable)
					{
						lock (isDebuggingSync)
						{
							// The first argument is !isDebugging. While debugging, the pane is
							// hidden so content can show. Otherwise it stays up with the "debug
							// mode only" text.
							uiThreadDispatcher.BeginInvoke(new Action<bool, string, bool>((show, text, showProgress) =>
							{
								MockDebugWindow window = GetToolWindow<MockDebugWindow>();

								if (window != null)
								{
									window.ShowWaitPane(show, text, showProgress);
								}
							}), !isDebugging, "Connected to service, content will be avilable in debug mode only", false);
						}

						var outputWindow = GetOutputWindowPane("JustMock", false);

						if (outputWindow != null)
						{
							string msg = string.Format("\nServiceStarted: service host has started successfully, process id: {0}", procId);

							outputWindow.OutputString(msg);
						}
					}
				});
		}

		/// <summary>
		/// Like the other four repository handlers and the trace handler, this forwards the event
		/// only while isDebugging is true. It goes first to the private queue and then to the UI
		/// dispatcher. Events that arrive outside debugging are dropped.
		/// </summary>
		private void MockRepositorySubscriber_MockInvokedEvent(object sender, MockInvokedEventArgs e)
		{
			lock (isDebuggingSync)
			{
				if (isDebugging)
				{
					// Going through subscriberEventsDispatcher lets OnEnterDesignMode discard
					// updates that are still queued.
					subscriberEventsDispatcher.InvokeAsync(new Action(() =>
					{
						uiThreadDispatcher.BeginInvoke(new Action<object, MockInvokedEventArgs>((eventSender, eventArgs) =>
						{
							var window = GetToolWindow<MockDebugWindow>();

							if (window != null)
							{
								window.AddMockInvocation(e.RepositoryId, e.RepositoryPath, e.Mock, e.Invocation);
							}
						}), sender, e);
					}));
				}
			}
		}

		/// <summary>
		/// Adds a created mock, with its argument matchers, to the debug window.
		/// </summary>
		private void MockRepositorySubscriber_MockCreatedEvent(object sender, MockCreatedEventArgs e)
		{
			lock (isDebuggingSync)
			{
				if (isDebugging)
				{
					subscriberEventsDispatcher.InvokeAsync(new Action(() =>
					{
						uiThreadDispatcher.BeginInvoke(new Action<object, MockCreatedEventArgs>((eventSender, eventArgs) =>
						{
							var window = GetToolWindow<MockDebugWindow>();

							if (window != null)
							{
								window.AddMock(e.RepositoryId, e.RepositoryPath, e.Mock, e.ArgumentMatchers);
							}
						}), sender, e);
					}));
				}
			}
		}

		/// <summary>
		/// Updates an existing mock entry in the debug window.
		/// </summary>
		private void MockRepositorySubscriber_MockUpdatedEvent(object sender, MockUpdatedEventArgs e)
		{
			lock (isDebuggingSync)
			{
				if (isDebugging)
				{
					subscriberEventsDispatcher.InvokeAsync(new Action(() =>
					{
						uiThreadDispatcher.BeginInvoke(new Action<object, MockUpdatedEventArgs>((eventSender, eventArgs) =>
						{
							var window = GetToolWindow<MockDebugWindow>();

							if (window != null)
							{
								window.UpdateMock(e.RepositoryId, e.RepositoryPath, e.Mock, e.ArgumentMatchers);
							}
						}), sender, e);
					}));
				} 
			}
		}

		/// <summary>
		/// Removes a retired repository from the debug window.
		/// </summary>
		private void MockRepositorySubscriber_RepositoryRetiredEvent(object sender, RepositoryRetiredEventArgs e)
		{
			lock (isDebuggingSync)
			{
				if (isDebugging)
				{
					subscriberEventsDispatcher.InvokeAsync(new Action(() =>
					{
						uiThreadDispatcher.BeginInvoke(new Action<object, RepositoryRetiredEventArgs>((eventSender, eventArgs) =>
						{
							var window = GetToolWindow<MockDebugWindow>();

							if (window != null)
							{
								window.RemoveRepository(e.RepositoryId, e.RepositoryPath);
							}
						}), sender, e);
					}));
				}
			}
		}

		/// <summary>
		/// Adds a newly created repository, with its method info, to the debug window.
		/// </summary>
		private void MockRepositorySubscriber_RepositoryCreatedEvent(object sender, RepositoryCreatedEventArgs e)
		{
			lock (isDebuggingSync)
			{
				if (isDebugging)
				{
					subscriberEventsDispatcher.InvokeAsync(new Action(() =>
					{
						uiThreadDispatcher.BeginInvoke(new Action<object, RepositoryCreatedEventArgs>((eventSender, eventArgs) =>
						{
							var window = GetToolWindow<MockDebugWindow>();

							if (window != null)
							{
								window.AddRepository(e.RepositoryId, e.RepositoryPath, e.MethodInfo);
							}
						}), sender, e);
					}));
				}
			}
		}

		/// <summary>
		/// Appends the trace message text to the debug window.
		/// </summary>
		private void Subscriber_TraceEvent(object sender, TraceEventArgs e)
		{
			lock (isDebuggingSync)
			{
				if (isDebugging)
				{
					subscriberEventsDispatcher.InvokeAsync(new Action(() =>
					{
						uiThreadDispatcher.BeginInvoke(new Action<object, TraceEventArgs>((eventSender, eventArgs) =>
						{
							var window = GetToolWindow<MockDebugWindow>();

							if (window != null)
							{
								window.AppendTraceMessage(e.MessageText, true);
							}
						}), sender, e);
					}));
				}
			}
		}

		/// <summary>
		/// Reacts only to attach and launch. For any other reason the debugging state is unchanged.
		/// The flag is set only on the first change into debugging, and the wait pane is hidden
		/// only if the host may restart.
		/// </summary>
		private void DebuggerEvents_OnEnterRunMode(dbgEventReason reason)
		{
			//attach mode, launch mode
			
			if (reason == dbgEventReason.dbgEventReasonAttachProgram || reason == dbgEventReason.dbgEventReasonLaunchProgram)
			{
				lock (isDebuggingSync)
				{
					if (!isDebugging)
					{
						isDebugging = true;

						if (debugWindowEnabled)
						{
							if (debugServiceHostMonitor != null && debugServiceHostMonitor.EnableRestart)
							{
								uiThreadDispatcher.BeginInvoke(new Action(() =>
								{
									var window = GetToolWindow<MockDebugWindow>();

									if (window != null)
									{
										window.ShowWaitPane(false, "Connecting to service, please wait...", true);
									}
								}));
							}
						}
					}
				}

				// Commands are refreshed for every attach or launch, even if the debugger was
				// already running.
				commandsService.UpdateCommands();
			}
		}

		/// <summary>
		/// Reacts only to stop, detach and end-program reasons. It clears the debug window and
		/// shows an empty wait pane, then clears the flag.
		/// </summary>
		private void DebuggerEvents_OnEnterDesignMode(dbgEventReason reason)
		{
			if (reason == dbgEventReason.dbgEventReasonStopDebugging || reason == dbgEventReason.dbgEventReasonDetachProgram || reason == dbgEventReason.dbgEventReasonEndProgram)
			{
				lock (isDebuggingSync)
				{
					if (isDebugging)
					{
						if (debugWindowEnabled)
						{
							if (debugServiceHostMonitor != null && debugServiceHostMonitor.EnableRestart)
							{
								// Drops events still waiting in the private queue before the
								// window is cleared.
								subscriberEventsDispatcher.ClearPendingTasks();

								uiThreadDispatcher.BeginInvoke(new Action(() =>
								{
									var window = GetToolWindow<MockDebugWindow>();

									if (window != null)
									{
										window.RemoveAllRepositories();
										window.ClearTraceMessages();
										window.ResetMockRepositoryViewDetails();
										//show wait window when stopping debugging
										window.ShowWaitPane(true, null, false);
									}
								}));
							}
						}

						// The flag is cleared even when the debug window is disabled or the host
						// cannot restart.
						isDebugging = false;
					}
				}

				commandsService.UpdateCommands();
			}
		}

		/// <summary>
		/// Finds the named output pane, or creates it if it does not exist. When activate is true,
		/// the Output window is made visible and the pane is activated. Any exception is traced and
		/// null is returned, so every caller checks for null.
		/// </summary>
		private OutputWindowPane GetOutputWindowPane(string name, bool activate = false)
		{
			try
			{
				Window window			= applicationObject.Windows.Item(EnvDTE.Constants.vsWindowKindOutput);
				
				if (activate)
					window.Visible		= true;

				OutputWindow outputWindow = (OutputWindow)window.Object;

				OutputWindowPane pane = outputWindow.OutputWindowPanes.FindOutputPaneByName(name);

				if (pane == null)
				{
					pane = outputWindow.OutputWindowPanes.Add(name);
				}

				if (activate)
				{
					pane.Activate();
				}

				return pane;
			}
			catch (System.Exception ex)
			{
				Trace.TraceWarning(string.Format("{0}: exception thrown while getting output window pane '{1}': {2}", MethodBase.GetCurrentMethod(), name, ex));
			}

			return null;
		}

		/// <summary>
		/// With the defaults, this asks the package for instance 0 of the tool window and creates
		/// it if needed.
		/// </summary>
		private ToolWindowT GetToolWindow<ToolWindowT>(int id = 0, bool create = true) where ToolWindowT : ToolWindowPane
		{
			return (ToolWindowT)package.FindToolWindow(typeof(ToolWindowT), id, create);
		}

		/// <summary>
		/// Decides whether a project reference satisfies a required assembly name. A project
		/// reference matches on the name alone. Any other reference must also agree on version and
		/// culture, where both sides have them, and on the public key token.
		/// </summary>
		private static bool MatchAssemblyNameToReference(AssemblyName assemblyName, Reference reference)
		{
			//reference must be a reference to a .net assembly

			if (reference.Type == prjReferenceType.prjReferenceTypeActiveX)
				return false;

			//names must match

			if (string.Compare(assemblyName.Name, reference.Name, StringComparison.OrdinalIgnoreCase) != 0)
				return false;

			//if this a project reference then by now we can tell it is a match - it is the same assembly name as the one required

			if (reference.SourceProject != null)
				return true;

			//versions must match

			if (assemblyName.Version != null && reference.Version != null && !assemblyName.Version.Equals(reference.Version))
				return false;

			//cultures must match

			if (assemblyName.CultureInfo != null && reference.Culture != null && assemblyName.CultureInfo.Name != reference.Culture)
				return false;

			//key tokens must match

			byte[] requiredAssemblyKeyToken	 = assemblyName.GetPublicKeyToken();

			string existingAssemblyKeyToken	 = reference.PublicKeyToken;

			if (requiredAssemblyKeyToken != null && existingAssemblyKeyToken != null)
			{
				// Each token byte is compared, as two lowercase hex digits, with the matching pair
				// in the reference's token string, ignoring case. For example, the byte 0xAB
				// matches "ab" or "AB". If the string has fewer than two characters per byte,
				// there is no match. An empty token array skips the loop and counts as a match.
				for (int i = 0; i < requiredAssemblyKeyToken.Length; ++i)
				{
					if (i * 2 + 2 > existingAssemblyKeyToken.Length || !string.Equals(requiredAssemblyKeyToken[i].ToString("x2"), existingAssemblyKeyToken.Substring(i * 2, 2), StringComparison.OrdinalIgnoreCase))
						return false;
				}
			}

			//ok, this is a match

			return true;
		}

		/// <summary>
		/// Looks up a cached result under the dictionary lock. A cached null counts as found.
		/// </summary>
		private bool TryGetFromResolvedAssemblyCache(AssemblyName assemblyName, out Assembly assembly)
		{
			lock (resolveAssemblyCache)
			{
				assembly = null;

				return resolveAssemblyCache.TryGetValue(assemblyName, out assembly);
			}
		}

		/// <summary>
		/// Before adding, this removes keys while there are 100 or more, each time the key that
		/// Keys.Last() returns. It returns false, and changes nothing more, if the name is already
		/// present.
		/// </summary>
		private bool AddToResolvedAssemblyCache(AssemblyName assemblyName, Assembly assembly)
		{
			lock (resolveAssemblyCache)
			{
				while (resolveAssemblyCache.Keys.Count >= ResolveAssemblyCacheElementsMaxCount)
				{
					resolveAssemblyCache.Remove(resolveAssemblyCache.Keys.Last());
				}

				if (!resolveAssemblyCache.ContainsKey(assemblyName))
				{
					resolveAssemblyCache.Add(assemblyName, assembly);

					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Resolves an assembly by searching the references of every solution project on the UI
		/// thread. The first matching reference is loaded with Assembly.LoadFrom. Null is returned
		/// when nothing matches or the search throws, and either result is cached.
		/// </summary>
		public Assembly ResolveAssembly(AssemblyName requiredAssemblyName)
		{
			lock (resolseAssemblySync)
			{
				Assembly assembly = null;

				if (!TryGetFromResolvedAssemblyCache(requiredAssemblyName, out assembly))
				{
					using (var cancellationTokenSource = new CancellationTokenSource())
					{
						using (var timer = new Timer(ResolveAssemblyFromProjectsTimeout))
						{
							// The one-shot timer cancels the token after
							// ResolveAssemblyFromProjectsTimeout ms. That token is passed to the
							// Dispatcher.Invoke call below.
							timer.Elapsed += new ElapsedEventHandler((sender, e) => { cancellationTokenSource.Cancel(); });
							timer.AutoReset = false;
							timer.Enabled = true;

							//try getting the assemblies from the project references from the UI thread

							assembly = uiThreadDispatcher.Invoke(new Func<Assembly>(() =>
							{
								// Any exception from the project model or LoadFrom is traced, and
								// the lookup returns null.
								try
								{
									//iterate over all projects in the solution

									for (int i = 1; i <= applicationObject.Solution.Projects.Count; ++i)
									{
										//see if it is a vs project

										VSLangProj.VSProject project = applicationObject.Solution.Projects.Item(i).Object as VSLangProj.VSProject;

										// Projects whose Object is not a VSProject, such as
										// solution folders, are skipped.
										if (project != null)
										{
											//iterate over all its references

											Reference existingReference = project.References.OfType<Reference>().FirstOrDefault((reference) =>
											{
												return MatchAssemblyNameToReference(requiredAssemblyName, reference);
											});

											if (existingReference != null)
											{
												// Only the first matching reference is loaded, and
												// the search ends there.
												return Assembly.LoadFrom(existingReference.Path);
											}
										}
									}
								}
								catch (System.Exception ex)
								{
									Trace.TraceWarning(string.Format("{0}: exception thrown while resolviong assembly from project settings: {1}", MethodBase.GetCurrentMethod(), ex));
								}

								return null;
							}), DispatcherPriority.Send, cancellationTokenSource.Token);
						}
					}

					// A null result is cached too, so the same name is not searched again until it
					// is evicted.
					AddToResolvedAssemblyCache(requiredAssemblyName, assembly);
				}

				return assembly;
			}
		}

		/// <summary>
		/// Gets IVsSolution through a ServiceProvider that wraps the DTE object, and registers this
		/// instance for solution events.
		/// </summary>
		private void InitializeSolutionEventHandling(DTE2 applicationObject)
		{
			ServiceProvider serviceProvider = new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)applicationObject);
			solutionService = serviceProvider.GetService(typeof(SVsSolution)) as IVsSolution;

			uint cookie;
			solutionService.AdviseSolutionEvents(this, out cookie);
		}

		/// <summary>
		/// Saves the current state as the global registry flag before disabling. Setting Enabled to
		/// false then also kills the test-runner child processes.
		/// </summary>
		private void DTEEvents_OnBeginShutdown()
		{
			JustMockEnabled = Enabled;
			Enabled = false;

			//track the app usage
			AnalyticsTracker.Current.TrackStop();
		}

		#endregion Private Member functions.

		#region Public properties.

		/// <summary>
		/// Gets or sets a value indicating whether JustMock is enabled (applies to all devenv instances).
		/// This setting is stored in the registry.
		/// </summary>
		/// <value>
		/// <c>true</c> if JustMock is enabled (applies to all devenv instances). 
		/// This setting is stored in the registry; otherwise, <c>false</c>.
		/// </value>
		private static bool JustMockEnabled
		{
			get
			{
				// Reads the registry once and caches the result. A missing value, or a failed
				// read, leaves it false. A failed read includes a missing key, because OpenSubKey
				// returns null then.
				if (!justMockEnabled.HasValue)
				{
					using (var regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Telerik\JustMock"))
					{
						justMockEnabled = false;
						try
						{
							object value = regKey.GetValue("Enabled");
							if (value != null)
							{
								justMockEnabled = (int)value != 0;
							}
						}
						catch
						{
						}
					}
				}

				return justMockEnabled.Value;
			}
			set
			{
				// Writes 1 or 0 as a DWORD and updates the cache so the getter does not read the
				// registry again.
				using (var regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Telerik\JustMock", true))
				{
					regKey.SetValue("Enabled", value ? 1 : 0, Microsoft.Win32.RegistryValueKind.DWord);
					justMockEnabled = value;
				}
			}
		}

		/// <summary>
		/// Gets the update reference presenter.
		/// </summary>
		/// <value>
		/// The update reference presenter.
		/// </value>
		public UpdateReferencePresenter UpdateReferencePresenter
		{
			get
			{
				// Created lazily. OnBeforeCloseSolution disposes it, so the next access creates a
				// new one.
				if (updateReferencePresenter == null)
				{
					updateReferencePresenter = new UpdateReferencePresenter(applicationObject, this);
				}

				return updateReferencePresenter;
			}
		}

		/// <summary>
		/// Gets a value indicating whether JustMock is enabled.
		/// </summary>
		/// <value>
		/// <c>true</c> if JustMock is enabled; otherwise, <c>false</c>.
		/// </value>
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				this.SetEnabledInternal(value);
			}
		}

		/// <summary>
		/// Acts only when the value changes. It writes the registry, updates the field, kills
		/// test-runner child processes so new runs pick up the change, and refreshes commands.
		/// </summary>
		private void SetEnabledInternal(bool value)
		{
			if (value != this.enabled)
			{
				bool hasLock = false;

				try
				{
					// Waits at most 500 ms. If the mutex is not acquired, the registry is not
					// written.
					hasLock = this.refCountMutex.WaitOne(500);

					if (hasLock)
					{
						RegistryHelper.SetEnableValue(value);
					}
					// The field changes even when the mutex was not acquired, so this instance can
					// differ from the registry.
					this.enabled = value;
				}
				finally
				{
					if (hasLock)
					{
						this.refCountMutex.ReleaseMutex();
					}
				}

				// Each prefix runs its own WMI query for children of devenv.
				KillChildProcessesByNamePrefix("QTAgent");
				KillChildProcessesByNamePrefix("vstest.executionengine");
				KillChildProcessesByNamePrefix("ProcessInvocation");

				commandsService.UpdateCommands();
			}
		}

		public bool IsVisualStudio2010
		{
			get
			{
				// The DTE Version string, such as "10.0", is matched by its major-version prefix.
				return VisualStudioVersion.StartsWith("10.");
			}
		}

		public bool IsVisualStudio2008
		{
			get
			{
				return VisualStudioVersion.StartsWith("9.");
			}
		}

		public string VisualStudioVersion
		{
			get
			{
				return this.applicationObject.Version;
			}
		}

		public JustMockSolutionConfiguration SolutionConfiguration
		{
			get;
			private set;
		}

		public string TargetFrameworkMoniker
		{
			get;
			private set;
		}

		public bool IsDebugging
		{
			get
			{
				// Read under the same lock the debugger and subscriber handlers use.
				lock (isDebuggingSync)
				{
					return isDebugging;
				}
			}
		}

        public bool IsDebugWindowEnabled
		{
			get
			{
				// Reads the registry again on every call unless the trial has expired. After
				// expiry it returns the field, which the constructor set to false if the trial had
				// already expired at startup.
				if (!TrialVersionManager.IsExpired())
				{
					debugWindowEnabled = RegistryHelper.DebugWindowEnabled;
				}

				return debugWindowEnabled;
			}
			set
			{
				if (!TrialVersionManager.IsExpired())
				{
					// Does nothing after trial expiry. Otherwise one value is written to the
					// registry setting, its default and the field.
					RegistryHelper.DebugWindowEnabled = debugWindowEnabled = RegistryHelper.DebugWindowEnabledDefault = value;

					if (VisualStudioVersion.StartsWith("15."))
					{
						// Passing null removes the variables, so processes started later no longer
						// get the debug view settings.
						Environment.SetEnvironmentVariable("JUSTMOCK_DEBUG_VIEW_SERVICES"			  , debugWindowEnabled ? RegistryHelper.DebugWindowServicesString : null);
						Environment.SetEnvironmentVariable("JUSTMOCK_DEBUG_VIEW_PLUGIN_DIRECTORY"	  , debugWindowEnabled ? Path.Combine(InstallPathHelper.JustMockInstallPath.Value, "DebugWindow") : null);
					}

					commandsService.UpdateCommands();
				}
			}
		}

		#endregion Public properties.

		#region IVsShellPropertyEvents Implementation

		int IVsShellPropertyEvents.OnShellPropertyChange(int propid, object var)
		{
			return VSConstants.S_OK;
		}

		#endregion IVsShellPropertyEvents Implementation

		/// <summary>
		/// Runs the auto updater if the auto update is enabled.
		/// </summary>
		private void RunAutoUpdater()
		{
			// Runs on a thread pool thread and waits 5 seconds before checking the auto-update
			// setting, so the IDE thread is not blocked.
			ThreadPool.QueueUserWorkItem(_ =>
			{
				Thread.Sleep(5000);

				if (JustMockStartPage.App.IsAutoUpdateEnabled)
				{
					VSCommandsService.StartJustMockStartPage("-auto -update");
				}
			});
		}

		#region IDisposable Implementation

		/// <summary>
		/// Disposes the tray icon and unsubscribes from debugger events. The service-related
		/// cleanup runs only when debugWindowEnabled is true.
		/// </summary>
		public void Dispose()
		{
			if (notifyIcon != null)
			{
				notifyIcon.Dispose();
			}

			UnsubscribeFromDebuggerEvents();

            // Each cleanup step has its own try, so a failure in one step does not skip the
            // others.
            if (debugWindowEnabled)
			{
				try
				{
					if (subscriberEventsDispatcher != null)
						subscriberEventsDispatcher.Dispose();
				}
				catch (Exception)
				{
				}

				if (traceEventsSubscriber != null)
				{
					try
					{
						// Unsubscribes only from a service that is still reachable. The client is
						// disposed in every case.
						if (traceEventsSubscriber.ServiceAvailable)
						{
							traceEventsSubscriber.Unsubscribe();
						}
					}
					catch (SystemException)
					{
					}
					finally
					{
						traceEventsSubscriber.Dispose();
					}
				}

				if (mockRepositorySubscriber != null)
				{
					try
					{
						if (mockRepositorySubscriber.ServiceAvailable)
						{
							mockRepositorySubscriber.Unsubscribe();
						}
					}
					catch (SystemException)
					{
					}
					finally
					{
						mockRepositorySubscriber.Dispose();
					}
				}

				// Taken so that disposal does not overlap with a start or stop running on a
				// background thread.
				lock (debugServiceHostMonitorSync)
				{
					try
					{
						if (debugServiceHostMonitor != null)
						{
							debugServiceHostMonitor.Dispose();
						}
					}
					catch (SystemException)
					{
					}
				}
            }
		}

		#endregion IDisposable Implementation

		#region IVsPersistSolutionOpts Implementation

		public int LoadUserOptions(IVsSolutionPersistence pPersistence, uint grfLoadOpts)
		{
			// Asks Visual Studio to call ReadUserOptions with the stream stored under the settings
			// key.
			pPersistence.LoadPackageUserOpts(this, JustMockSolutionConfiguration.SettingsKey);

			return VSConstants.S_OK;
		}

		/// <summary>
		/// Copies the whole options stream into memory and loads the solution settings from it,
		/// replacing the defaults set in OnBeforeOpenSolution.
		/// </summary>
		public int ReadUserOptions(IStream pOptionsStream, string pszKey)
		{
			const uint FILE_BEGIN = 0;
			const uint FILE_END = 2;

			ULARGE_INTEGER[] fileLength = new ULARGE_INTEGER[1];

			// Seeking to the end returns the stream length in fileLength, which is used to size
			// the buffer.
			pOptionsStream.Seek(new LARGE_INTEGER(), FILE_END, fileLength);

			uint length = (uint)fileLength[0].QuadPart;

			byte[] buffer = new byte[length];

			// Seeks back to the start so Read returns the whole content.
			pOptionsStream.Seek(new LARGE_INTEGER(), FILE_BEGIN, fileLength);

			uint actualLength = 0;

			pOptionsStream.Read(buffer, length, out actualLength);

			MemoryStream stream = new MemoryStream(buffer);

			SolutionConfiguration = JustMockSolutionConfiguration.Load(stream);

			return VSConstants.S_OK;
		}

		/// <summary>
		/// Asks Visual Studio to call WriteUserOptions under the same settings key used for
		/// loading.
		/// </summary>
		public int SaveUserOptions(IVsSolutionPersistence pPersistence)
		{
			pPersistence.SavePackageUserOpts(this, JustMockSolutionConfiguration.SettingsKey);

			return VSConstants.S_OK;
		}

		/// <summary>
		/// Serializes the settings into memory and writes all their bytes to the options stream.
		/// </summary>
		public int WriteUserOptions(IStream pOptionsStream, string pszKey)
		{
			MemoryStream stream = new MemoryStream();

			SolutionConfiguration.Save(stream);

			byte[] buffer = stream.ToArray();

			uint length = (uint)buffer.Length;

			uint actualLength = 0;

			pOptionsStream.Write(buffer, length, out actualLength);
						
			return VSConstants.S_OK;
		}

		#endregion IVsPersistSolutionOpts Implementation

		#region Private Member functions.

		/// <summary>
		/// Records a framework version for each solution project that references the library. When
		/// the project's framework type cannot be read, it falls back to the stored "TargetVersion"
		/// data, and then to "NotAvailable".
		/// </summary>
		[SuppressMessage("Microsoft.Security", "CA2102:CatchNonClsCompliantExceptionsInGeneralHandlers")]
		private void TrackFrameworkUsage(Solution solution)
		{
			string targetFrameworkType;

			foreach (Project targetProject in solution.Projects)
			{

				bool isUsingJustMock = new ProjectDescription(targetProject).JmReference != null;

				if (!isUsingJustMock)
				{
					continue;
				}

				bool typeFetched = TargetFrameworkHelper.TryGetFrameworkType(targetProject, out targetFrameworkType);

				// The first fallback is the async data stored under "TargetVersion". If that is
				// null, the value is "NotAvailable".
				targetFrameworkType = typeFetched ? targetFrameworkType : InterceptExceptionHandler.GetAsyncData<string>("TargetVersion") ?? "NotAvailable";

				SelectedFrameworkTracker.TrackSelectedFrameworkVersion(targetFrameworkType);
			}
		}

		private string GetJustMockVersion()
		{
			var executingAssemblyName = new AssemblyName(Assembly.GetExecutingAssembly().FullName);
			return executingAssemblyName.Version.ToString();
		}

		#endregion Private Member functions.
	}
}
