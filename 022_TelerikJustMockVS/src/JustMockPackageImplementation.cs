/*
 * Holds the per-instance state of the Visual Studio package: the constructor clears registry
 * leftovers, sets up a named cross-process mutex and an instance registry key, and builds the
 * command service. Enabling or disabling goes through SetEnabledInternal, which writes the
 * registry under that mutex, ends test-host child processes and refreshes commands. Solution and
 * shell events drive the update-reference presenter, which is created lazily and discarded before
 * a solution closes. Per-solution settings round-trip through the solution user-options stream,
 * and shutdown stores the enabled flag in the user registry and stops analytics tracking.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using System.Windows.Media;
using System.Windows.Forms;
using System.Management;
using Telerik.JustMock.AddIn;
using Telerik.JustMock.AddIn.Dialogs;
using EnvDTE;
using EnvDTE80;
using System.Windows;
using Telerik.JustMock.AddIn.VSIntegration;
using Telerik.JustMock.VS.Tracking;
using JustMockStartPage;
using Window = System.Windows.Window;
using Process = System.Diagnostics.Process;
using Thread = System.Threading.Thread;

namespace Telerik.JustMock.VS
{
	public partial class JustMockPackageImplementation : IJustMockPackageImplementation, IDisposable, IVsPersistSolutionOpts, IVsShellPropertyEvents, IStateAddIn, IVsSolutionEvents, IVsSolutionLoadEvents
	{
		private readonly DTE2 dte;
		private readonly Commands.VSCommandsService commandsService;
		/// <summary>
		/// Named mutex shared by every process that opens one with the same name;
		/// SetEnabledInternal waits up to 500 ms for it around the registry write.
		/// </summary>
		private readonly Mutex refCountMutex;
		private bool enabled;
		/// <summary>
		/// Three seconds, converted to 3000 ms when the consent balloon is shown.
		/// </summary>
		private static readonly TimeSpan balloonVisibleDuration = TimeSpan.FromSeconds(3);
		private NotifyIcon notifyIcon;
		private const string DefaultTargetFrameworkMoniker = "net45";
		private const string PackageInitializationErrorFormatString = "JustMockPackage: Exception in Initialize: {0}";
		/// <summary>
		/// Shell property id matched in OnShellPropertyChange; a true value with it means the shell
		/// has finished initializing.
		/// </summary>
		private const int VSSPROPID_ShellInitialized = -9053;
		private DTEEvents dteEvents;
		private Telemetry.ISession productUsedSession;

		/// <summary>
		/// Read from the machine-wide registry once, on first access; isThreadSafe makes concurrent
		/// first readers run the factory only once.
		/// </summary>
		public static readonly Lazy<string> JustMockInstallPath = new Lazy<string>(
			() =>
			{
				using (var rootRegistryKey = Registry.LocalMachine.OpenSubKey(@"Software\Telerik\JustMock"))
					return (string)rootRegistryKey.GetValue("BinaryPath");
			},
			isThreadSafe: true);

		public JustMockPackageImplementation(DTE2 appObject)
		{
			this.dte = appObject;

			// Leftover entries are removed before this instance's key is created, and the
			// environment variable carries the current process id so child processes started from
			// here inherit it.
			RegistryHelper.DeleteAllRegistryLeftoversIfAny();

			refCountMutex = new Mutex(false, "Telerik.JustMock.RefCount");
			RegistryHelper.CreateCurrentInstanceKey();
			Environment.SetEnvironmentVariable("JUSTMOCK_INSTANCE", JustMockConstants.CurrentProcessId.ToString());

			this.commandsService = new Commands.VSCommandsService(this, this.dte);

			// Goes through SetEnabledInternal, which uses refCountMutex and commandsService, so
			// both must exist before this line.
			this.Enabled = true;
			this.SolutionConfiguration = new JustMockSolutionConfiguration();

			TargetFrameworkMoniker = DefaultTargetFrameworkMoniker;

			productUsedSession = Telemetry.Session.Instance;

			Telerik.JustMock.Analytics.AnalyticsTracker.Instance.CreateDefaultTracker(
				Telerik.JustMock.Analytics.AnalyticsConfiguration.EnableAnalytics, 
				Telerik.JustMock.Analytics.AnalyticsAccountType.JustMockProductUsageNew);
		}

		/// <summary>
		/// Subscribes this object to solution events through the IVsSolution service obtained from
		/// the DTE's OLE service provider.
		/// </summary>
		private void InitializeSolutionEventHandling(DTE2 applicationObject)
		{
			object solution = new Microsoft.VisualStudio.Shell.ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)applicationObject).GetService(typeof(SVsSolution));
			uint solutionEventsCookie;
			((IVsSolution)solution).AdviseSolutionEvents(this, out solutionEventsCookie);
		}

		/// <summary>
		/// The enabled flag is saved to the user registry before being cleared, so the stored value
		/// is the state at shutdown rather than the false set next; then analytics and the
		/// telemetry session stop.
		/// </summary>
		private void DTEEvents_OnBeginShutdown()
		{
			JustMockEnabled = Enabled;
			Enabled = false;
			Telerik.JustMock.Analytics.AnalyticsTracker.Current.TrackStop();
			productUsedSession.Stop();
		}

		/// <summary>
		/// Cached in justMockEnabled after the first read; a missing key or value, or any exception
		/// while reading such as a non-int value, yields false. The setter writes a DWORD 1 or 0
		/// and updates the cache.
		/// </summary>
		private static bool JustMockEnabled
		{
			get
			{
				if (!justMockEnabled.HasValue)
				{
					using (var rootRegistryKey = Registry.CurrentUser.OpenSubKey(@"Software\Telerik\JustMock"))
					{
						justMockEnabled = false;
						try
						{
							var registryValue = rootRegistryKey.GetValue("Enabled");
							if (registryValue != null)
								justMockEnabled = (int)registryValue != 0;
						}
						catch { }
					}
				}
				return justMockEnabled.Value;
			}
			set
			{
				using (var rootRegistryKey = Registry.CurrentUser.OpenSubKey(@"Software\Telerik\JustMock", true))
				{
					rootRegistryKey.SetValue("Enabled", value ? 1 : 0, RegistryValueKind.DWord);
					justMockEnabled = value;
				}
			}
		}

		private static bool? justMockEnabled;
		private VS.Dialogs.UpdateReferencePresenter updateReferencePresenter;

		#region IJustMockPackage Members


		/// <summary>
		/// Created on first use and set back to null in OnBeforeCloseSolution, so each solution
		/// gets a fresh presenter.
		/// </summary>
		public VS.Dialogs.UpdateReferencePresenter UpdateReferencePresenter
		{
			get
			{
				if (updateReferencePresenter == null)
				{
					updateReferencePresenter = new VS.Dialogs.UpdateReferencePresenter(this.dte, this);
				}

				return updateReferencePresenter;
			}
		}

		/// <summary>
		/// Runs startup UI only once the shell reports it is initialized: a trial-expiry window
		/// when due, the analytics consent balloon when allowed, then the background auto-updater.
		/// Any exception is swallowed and S_OK is returned in every case, so failures here never
		/// reach the shell.
		/// </summary>
		int IVsShellPropertyEvents.OnShellPropertyChange(int propid, object var)
		{
			if (propid == VSSPROPID_ShellInitialized)
			{
				try
				{
					if ((bool)var)
					{
						if (TrialVersionManager.SoonToExpireTrialDialog())
						{
							try
							{
								// Borderless, transparent host owned by the main window handle; a
								// failure to show it is ignored so the consent prompt and updater
								// still run.
								var hostWindow = new WpfHostWindow<LicenseInformationWindow>(dte.MainWindow.HWnd);
								hostWindow.WindowStyle = WindowStyle.None;
								hostWindow.AllowsTransparency = true;
								hostWindow.Background = Brushes.Transparent;
								hostWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
								hostWindow.Show();
							}
							catch { }
						}
						if (JustMockStartPage.AnalyticsConsentPromptPresenter.CanShowAnalyticsConsentPrompt)
						{
							ShowAnalyticsConsentPrompt();
						}

						RunAutoUpdater();
					}
				}
				catch (Exception)
				{
				}
			}
			return VSConstants.S_OK;
		}

		private void RunAutoUpdater()
		{
			// Runs on a pool thread after a five-second delay; the start page process is launched
			// with the update arguments only if auto-update is enabled at that moment.
			ThreadPool.QueueUserWorkItem(_ => 
				{
					//Sleep for 5 seconds to give time VS to load since we wait for the app to close
					//the routine increases CPU activity on LowEnd machines at Startup
					//Moving asynchronous execution further to the background
					Thread.Sleep(5000);
					if (JustMockStartPage.App.IsAutoUpdateEnabled)
					{
						Commands.VSCommandsService.StartJustMockStartPage("-auto -update");
					}
				});
		}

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
		/// Does nothing when the value is unchanged. The registry write happens only if the mutex
		/// is acquired within 500 ms, while the in-memory flag is updated either way. Afterwards,
		/// child processes with the listed name prefixes are ended and command states refreshed.
		/// </summary>
		private void SetEnabledInternal(bool value)
		{
		    if (value == enabled) return;
                bool lockRetrieved = false;
                try
                {
                    lockRetrieved = refCountMutex.WaitOne(500);
                    if (lockRetrieved)
                    {
                        RegistryHelper.SetEnableValue(value);
                    }

                    this.enabled = value;
                }
                finally
                {
                    // Release only when acquired, because ReleaseMutex on a mutex this thread does
                    // not own throws.
                    if (lockRetrieved)
                    {
                        refCountMutex.ReleaseMutex();
                    }
                }
            KillChildProcessesByNamePrefix("QTAgent");
            KillChildProcessesByNamePrefix("vstest.executionengine");
            KillChildProcessesByNamePrefix("ProcessInvocation");
            commandsService.UpdateCommands();
        }

	    public bool IsVisualStudio2010
	    {
	        get
	        {
	            // Compares the DTE version string, e.g. "10.0" starts with "10." and counts as
	            // 2010.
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
				return this.dte.Version;
			}
		}

		public JustMockSolutionConfiguration SolutionConfiguration { get; private set; }

	    public string TargetFrameworkMoniker { get; private set; }

	    #endregion

		#region IVsSolutionEvents Members

		public int OnAfterCloseSolution(object pUnkReserved)
		{
			return VSConstants.S_OK;
		}

		public int OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy)
		{
			return VSConstants.S_OK;
		}

		/// <summary>
		/// Queues each opened project that references the library, unless the user chose not to be
		/// asked again for this solution.
		/// </summary>
		public int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded)
		{
			if (!UpdateReferencePresenter.DontShowAgainInSolution)
			{
				ProjectDescription projectDescription = new ProjectDescription(pHierarchy);
				if (projectDescription.JmReference != null)
				{
					UpdateReferencePresenter.AddItem(projectDescription);
				}
			}

			return VSConstants.S_OK;
		}

	    /// <summary>
	    /// Enables the update-references command; on 2010 the update window is shown here, and
	    /// OnAfterBackgroundSolutionLoadComplete also shows it once background loading ends.
	    /// </summary>
	    public int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
		{
            commandsService.UpdateReferencesCommand.CanExecuteUpdateReferencesCommand = true;
            commandsService.UpdateCommands();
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
		/// Disposes the presenter so the next solution builds a new one, then disables the
		/// update-references command.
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
		/// Records the target framework of each project referencing the library before the solution
		/// closes.
		/// </summary>
		public int OnQueryCloseSolution(object pUnkReserved, ref int pfCancel)
		{
			var solution = dte.Solution;
			TrackFrameworkUsage(solution);
			
			return VSConstants.S_OK;
		}

		public int OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel)
		{
			return VSConstants.S_OK;
		}

		#endregion

		#region IVsSolutionLoadEvents Members

		public int OnAfterBackgroundSolutionLoadComplete()
		{
			UpdateReferencePresenter.ShowUpdateWindowUsingSolutionSettings();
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

		/// <summary>
		/// Resets settings to defaults before opening; ReadUserOptions replaces them if the
		/// solution has stored options.
		/// </summary>
		public int OnBeforeOpenSolution(string pszSolutionFilename)
		{
			this.SolutionConfiguration = new JustMockSolutionConfiguration();
			return VSConstants.S_OK;
		}

		public int OnQueryBackgroundLoadProjectBatch(out bool pfShouldDelayLoadToNextIdle)
		{
			pfShouldDelayLoadToNextIdle = false;
			return VSConstants.S_OK;
		}
		#endregion

		#region helpers
		/// <summary>
		/// Best-effort: each child is disposed whether or not it matched, and any failure,
		/// including one from the WMI query, is ignored.
		/// </summary>
		private static void KillChildProcessesByNamePrefix(string processNamePrefix)
		{
			try
			{
				using (var process = Process.GetCurrentProcess())
					foreach (var child in GetChildProcesses(process.Id))
					{
						try
						{
							if (!child.HasExited)
							{
								if (child.ProcessName.StartsWith(processNamePrefix, StringComparison.OrdinalIgnoreCase))
									child.Kill();
							}
						}
						catch
						{ }
						finally
						{
							child.Dispose();
						}
					}
			}
			catch
			{ }
		}

		/// <summary>
		/// Queries WMI for processes whose parent id is the given one; ProcessId arrives boxed as
		/// uint and is unboxed before the int cast. Processes that exit before GetProcessById are
		/// skipped. Callers own and dispose the returned Process objects.
		/// </summary>
		private static IEnumerable<Process> GetChildProcesses(int processId)
		{
			var children = new List<Process>();
			using (var searcher = new ManagementObjectSearcher(string.Format("SELECT * FROM Win32_Process Where ParentProcessId = {0}", processId)))
			using (var results = searcher.Get())
				foreach (var mo in results)
					try
					{
						var childProcess = Process.GetProcessById((int)(uint)mo["ProcessId"]);
						children.Add(childProcess);
					}
					catch
					{ }
			return children;
		}
		#endregion

		#region analytics
		/// <summary>
		/// Shows the analytics consent prompt.
		/// </summary>
		private void ShowAnalyticsConsentPrompt()
		{
			// Uses the icon associated with the start page assembly's file; if extraction fails
			// the icon stays unset. The balloon shows for 3000 ms, and both balloon and icon
			// clicks go to NotifyIcon_Clicked.
			notifyIcon = new NotifyIcon();
			try
			{
				notifyIcon.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Assembly.GetAssembly(typeof(JustMockStartPage.AnalyticsConsentPromptPresenter)).ManifestModule.FullyQualifiedName);
			}
			catch (ArgumentException) { }
			notifyIcon.BalloonTipTitle = "Help us improve JustMock!";
			notifyIcon.BalloonTipText = "Set up JustMock Customer Experience Improvement Program";
			notifyIcon.BalloonTipIcon = ToolTipIcon.Info;
			notifyIcon.BalloonTipClicked += NotifyIcon_Clicked;
			notifyIcon.Click += NotifyIcon_Clicked;

			if (!notifyIcon.Visible)
			{
				notifyIcon.Visible = true;
				notifyIcon.ShowBalloonTip((int)balloonVisibleDuration.TotalMilliseconds);
			}
		}

		/// <summary>
		/// Unhooks both handlers first so a click launches the start page only once, hides the
		/// icon, then opens the start page with the analytics argument.
		/// </summary>
		private void NotifyIcon_Clicked(object sender, EventArgs e)
		{
			notifyIcon.BalloonTipClicked -= NotifyIcon_Clicked;
			notifyIcon.Click -= NotifyIcon_Clicked;
			notifyIcon.Visible = false;
			Commands.VSCommandsService.StartJustMockStartPage("-analytics");
		}

		/// <summary>
		/// Projects without a library reference are skipped; when the framework cannot be
		/// determined, "NotAvailable" is tracked instead.
		/// </summary>
		private void TrackFrameworkUsage(Solution solution)
		{
			foreach (Project project in solution.Projects)
			{
				var description = new ProjectDescription(project);
				if (description.JmReference != null)
				{
					string frameworkMoniker;
					frameworkMoniker = Helpers.TargetFrameworkHelper.TryGetFrameworkType(project, out frameworkMoniker)
						? frameworkMoniker
						: "NotAvailable";

					SelectedFrameworkTracker.TrackSelectedFrameworkVersion(frameworkMoniker);
				}
			}
		}

		private string GetJustMockVersion()
		{
			return new AssemblyName(Assembly.GetExecutingAssembly().FullName).Version.ToString();
		}
		#endregion

		#region IDisposable
		/// <summary>
		/// Disposes the tray icon if one was created.
		/// </summary>
		public void Dispose()
		{
			if (notifyIcon != null)
				notifyIcon.Dispose();
		}
		#endregion

		#region VS Profile Settings
		/// <summary>
		/// Asks the persistence service to call back into ReadUserOptions for this package's
		/// settings key.
		/// </summary>
		public int LoadUserOptions(IVsSolutionPersistence pPersistence, uint grfLoadOpts)
		{
			pPersistence.LoadPackageUserOpts(this, JustMockSolutionConfiguration.SettingsKey);
			return VSConstants.S_OK;
		}

		/// <summary>
		/// Seeks to the end to learn the stream length, back to the start, then reads that many
		/// bytes into memory for JustMockSolutionConfiguration.Load; e.g. a 1200-byte stream gives
		/// sizew 1200 and a 1200-byte buffer.
		/// </summary>
		public int ReadUserOptions(IStream pOptionsStream, string pszKey)
		{
			ULARGE_INTEGER[] streamsize = new ULARGE_INTEGER[1];

			pOptionsStream.Seek(new LARGE_INTEGER(), (uint)STREAM_SEEK.STREAM_SEEK_END, streamsize);
			uint sizew = (uint)streamsize[0].QuadPart;

			byte[] bytes = new byte[sizew];
			pOptionsStream.Seek(new LARGE_INTEGER(), (uint)STREAM_SEEK.STREAM_SEEK_SET, streamsize);

			uint read;
			pOptionsStream.Read(bytes, sizew, out read);

			MemoryStream configStream = new MemoryStream(bytes);

			SolutionConfiguration = JustMockSolutionConfiguration.Load(configStream);

			return VSConstants.S_OK;
		}

		/// <summary>
		/// Asks the persistence service to call back into WriteUserOptions under the same settings
		/// key used for loading.
		/// </summary>
		public int SaveUserOptions(IVsSolutionPersistence pPersistence)
		{
			pPersistence.SavePackageUserOpts(this, JustMockSolutionConfiguration.SettingsKey);
			return VSConstants.S_OK;
		}

		/// <summary>
		/// Serializes the settings into memory first so the whole payload goes out in one Write
		/// call with its exact length.
		/// </summary>
		public int WriteUserOptions(IStream pOptionsStream, string pszKey)
		{
			MemoryStream configStream = new MemoryStream();
			this.SolutionConfiguration.Save(configStream);
			byte[] bytes = configStream.ToArray();

			uint sizew = (uint)bytes.Length;
			uint written;
			pOptionsStream.Write(bytes, sizew, out written);

			return VSConstants.S_OK;
		}
		#endregion
	}
}
