using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using ArtOfTest.Common;
using ArtOfTest.WebAii.DesktopAutomation;
using ArtOfTest.WebAii.Wpf;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// The applications a manager drives: WPF applications (their windows connect through the
    /// in-process agent) and desktop applications (driven through UI Automation), and the XAML
    /// control mappings the user sets for all elements.
    /// </summary>
    public partial class Manager
    {
        private readonly List<WpfApplication> _applications = new List<WpfApplication>();
        private readonly List<DesktopApplication> _desktopApplications = new List<DesktopApplication>();
        private readonly object _applicationsLock = new object();
        private WpfApplication _activeApplication;
        private WpfWindow _activeWpfWindow;
        private Dispatcher _windowMonitoringDispatcher;
        private readonly Dictionary<Type, MappingsCollection> _globalMappings = new Dictionary<Type, MappingsCollection>();

        private WaitSync _wait;

        /// <summary>
        /// The manager's waiter (timeout Settings.ExecuteCommandTimeout, checked every 500 ms
        /// unless a call says otherwise).
        /// </summary>
        public WaitSync Wait
        {
            get { return _wait ?? (_wait = new WaitSync(_settings.ExecuteCommandTimeout, 500)); }
        }

        /// <summary>
        /// Raised when a window of a WPF application has connected.
        /// </summary>
        public event EventHandler<GenericEventArgs<WpfWindow>> WpfWindowConnected;

        /// <summary>
        /// Raised when a window of a WPF application has disconnected (closed or detached).
        /// </summary>
        public event EventHandler<GenericEventArgs<WpfWindow>> WpfWindowDisconnected;

        /// <summary>
        /// Raised when a desktop application shows a new window.
        /// </summary>
        public event Action<DesktopApplicationWindow> DesktopApplicationWindowAdded;

        /// <summary>
        /// Raised when a window of a desktop application is gone.
        /// </summary>
        public event Action<DesktopApplicationWindow> DesktopApplicationWindowRemoved;

        /// <summary>
        /// The WPF applications this manager launched or connected to.
        /// </summary>
        public ReadOnlyCollection<WpfApplication> Applications
        {
            get
            {
                lock (_applicationsLock)
                {
                    return new ReadOnlyCollection<WpfApplication>(_applications.ToList());
                }
            }
        }

        /// <summary>
        /// The WPF application launched or connected to last.
        /// </summary>
        public WpfApplication ActiveApplication
        {
            get { return _activeApplication; }
        }

        /// <summary>
        /// The WPF window steps act on: the one set last (SetActiveWpfWindow) while it is connected,
        /// else the main window of the active application.
        /// </summary>
        public WpfWindow ActiveWpfWindow
        {
            get
            {
                WpfWindow window = _activeWpfWindow;
                if (window != null)
                {
                    return window;
                }
                WpfApplication application = _activeApplication;
                return application == null ? null : application.MainWindow;
            }
        }

        /// <summary>
        /// Makes the window the one steps act on, and its application the active one.
        /// </summary>
        public void SetActiveWpfWindow(WpfWindow window)
        {
            lock (_applicationsLock)
            {
                _activeWpfWindow = window;
                if (window != null && _applications.Contains(window.OwnerApplication))
                {
                    _activeApplication = window.OwnerApplication;
                }
            }
        }

        /// <summary>
        /// The desktop applications this manager launched or connected to.
        /// </summary>
        public ReadOnlyCollection<DesktopApplication> DesktopApplications
        {
            get
            {
                lock (_applicationsLock)
                {
                    return new ReadOnlyCollection<DesktopApplication>(_desktopApplications.ToList());
                }
            }
        }

        public WpfApplication LaunchNewApplication(string appPath)
        {
            return LaunchNewApplication(appPath, string.Empty);
        }

        public WpfApplication LaunchNewApplication(string appPath, string arguments)
        {
            return LaunchNewApplication(new ProcessStartInfo(appPath, arguments));
        }

        /// <summary>
        /// Starts the WPF application and waits (Settings.ClientReadyTimeout) until its main window
        /// has connected; the application becomes the active one.
        /// </summary>
        public WpfApplication LaunchNewApplication(ProcessStartInfo startInfo)
        {
            EnsureStarted();
            Process process = Process.Start(startInfo);
            process.WaitForInputIdle(_settings.ClientReadyTimeout);
            return ConnectToApplication(process);
        }

        /// <summary>
        /// Connects to a running WPF application: the agent is loaded into its top-level windows,
        /// and the call returns once one of them has connected.
        /// </summary>
        public WpfApplication ConnectToApplication(Process process)
        {
            return ConnectToApplication(process, Process.GetCurrentProcess().Id.ToString());
        }

        /// <summary>
        /// As ConnectToApplication(process); the agents are given startId as the id of the
        /// process that started them (the runner's parent when a runner process attaches).
        /// </summary>
        public WpfApplication ConnectToApplication(Process process, string startId)
        {
            EnsureStarted();
            WpfApplication application = new WpfApplication(this, process, startId);
            lock (_applicationsLock)
            {
                _applications.Add(application);
                _activeApplication = application;
            }

            Stopwatch watch = Stopwatch.StartNew();
            while (application.Windows.Count == 0)
            {
                if (watch.ElapsedMilliseconds > _settings.ClientReadyTimeout || process.HasExited)
                {
                    RemoveApplication(application);
                    throw new TimeoutException(string.Format("No window of the application '{0}' (process {1}) connected within {2} ms.", process.StartInfo.FileName, process.Id, _settings.ClientReadyTimeout));
                }
                process.Refresh();
                application.ConnectNewWindows();
                System.Threading.Thread.Sleep(250);
            }
            return application;
        }

        /// <summary>
        /// Starts a desktop application (an executable, or an app user model id marked
        /// "$aumid$...", which is activated through the shell) for UI Automation.
        /// </summary>
        public DesktopApplication LaunchNewDesktopApplication(string appPath, string arguments = null)
        {
            EnsureStarted();
            if (AppPathHelper.IsDesktopAppUserModelId(appPath))
            {
                string appUserModelId = AppPathHelper.ExtractDesktopAppUserModelId(appPath);
                var activation = (IApplicationActivationManager)Activator.CreateInstance(Type.GetTypeFromCLSID(ApplicationActivationManagerClsid));
                uint processId;
                Marshal.ThrowExceptionForHR(activation.ActivateApplication(appUserModelId, arguments, ActivateOptions.None, out processId).ToInt32());
                return AddDesktopApplication(new DesktopApplication(Process.GetProcessById((int)processId), this, appUserModelId));
            }
            Process process = Process.Start(new ProcessStartInfo(appPath, arguments ?? string.Empty));
            process.WaitForInputIdle(_settings.ClientReadyTimeout);
            return AddDesktopApplication(new DesktopApplication(process, this));
        }

        /// <summary>
        /// Attaches UI Automation to a running desktop application.
        /// </summary>
        public DesktopApplication ConnectToDesktopApplication(Process process)
        {
            EnsureStarted();
            return AddDesktopApplication(new DesktopApplication(process, this));
        }

        private static readonly Guid ApplicationActivationManagerClsid = new Guid("45BA127D-10A8-46EA-8AB7-56EA9078943C");

        private DesktopApplication AddDesktopApplication(DesktopApplication application)
        {
            application.DesktopApplicationWindowAdded += w => DesktopApplicationWindowAdded?.Invoke(w);
            application.DesktopApplicationWindowRemoved += w => DesktopApplicationWindowRemoved?.Invoke(w);
            lock (_applicationsLock)
            {
                _desktopApplications.Add(application);
            }
            application.Refresh();
            return application;
        }

        internal void RemoveDesktopApplication(DesktopApplication application)
        {
            lock (_applicationsLock)
            {
                _desktopApplications.Remove(application);
            }
        }

        internal void RemoveApplication(WpfApplication application)
        {
            lock (_applicationsLock)
            {
                _applications.Remove(application);
                if (_activeApplication == application)
                {
                    _activeApplication = _applications.LastOrDefault();
                }
            }
        }

        internal void OnWpfWindowConnected(WpfWindow window)
        {
            WpfWindowConnected?.Invoke(this, new GenericEventArgs<WpfWindow>(window));
        }

        internal void OnWpfWindowDisconnected(WpfWindow window)
        {
            if (_activeWpfWindow == window)
            {
                _activeWpfWindow = null;
            }
            WpfWindowDisconnected?.Invoke(this, new GenericEventArgs<WpfWindow>(window));
        }

        /// <summary>
        /// The thread that UI Automation searches of the desktop windows run on (made on first use).
        /// </summary>
        internal Dispatcher EnsureWindowMonitoringDispatcher()
        {
            lock (_applicationsLock)
            {
                if (_windowMonitoringDispatcher == null)
                {
                    _windowMonitoringDispatcher = DispatcherFactory.CreateDispatcher("Desktop window monitoring", System.Threading.ApartmentState.MTA);
                }
                return _windowMonitoringDispatcher;
            }
        }

        /// <summary>
        /// The mappings the user set for a control type (by its wrapper class) override the
        /// control's own.
        /// </summary>
        public MappingsCollection GetGlobalMappings(Type controlType)
        {
            lock (_globalMappings)
            {
                MappingsCollection mappings;
                if (!_globalMappings.TryGetValue(controlType, out mappings))
                {
                    mappings = new MappingsCollection();
                    _globalMappings[controlType] = mappings;
                }
                return mappings;
            }
        }

        internal static void MergeGlobalMappings(MappingsCollection mappings, Type controlType)
        {
            Manager manager = Current;
            if (manager == null)
            {
                return;
            }
            MappingsCollection global = manager.GetGlobalMappings(controlType);
            foreach (string key in global.Keys.ToList())
            {
                mappings.Add(key, global.Get(key));
            }
        }

        /// <summary>
        /// Detaches from the applications (Dispose); they keep running.
        /// </summary>
        private void DisposeApplications()
        {
            foreach (WpfApplication application in Applications)
            {
                try
                {
                    application.Detach();
                }
                catch (Exception ex)
                {
                    TraceInfo.Uncategorized.WriteException(ex, "Detaching application " + application.Pid);
                }
            }
            foreach (DesktopApplication application in DesktopApplications)
            {
                try
                {
                    application.Detach();
                }
                catch (Exception ex)
                {
                    TraceInfo.Uncategorized.WriteException(ex, "Detaching desktop application");
                }
            }
            if (_windowMonitoringDispatcher != null)
            {
                _windowMonitoringDispatcher.InvokeShutdown();
            }
        }
    }
}
