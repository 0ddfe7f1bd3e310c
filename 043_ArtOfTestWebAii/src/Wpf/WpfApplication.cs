using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;

namespace ArtOfTest.WebAii.Wpf
{
    /// <summary>
    /// A WPF application under test (Manager.LaunchNewApplication / ConnectToApplication). Each of
    /// its top-level windows gets the in-process agent (ArtOfTest.WpfExtension.dll) loaded by the
    /// native connector; the agent calls back on this application's pipe, and the window then
    /// joins Windows as a WpfWindow that serves its visual tree.
    /// </summary>
    public class WpfApplication
    {
        /// <summary>
        /// The in-process agent: its assembly, and the entry point the connector calls with
        /// "hwnd:pipeName:parentPid".
        /// </summary>
        internal const string AgentAssemblyFileName = "ArtOfTest.WpfExtension.dll";
        internal const string AgentEntryType = "Telerik.TestingFramework.WpfExtension.WpfCommunicationEntryPoint";
        internal const string AgentEntryMethod = "Connect";

        private readonly Manager _manager;
        private readonly Process _process;
        private readonly string _pipeName;
        private readonly List<WpfWindow> _windows = new List<WpfWindow>();
        private readonly HashSet<IntPtr> _attached = new HashSet<IntPtr>();
        private readonly object _sync = new object();
        private volatile bool _listening;
        private Thread _listener;

        private readonly string _startId;

        internal WpfApplication(Manager manager, Process process, string startId)
        {
            _manager = manager;
            _process = process;
            _startId = startId;
            _pipeName = "ArtOfTest.WpfApplication." + process.Id + "." + Guid.NewGuid().ToString("N");
            _listening = true;
            _listener = new Thread(Listen);
            _listener.IsBackground = true;
            _listener.Name = "WpfApplication listener " + process.Id;
            _listener.Start();
        }

        public Manager Manager
        {
            get { return _manager; }
        }

        public Process Process
        {
            get { return _process; }
        }

        public int Pid
        {
            get { return _process.Id; }
        }

        /// <summary>
        /// The application's executable.
        /// </summary>
        public string AppFileName
        {
            get { return _process.StartInfo.FileName; }
        }

        /// <summary>
        /// The name of the pipe the windows' agents connect to.
        /// </summary>
        internal string PipeName
        {
            get { return _pipeName; }
        }

        /// <summary>
        /// The windows connected so far, in the order they connected.
        /// </summary>
        public ReadOnlyCollection<WpfWindow> Windows
        {
            get
            {
                lock (_sync)
                {
                    return new ReadOnlyCollection<WpfWindow>(_windows.ToList());
                }
            }
        }

        /// <summary>
        /// The first window that connected; null before any did.
        /// </summary>
        public WpfWindow MainWindow
        {
            get { return Windows.FirstOrDefault(); }
        }

        public WpfWindow WaitForWindow(string caption)
        {
            return WaitForWindow(caption, _manager.Settings.ClientReadyTimeout);
        }

        /// <summary>
        /// Connects the application's new top-level windows and waits until one with the caption
        /// has connected; throws TimeoutException after timeout milliseconds.
        /// </summary>
        public WpfWindow WaitForWindow(string caption, int timeout)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                ConnectNewWindows();
                WpfWindow window = Windows.FirstOrDefault(w => string.Equals(w.Caption, caption, StringComparison.Ordinal));
                if (window != null)
                {
                    return window;
                }
                if (watch.ElapsedMilliseconds > timeout || _process.HasExited)
                {
                    throw new TimeoutException(string.Format("The window '{0}' of the application '{1}' did not connect within {2} ms.", caption, AppFileName, timeout));
                }
                Thread.Sleep(250);
            }
        }

        /// <summary>
        /// Has the connector load the agent into each visible top-level window of the process
        /// that has none yet.
        /// </summary>
        internal void ConnectNewWindows()
        {
            WindowManager windows = new WindowManager();
            windows.VisibleWindowsOnly = true;
            windows.GetWindows(_process);
            foreach (Window window in windows.Items)
            {
                ConnectWindow(window.Handle);
            }
        }

        /// <summary>
        /// Has the connector load the agent into the window unless it has one already (a window
        /// that ConnectNewWindows found, or one that a connected window's agent reported as new).
        /// </summary>
        internal void ConnectWindow(IntPtr handle)
        {
            lock (_sync)
            {
                if (!_attached.Add(handle))
                {
                    return;
                }
            }
            string connectString = string.Format("{0}:{1}:{2}", handle.ToInt64(), _pipeName, _startId);
            string agent = Path.Combine(Path.GetDirectoryName(typeof(WpfApplication).Assembly.Location), AgentAssemblyFileName);
            TraceInfo.Framework.WriteLine("Loading the WPF agent into window {0} of process {1}.", handle, _process.Id);
            WindowManager.LoadAgent(handle, agent, AgentEntryType, AgentEntryMethod, connectString);
        }

        /// <summary>
        /// Accepts the agents' connections: each first says who it is (its window handle), then
        /// answers commands.
        /// </summary>
        private void Listen()
        {
            while (_listening)
            {
                NamedPipeServerStream pipe = null;
                try
                {
                    pipe = new NamedPipeServerStream(_pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Message);
                }
                catch (Exception e)
                {
                    // No pipe can be offered (e.g. message pipes on a platform without them): no
                    // window can connect.
                    TraceInfo.Error.ReportException(e, "WPF application listener");
                    _listening = false;
                    return;
                }
                try
                {
                    pipe.WaitForConnection();
                    if (!_listening)
                    {
                        pipe.Dispose();
                        return;
                    }
                    var hello = PipeCommunication.ReadCommandFromPipe<PipeCommand<ClientConnectParams>>(pipe);
                    if (hello == null)
                    {
                        pipe.Dispose();
                        continue;
                    }
                    AddWindow(new WpfConnection(pipe, hello.Command));
                }
                catch (Exception e)
                {
                    pipe.Dispose();
                    if (_listening)
                    {
                        TraceInfo.Error.ReportException(e, "WPF application listener");
                    }
                }
            }
        }

        private void AddWindow(WpfConnection connection)
        {
            connection.NewWindowReported += report => ConnectWindow(report.Hwnd);
            WpfWindow window = new WpfWindow(this, connection);
            lock (_sync)
            {
                _windows.Add(window);
            }
            _manager.OnWpfWindowConnected(window);
        }

        internal void RemoveWindow(WpfWindow window)
        {
            bool removed;
            lock (_sync)
            {
                removed = _windows.Remove(window);
            }
            if (removed)
            {
                _manager.OnWpfWindowDisconnected(window);
            }
        }

        /// <summary>
        /// Whether detaching closes the application (Quit) instead of leaving it running: set for
        /// an application the execution engine attached to for a run.
        /// </summary>
        public bool QuitOnDetach { get; set; }

        /// <summary>
        /// Disconnects the agents and leaves the application running (unless QuitOnDetach is set:
        /// then it is closed).
        /// </summary>
        public void Detach()
        {
            if (QuitOnDetach)
            {
                Quit();
                return;
            }
            foreach (WpfWindow window in Windows)
            {
                window.SendNativeCommand(WpfCommandType.DetachApp);
                RemoveWindow(window);
            }
            StopListening();
            _manager.RemoveApplication(this);
        }

        /// <summary>
        /// Closes the application: its windows are asked to close, and a process still running
        /// after that is ended.
        /// </summary>
        public void Quit()
        {
            foreach (WpfWindow window in Windows)
            {
                window.SendNativeCommand(WpfCommandType.QuitApp);
                RemoveWindow(window);
            }
            StopListening();
            if (!_process.HasExited && !_process.WaitForExit(_manager.Settings.ClientReadyTimeout))
            {
                _process.Kill();
            }
            _manager.RemoveApplication(this);
        }

        private void StopListening()
        {
            if (!_listening)
            {
                return;
            }
            _listening = false;
            // A last connection wakes the listener from WaitForConnection so it can end.
            try
            {
                using (var wake = new NamedPipeClientStream(".", _pipeName))
                {
                    wake.Connect(1000);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
