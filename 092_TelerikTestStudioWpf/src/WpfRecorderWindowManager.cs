using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.Wpf;

namespace Telerik.TestStudio.Wpf
{
    /// <summary>
    /// The host's recorder of WPF applications, kept by the orchestrator under TestType.Wpf (WpfPkg.CreateRecorderWindowManager
    /// makes it). No file of the first commit holds it; written from its callers (the ribbon tab, the tool bar, the
    /// application dialog, 009's RecordersController, find dialogs and element explorer). One framework Manager launches
    /// or connects to the application (its windows get the in-process agent); the WPF recorder (011's
    /// WpfRemotedRecorderEntryPoint) is then loaded into the application's main window by the native connector, with
    /// "window:process:host" to connect back to this host. Launching and connecting run on a thread of their own and end
    /// in the callback: the connected window, or null and the error.
    /// </summary>
    internal class WpfRecorderWindowManager : IWpfRecorderWindowManager
    {
        /// <summary>
        /// The title of the recorder's window that 011's recorder puts into the application's window (the package's
        /// RecorderEmbeddedWindowTitle).
        /// </summary>
        internal const string EmbeddedWindowTitle = "ArtOfTest.WebAii.Design.RemoteRecorder";
        private const string RecorderAssembly = "ArtOfTest.WebAii.Design.RemoteRecorder";
        private const string RecorderEntryPoint = "ArtOfTest.WebAii.Design.RemoteRecorder.WpfRemotedRecorderEntryPoint";
        private const string DebugHostEntryPoint = "ArtOfTest.WebAii.Design.RemoteRecorder.ProxyRecordingHostEntryPoint";

        private readonly Manager _manager;
        private WpfWindow _activeRecorder;
        private string _activePath;

        public WpfRecorderWindowManager()
        {
            _manager = new Manager(new Settings { CreateLogFile = false, UnexpectedDialogAction = UnexpectedDialogAction.DoNotHandle });
            _manager.Start();
        }

        public Manager Manager
        {
            get { return _manager; }
        }

        /// <summary>
        /// The window the recorder was connected to last, while it is connected.
        /// </summary>
        public WpfWindow ActiveRecorder
        {
            get
            {
                WpfWindow window = _activeRecorder;
                return window != null && window.IsConnected ? window : null;
            }
        }

        public bool IsActive
        {
            get { return ActiveRecorder != null; }
        }

        public INodeData ActiveNode
        {
            get { return IsActive ? new WpfAppNode(_activePath) : null; }
        }

        public IAutomationHost GetActiveRecorderOrNull()
        {
            return ActiveRecorder;
        }

        /// <summary>
        /// A WPF application has no browser.
        /// </summary>
        public Browser GetActiveBrowserOrNull()
        {
            return null;
        }

        /// <summary>
        /// The processes with a main window (with a filter, those of that executable), each with whether the recorder's
        /// window is in its main window.
        /// </summary>
        public Dictionary<object, bool> GetRunningApplicationInstances(object filter)
        {
            string path = filter as string;
            Dictionary<object, bool> instances = new Dictionary<object, bool>();
            foreach (Process process in Process.GetProcesses())
            {
                string fullPath = process.MainWindowHandle == IntPtr.Zero ? null : ExecutablePath(process);
                if (fullPath == null || (path != null && !string.Equals(fullPath, path, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }

                ProcessViewModel model = new ProcessViewModel
                {
                    ProcessID = process.Id,
                    FullPath = fullPath,
                    DisplayText = string.Format("{0} ({1})", process.MainWindowTitle, process.Id)
                };
                instances.Add(model, WindowManager.FindWindowRecursively(process.MainWindowHandle, EmbeddedWindowTitle, false, 0) != null);
            }
            return instances;
        }

        /// <summary>
        /// Connects the framework to the running application of the parameters' process id (unless it already is) and
        /// the recorder to its main window.
        /// </summary>
        public void AttachRecorder(RecorderParameters parameters)
        {
            ConnectAsync(parameters.Callback, delegate
            {
                Process process = Process.GetProcessById(parameters.ProcessId);
                WpfApplication application = _manager.Applications.FirstOrDefault(a => a.Pid == process.Id) ?? _manager.ConnectToApplication(process);
                return ConnectRecorder(application, ExecutablePath(process), false);
            });
        }

        /// <summary>
        /// Launches the application (the arguments: its executable's path) through the framework and connects the
        /// recorder to it; in Debug mode the recorder's debugging host is loaded first, which shows the recorder's trace.
        /// </summary>
        public void LaunchNewRecorder(Action<IAutomationHost, string> callback, FloatingUIMode mode, BrowserType browserType, string arguments)
        {
            ConnectAsync(callback, delegate
            {
                return ConnectRecorder(_manager.LaunchNewApplication(arguments), arguments, mode == FloatingUIMode.Debug);
            });
        }

        /// <summary>
        /// The connected recorder's window, else a new launch of the application. A WPF application isn't tiled beside
        /// the host.
        /// </summary>
        public void EnsureActiveRecorder(Action<IAutomationHost, string> callback, string arguments, bool tileRecorder = false)
        {
            WpfWindow window = ActiveRecorder;
            if (window == null)
            {
                LaunchNewRecorder(callback, FloatingUIMode.Normal, BrowserType.NativeApp, arguments);
            }
            else if (callback != null)
            {
                callback(window, string.Empty);
            }
        }

        public void EnsureMinimized()
        {
            WpfWindow window = ActiveRecorder;
            if (window != null)
            {
                window.Window.Minimize();
            }
        }

        /// <summary>
        /// A WPF application has no address to go to.
        /// </summary>
        public void NavigateAsync(string url, bool giveFocus, Action callback)
        {
            throw new NotSupportedException("A WPF application can't be navigated to an address.");
        }

        private static void ConnectAsync(Action<IAutomationHost, string> callback, Func<WpfWindow> connect)
        {
            Thread thread = new Thread(() =>
            {
                WpfWindow window = null;
                string error = string.Empty;
                try
                {
                    window = connect();
                }
                catch (Exception e)
                {
                    error = e.ToString();
                }

                if (callback != null)
                {
                    callback(window, error);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Loads the recorder into the application's main window unless its window is there already; the window becomes
        /// the framework's active one.
        /// </summary>
        private WpfWindow ConnectRecorder(WpfApplication application, string path, bool debugMode)
        {
            WpfWindow window = application.MainWindow;
            IntPtr handle = window.Window.Handle;
            if (WindowManager.FindWindowRecursively(handle, EmbeddedWindowTitle, false, 0) == null)
            {
                string recorder = Assembly.Load(RecorderAssembly).Location;
                string connect = string.Format("{0}:{1}:{2}", handle.ToInt32(), application.Pid, Process.GetCurrentProcess().Id);
                if (debugMode)
                {
                    WindowManager.LoadAgent(handle, recorder, DebugHostEntryPoint, "Connect", connect);
                }
                WindowManager.LoadAgent(handle, recorder, RecorderEntryPoint, "Connect", connect);
            }

            _manager.SetActiveWpfWindow(window);
            _activePath = path;
            _activeRecorder = window;
            return window;
        }

        /// <summary>
        /// The executable of a process, null when it can't be read (a process of another user or bitness).
        /// </summary>
        private static string ExecutablePath(Process process)
        {
            try
            {
                return process.MainModule.FileName;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
