using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Automation;
using System.Windows.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.Win32.Dialogs.DialogListeners;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchProviders;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// Watches the manager's browsers for dialogs and hands each one to the first added dialog
    /// handler that recognises it. A DevTools-managed browser reports its JavaScript dialogs
    /// through a CDPDialogListener; a Chrome window is searched through its UI-automation tree and
    /// any other browser's dialogs among the top-level windows (both need Windows). A dialog that
    /// no handler recognises is dealt with by Settings.UnexpectedDialogAction.
    /// </summary>
    public class DialogMonitor
    {
        private readonly Manager _manager;
        private readonly List<IDialog> _dialogs = new List<IDialog>();
        /// <summary>
        /// The dialogs added through batches: those of the outermost test, then those of the tests
        /// and logical steps it runs inside it (nested).
        /// </summary>
        private readonly List<IDialog> _batchDialogs = new List<IDialog>();
        private readonly object _sync = new object();
        private readonly Dictionary<Browser, BaseDialogListener> _listeners = new Dictionary<Browser, BaseDialogListener>();
        private ChromeDialogListener _chromeListener;
        private Thread _thread;
        private Dispatcher _dispatcher;
        private DispatcherTimer _browserTimer;
        private bool _isMonitoring;

        public DialogMonitor(Manager manager)
        {
            _manager = manager;
        }

        /// <summary>
        /// The dialog handlers added, in the order they are tried.
        /// </summary>
        public ReadOnlyCollection<IDialog> Dialogs
        {
            get
            {
                lock (_sync)
                {
                    return new ReadOnlyCollection<IDialog>(_dialogs.ToArray());
                }
            }
        }

        public bool IsMonitoring
        {
            get { return _isMonitoring; }
        }

        /// <summary>
        /// The file of the dialog-match plug-in, looked for beside this assembly.
        /// </summary>
        internal const string DialogMatchesAssemblyFileName = "Telerik.TestStudio.DialogMatches.dll";

        private IDialogMatchProvider _dialogMatchProvider;
        private bool _dialogMatchProviderLoaded;

        /// <summary>
        /// Recognises each browser's dialogs in its UI-automation tree; handed to every dialog added.
        /// Unless one is set, it is the provider of the dialog-match plug-in (null when the plug-in
        /// is not beside this assembly).
        /// </summary>
        public IDialogMatchProvider DialogMatchProvider
        {
            get
            {
                if (_dialogMatchProvider == null && !_dialogMatchProviderLoaded)
                {
                    _dialogMatchProviderLoaded = true;
                    // The code base is the assembly's own folder, also when it runs from a shadow copy.
                    _dialogMatchProvider = LoadDialogMatchProvider(Path.GetDirectoryName(new Uri(typeof(DialogMonitor).Assembly.CodeBase).LocalPath));
                }
                return _dialogMatchProvider;
            }
            set { _dialogMatchProvider = value; }
        }

        /// <summary>
        /// Creates the provider of the dialog-match plug-in in the folder and initializes it for the
        /// newest browser versions (-1) and this Windows build; null when there is no plug-in.
        /// </summary>
        internal static IDialogMatchProvider LoadDialogMatchProvider(string folder)
        {
            string path = Path.Combine(folder, DialogMatchesAssemblyFileName);
            if (!File.Exists(path))
            {
                return null;
            }
            try
            {
                foreach (Type type in Assembly.LoadFrom(path).GetTypes())
                {
                    if (!type.IsAbstract && typeof(IDialogMatchProvider).IsAssignableFrom(type))
                    {
                        IDialogMatchProvider provider = (IDialogMatchProvider)Activator.CreateInstance(type, true);
                        provider.Initialize(new DialogBrowserVersionInformation(RegistryConstants.WindowsBuildVersion));
                        return provider;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Uncategorized.WriteException(ex, "Loading the dialog matches from " + path);
            }
            return null;
        }

        /// <summary>
        /// Browser versions unknown (-1: the plug-in picks its newest matches).
        /// </summary>
        private sealed class DialogBrowserVersionInformation : IDialogBrowserVersionInformation
        {
            private readonly int _windowsBuildVersion;

            public DialogBrowserVersionInformation(int windowsBuildVersion)
            {
                _windowsBuildVersion = windowsBuildVersion;
            }

            public int ChromeMajorVersion { get { return -1; } }
            public int FirefoxMajorVersion { get { return -1; } }
            public int EdgeChromiumMajorVersion { get { return -1; } }
            public int WindowsBuildVersion { get { return _windowsBuildVersion; } }
        }

        public void AddDialog(IDialog dialog)
        {
            if (dialog == null)
            {
                throw new ArgumentNullException("dialog");
            }
            BaseDialog baseDialog = dialog as BaseDialog;
            if (baseDialog != null)
            {
                if (baseDialog.DialogMatchProvider == null)
                {
                    baseDialog.DialogMatchProvider = DialogMatchProvider;
                }
                baseDialog.ResetWait();
            }
            lock (_sync)
            {
                if (!_dialogs.Contains(dialog))
                {
                    _dialogs.Add(dialog);
                }
            }
        }

        public void RemoveDialog(IDialog dialog)
        {
            lock (_sync)
            {
                _dialogs.Remove(dialog);
            }
        }

        /// <summary>
        /// Adds the dialogs of the dialog handler steps of a test. The batches of the outermost test
        /// replace the batch dialogs added before; nested ones (a test run as a step, a logical
        /// step) are added to those of the test around them.
        /// </summary>
        public void AddDialogBatches(IEnumerable<DialogBatch> batches, bool nested)
        {
            if (!nested)
            {
                RemoveAllBatchDialogs();
            }
            foreach (DialogBatch batch in batches)
            {
                foreach (IDialog dialog in batch.Dialogs)
                {
                    AddDialog(dialog);
                    lock (_sync)
                    {
                        _batchDialogs.Add(dialog);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the dialogs added through batches; those added one by one (AddDialog) stay.
        /// </summary>
        public void RemoveAllBatchDialogs()
        {
            lock (_sync)
            {
                foreach (IDialog dialog in _batchDialogs)
                {
                    _dialogs.Remove(dialog);
                }
                _batchDialogs.Clear();
            }
        }

        /// <summary>
        /// Starts watching, on a thread of its own whose dispatcher runs the listeners' timers (made
        /// once, and kept for later starts).
        /// </summary>
        public void Start()
        {
            if (_isMonitoring)
            {
                return;
            }

            if (_thread == null)
            {
                using (ManualResetEvent started = new ManualResetEvent(false))
                {
                    _thread = new Thread(() =>
                    {
                        _dispatcher = Dispatcher.CurrentDispatcher;
                        _browserTimer = new DispatcherTimer(DispatcherPriority.Normal, _dispatcher);
                        _browserTimer.Interval = TimeSpan.FromMilliseconds(300);
                        _browserTimer.Tick += new EventHandler(FollowBrowsers);
                        started.Set();
                        Dispatcher.Run();
                    });
                    _thread.Name = "DialogMonitor";
                    _thread.IsBackground = true;
                    _thread.SetApartmentState(ApartmentState.STA);
                    _thread.Start();
                    started.WaitOne();
                }
            }
            _isMonitoring = true;
            RunOnMonitorThread(() =>
            {
                FollowBrowsers(null, EventArgs.Empty);
                _browserTimer.Start();
            });
        }

        /// <summary>
        /// Stops the listeners; the added dialogs stay.
        /// </summary>
        public void Stop()
        {
            if (!_isMonitoring)
            {
                return;
            }
            _isMonitoring = false;

            RunOnMonitorThread(() =>
            {
                _browserTimer.Stop();
                foreach (BaseDialogListener listener in _listeners.Values)
                {
                    listener.Dispose();
                }
                _listeners.Clear();
                if (_chromeListener != null)
                {
                    _chromeListener.Dispose();
                    _chromeListener = null;
                }
            });
        }

        /// <summary>
        /// Runs the action on the monitor's thread and waits for it (posted and awaited, since
        /// Mono's Dispatcher.Invoke from another thread never returns).
        /// </summary>
        private void RunOnMonitorThread(Action action)
        {
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                _dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    try
                    {
                        action();
                    }
                    finally
                    {
                        done.Set();
                    }
                }));
                done.WaitOne();
            }
        }

        /// <summary>
        /// Gives each DevTools-managed browser a listener (and drops those of closed browsers);
        /// the browsers that are windows get their dialogs looked for among the windows.
        /// </summary>
        private void FollowBrowsers(object sender, EventArgs e)
        {
            if (!_isMonitoring)
            {
                return;
            }

            ReadOnlyCollection<Browser> browsers = _manager.Browsers;
            foreach (Browser gone in new List<Browser>(_listeners.Keys))
            {
                if (!browsers.Contains(gone))
                {
                    _listeners[gone].Dispose();
                    _listeners.Remove(gone);
                }
            }

            foreach (Browser browser in browsers)
            {
                if (browser.IsCDPManaged)
                {
                    if (!_listeners.ContainsKey(browser))
                    {
                        CDPDialogListener listener = new CDPDialogListener(browser.BrowserType, _dispatcher, browser);
                        listener.CDPDialogDetected += OnCDPDialogDetected;
                        _listeners.Add(browser, listener);
                    }
                }
                else if (browser.BrowserType == BrowserType.Chrome)
                {
                    if (_chromeListener == null)
                    {
                        _chromeListener = new ChromeDialogListener(_dispatcher);
                        _chromeListener.ChromeDialogDetected += OnUIAutomationDialogDetected;
                    }
                }
                else if (browser.Window != null)
                {
                    CheckDialogWindows(browser);
                }
            }

            CheckApplicationDialogWindows();
        }

        /// <summary>
        /// Offers the top-level windows of an application's process to the dialogs of that
        /// application (BaseDialog.ParentProcessId).
        /// </summary>
        private void CheckApplicationDialogWindows()
        {
            // Each process's windows are listed once a check, however many of its dialogs there are.
            Dictionary<int, WindowCollection> windowsOfProcess = new Dictionary<int, WindowCollection>();
            foreach (IDialog dialog in Dialogs)
            {
                BaseDialog baseDialog = dialog as BaseDialog;
                if (baseDialog == null || baseDialog.ParentBrowser != null || baseDialog.ParentProcessId == 0)
                {
                    continue;
                }
                try
                {
                    WindowCollection windows;
                    if (!windowsOfProcess.TryGetValue(baseDialog.ParentProcessId, out windows))
                    {
                        WindowManager manager = new WindowManager();
                        manager.GetWindows(System.Diagnostics.Process.GetProcessById(baseDialog.ParentProcessId));
                        windows = manager.Items;
                        windowsOfProcess.Add(baseDialog.ParentProcessId, windows);
                    }
                    if (dialog.IsDialogActive(windows))
                    {
                        HandleDialog(dialog);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    TraceInfo.Uncategorized.WriteException(ex, "Looking for dialog windows of process " + baseDialog.ParentProcessId);
                }
            }
        }

        /// <summary>
        /// A dialog that a DevTools-managed browser reported: the first handler that matches its
        /// type handles it.
        /// </summary>
        private void OnCDPDialogDetected(CDPDialogType dialogType, Browser browser)
        {
            foreach (IDialog dialog in Dialogs)
            {
                BaseDialog baseDialog = dialog as BaseDialog;
                if (baseDialog != null && baseDialog.ParentBrowser == browser && baseDialog.MatchesCDPDialogType(dialogType, browser))
                {
                    HandleDialog(baseDialog);
                    return;
                }
            }

            // Nobody handles it: by the unexpected-dialog setting it is dismissed, or left open.
            UnexpectedDialogAction action = _manager.Settings.UnexpectedDialogAction;
            if (action == UnexpectedDialogAction.DoNotHandle)
            {
                return;
            }
            new HeadlessConfirmHandlePerformer(browser, DialogButton.CANCEL, dialogType).Perform();
            string message = string.Format("Unexpected dialog ({0}) in browser '{1}' was dismissed.", dialogType, browser.ClientId);
            _manager.Log.WriteLine(action == UnexpectedDialogAction.HandleAndFailTest ? LogType.Error : LogType.Information, message);
            if (action == UnexpectedDialogAction.HandleAndFailTest)
            {
                _manager.ErrorSnapshot = browser.Capture();
                _manager.ErrorStatus = message;
            }
        }

        /// <summary>
        /// A dialog element that a browser window's UI-automation tree shows.
        /// </summary>
        private void OnUIAutomationDialogDetected(AutomationElement element)
        {
            foreach (IDialog dialog in Dialogs)
            {
                BaseDialog baseDialog = dialog as BaseDialog;
                if (baseDialog != null && baseDialog.MatchesUIAutomationElement(element))
                {
                    HandleDialog(baseDialog);
                    return;
                }
            }
        }

        /// <summary>
        /// Offers the top-level windows of the browser's process to the dialogs of that browser.
        /// </summary>
        private void CheckDialogWindows(Browser browser)
        {
            try
            {
                WindowManager windows = new WindowManager();
                windows.GetWindows();
                foreach (IDialog dialog in Dialogs)
                {
                    BaseDialog baseDialog = dialog as BaseDialog;
                    if (baseDialog != null && baseDialog.ParentBrowser != browser)
                    {
                        continue;
                    }
                    if (dialog.IsDialogActive(windows.Items))
                    {
                        HandleDialog(dialog);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Uncategorized.WriteException(ex, "Looking for dialog windows");
            }
        }

        private void HandleDialog(IDialog dialog)
        {
            try
            {
                dialog.CurrentState = DialogCurrentState.NotActive;
                dialog.Handle();
            }
            catch (Exception ex)
            {
                dialog.CurrentState = DialogCurrentState.InError;
                dialog.ErrorText = ex.Message;
            }
            BaseDialog baseDialog = dialog as BaseDialog;
            if (baseDialog != null)
            {
                baseDialog.OnHandled();
            }
            else if (dialog.CurrentState == DialogCurrentState.Handled)
            {
                dialog.HandleCount++;
            }
        }
    }
}
