using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.TestAttributes;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// The entry point of a test: holds the Settings, the Log, the Desktop input, and the
    /// browsers that connected, one of them active. Start() makes it the Current manager;
    /// Dispose() closes its browsers and log.
    /// </summary>
    public partial class Manager : IDisposable
    {
        /// <summary>
        /// The configuration section that holds the settings (see SettingsConfigSectionHandler).
        /// </summary>
        internal const string SettingsSectionName = "WebAii.Settings";

        private static Manager s_current;

        private readonly Settings _settings;
        private readonly List<Browser> _browsers = new List<Browser>();
        private readonly object _browsersLock = new object();
        private readonly List<FindAttribute> _findAttributes = new List<FindAttribute>();
        private readonly List<FindParamAttribute> _findParamAttributes = new List<FindParamAttribute>();
        private Browser _activeBrowser;
        private Log _log;
        private Desktop _desktop;
        private ElementFinder _elements;
        private bool _started;
        private bool _disposed;
        private bool _trackNewBrowsers;
        private readonly List<Browser> _trackedBrowsers = new List<Browser>();

        /// <summary>
        /// Settings read from the configuration file's WebAii.Settings section (defaults when the
        /// section is absent).
        /// </summary>
        public Manager()
            : this(true)
        {
        }

        /// <summary>
        /// With readSettingsFromConfig the settings come from the configuration file's
        /// WebAii.Settings section; without it they are the defaults.
        /// </summary>
        public Manager(bool readSettingsFromConfig)
            : this(readSettingsFromConfig ? ReadConfigSettings() : DefaultSettings())
        {
        }

        public Manager(Settings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }
            settings.Validate();
            _settings = settings;
        }

        #region Current and lifetime

        /// <summary>
        /// The manager last started and not yet disposed.
        /// </summary>
        public static Manager Current
        {
            get { return s_current; }
        }

        public Settings Settings
        {
            get { return _settings; }
        }

        public bool IsStarted
        {
            get { return _started; }
        }

        public bool Disposed
        {
            get { return _disposed; }
        }

        /// <summary>
        /// Opens the log and makes this the Current manager.
        /// </summary>
        public void Start()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Manager");
            }
            if (_started)
            {
                return;
            }

            _log = new Log(_settings.LogLocation, "WebAiiLog", _settings.CreateLogFile);
            _desktop = new Desktop(this);
            _started = true;
            s_current = this;
            _log.WriteLine(LogType.Information, "Manager started.");
        }

        /// <summary>
        /// Closes the browsers this manager holds and its log; Current is cleared when it was
        /// this manager.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;

            DisposeApplications();

            foreach (Browser browser in Browsers)
            {
                try
                {
                    browser.Close();
                }
                catch (Exception ex)
                {
                    TraceInfo.Uncategorized.WriteException(ex, "Closing browser " + browser.ClientId);
                }
            }

            lock (_browsersLock)
            {
                _browsers.Clear();
                _activeBrowser = null;
            }

            if (_http != null)
            {
                _http.Stop();
            }

            if (_log != null)
            {
                _log.Dispose();
            }

            if (s_current == this)
            {
                s_current = null;
            }
            _started = false;
        }

        private static Settings ReadConfigSettings()
        {
            SettingsConfigSectionHandler section = (SettingsConfigSectionHandler)ConfigurationManager.GetSection(SettingsSectionName);
            return section == null ? DefaultSettings() : new Settings(section);
        }

        private static Settings DefaultSettings()
        {
            Settings settings = new Settings();
            settings.Reset();
            return settings;
        }

        private void EnsureStarted()
        {
            if (!_started)
            {
                throw new InvalidOperationException("The Manager is not started. Call Start() first.");
            }
        }

        #endregion

        #region Services

        public Log Log
        {
            get
            {
                EnsureStarted();
                return _log;
            }
        }

        /// <summary>
        /// Why the running test is to fail although no step failed (an unexpected dialog dismissed
        /// under UnexpectedDialogAction.HandleAndFailTest); empty or null while nothing happened.
        /// The execution engine fails the next step with it and clears it.
        /// </summary>
        public string ErrorStatus { get; set; }

        /// <summary>
        /// The browser's image when ErrorStatus was set (null when none could be taken).
        /// </summary>
        public System.Drawing.Bitmap ErrorSnapshot { get; set; }

        /// <summary>
        /// Set by the execution engine when the run is one the designer started (a quick run,
        /// run to or from a step) rather than a run of the whole test.
        /// </summary>
        public bool IsDesignTimeExecution { get; set; }

        private readonly string _pipeName = "ArtOfTest.WebAii.Manager." + Process.GetCurrentProcess().Id + "." + Guid.NewGuid().ToString("N");

        /// <summary>
        /// The name of this manager's pipe, which the code loaded into a browser (the Internet
        /// Explorer add-on) is given to connect back on; one for each manager.
        /// </summary>
        public string PipeName
        {
            get { return _pipeName; }
        }

        public Desktop Desktop
        {
            get
            {
                EnsureStarted();
                return _desktop;
            }
        }

        /// <summary>
        /// Finds the elements that the test's [Find]/[FindParam] attributes name.
        /// </summary>
        public ElementFinder Elements
        {
            get
            {
                if (_elements == null)
                {
                    _elements = new ElementFinder(this);
                }
                return _elements;
            }
        }

        internal IList<FindAttribute> FindAttributes
        {
            get { return _findAttributes; }
        }

        internal IList<FindParamAttribute> FindParamAttributes
        {
            get { return _findParamAttributes; }
        }

        /// <summary>
        /// Takes the find attributes of the test method (replacing those of the last method).
        /// </summary>
        public void SetMethodCustomAttributes(object[] attributes)
        {
            _findAttributes.RemoveAll(a => !a.IsGlobal);
            _findParamAttributes.RemoveAll(a => !a.IsGlobal);
            AddFindAttributes(attributes, false);
        }

        /// <summary>
        /// Takes the find attributes of the test class, kept for all its methods.
        /// </summary>
        public void SetGlobalCustomAttributes(object[] attributes)
        {
            _findAttributes.RemoveAll(a => a.IsGlobal);
            _findParamAttributes.RemoveAll(a => a.IsGlobal);
            AddFindAttributes(attributes, true);
        }

        private void AddFindAttributes(object[] attributes, bool global)
        {
            foreach (object o in attributes ?? new object[0])
            {
                FindAttribute fa = o as FindAttribute;
                if (fa != null)
                {
                    fa.IsGlobal = global;
                    _findAttributes.Add(fa);
                }
                FindParamAttribute fpa = o as FindParamAttribute;
                if (fpa != null)
                {
                    fpa.IsGlobal = global;
                    _findParamAttributes.Add(fpa);
                }
            }
            _elements = null;
        }

        #endregion

        #region Browsers

        /// <summary>
        /// Raised when a browser connects to this manager.
        /// </summary>
        public event EventHandler<GenericEventArgs<Browser>> BrowserAdded;

        /// <summary>
        /// Raised when a browser is closed or disconnects.
        /// </summary>
        public event EventHandler<GenericEventArgs<Browser>> BrowserRemoved;

        /// <summary>
        /// The connected browsers, in the order they connected.
        /// </summary>
        public ReadOnlyCollection<Browser> Browsers
        {
            get
            {
                lock (_browsersLock)
                {
                    return new List<Browser>(_browsers).AsReadOnly();
                }
            }
        }

        /// <summary>
        /// The browser the test works with: the last one connected, unless set.
        /// </summary>
        public Browser ActiveBrowser
        {
            get
            {
                lock (_browsersLock)
                {
                    return _activeBrowser;
                }
            }
        }

        public void SetActiveBrowser(Browser browser)
        {
            lock (_browsersLock)
            {
                if (browser != null && !_browsers.Contains(browser))
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Browser '{0}' is not managed by this Manager.", browser.ClientId));
                }
                _activeBrowser = browser;
            }
        }

        /// <summary>
        /// The command processor that starts browser sessions (the DevTools connection for the
        /// Chromium browsers); null when no browser can be launched in this build.
        /// </summary>
        internal ICommandProcessor CommandProcessor { get; set; } = ExecutionMediator.Instance;

        /// <summary>
        /// Sets the installed browser of this type up for automated tests (see
        /// BrowserConfigurationUtils); false, with the reason in error, when that fails.
        /// </summary>
        public bool ConfigureBrowser(BrowserType browserType, out string error)
        {
            return BrowserConfigurationUtils.ConfigureBrowser(browserType, out error);
        }

        /// <summary>
        /// As ConfigureBrowser(BrowserType, out string); with throwOnError a failure throws a
        /// BrowserConfigurationException that carries the reason.
        /// </summary>
        public bool ConfigureBrowser(BrowserType browserType, bool throwOnError)
        {
            string error;
            bool configured = ConfigureBrowser(browserType, out error);
            if (!configured && throwOnError)
            {
                throw new BrowserConfigurationException(error);
            }
            return configured;
        }

        /// <summary>
        /// Whether the browser of this type is installed and set up for automated tests (see
        /// BrowserConfigurationUtils).
        /// </summary>
        public BrowserConfigurationStatus GetBrowserConfigurationStatus(BrowserType browserType)
        {
            return BrowserConfigurationUtils.GetBrowserConfigurationStatus(browserType);
        }

        /// <summary>
        /// Restores the browser's own settings that ConfigureBrowser changed; false, with the reason
        /// in error, when that fails.
        /// </summary>
        public bool UndoBrowserConfiguration(BrowserType browserType, out string error)
        {
            return BrowserConfigurationUtils.UndoBrowserConfiguration(browserType, out error);
        }

        public void LaunchNewBrowser()
        {
            LaunchNewBrowser(_settings.Web.DefaultBrowser, true);
        }

        public void LaunchNewBrowser(BrowserType browserType)
        {
            LaunchNewBrowser(browserType, true);
        }

        public void LaunchNewBrowser(BrowserType browserType, bool waitForBrowserToConnect)
        {
            LaunchNewBrowser(browserType, waitForBrowserToConnect, ProcessWindowStyle.Normal);
        }

        /// <summary>
        /// Starts a browser of the type through the command processor and, if asked, waits up to
        /// Settings.ClientReadyTimeout for it to connect; it then is the active browser.
        /// </summary>
        public void LaunchNewBrowser(BrowserType browserType, bool waitForBrowserToConnect, ProcessWindowStyle windowStyle)
        {
            EnsureStarted();
            if (CommandProcessor == null)
            {
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture,
                    "No command processor is available to launch a {0} browser.", browserType));
            }

            int connected;
            lock (_browsersLock)
            {
                connected = _connectCount;
            }

            CommandProcessor.StartSession(this, browserType, windowStyle != ProcessWindowStyle.Hidden, false).Wait();

            if (waitForBrowserToConnect)
            {
                WaitForBrowserToConnect(() => _connectCount != connected, _settings.ClientReadyTimeout);
            }
        }

        /// <summary>
        /// Launches the default browser with the window style and opens the path in it (a page's
        /// address or a file: what the browser would be started with).
        /// </summary>
        public void LaunchNewBrowser(ProcessWindowStyle windowStyle, string path)
        {
            LaunchNewBrowser(_settings.Web.DefaultBrowser, true, windowStyle);
            if (!string.IsNullOrEmpty(path))
            {
                ActiveBrowser.NavigateTo(path);
            }
        }

        /// <summary>
        /// Waits, up to Settings.ClientReadyTimeout, until more browsers than browserCount (the
        /// count before a browser was attached to) are connected.
        /// </summary>
        public void WaitForBrowserToConnect(int browserCount)
        {
            WaitForBrowserToConnect(() => _browsers.Count > browserCount, _settings.ClientReadyTimeout);
        }

        private int _connectCount;

        /// <summary>
        /// Waits under the browsers' lock, woken at each connect, until connected() holds.
        /// </summary>
        private void WaitForBrowserToConnect(Func<bool> connected, int timeout)
        {
            Stopwatch watch = Stopwatch.StartNew();
            lock (_browsersLock)
            {
                while (!connected())
                {
                    int left = timeout - (int)watch.ElapsedMilliseconds;
                    if (left <= 0)
                    {
                        throw new TimeoutException(string.Format(CultureInfo.InvariantCulture,
                            "No browser connected within {0} ms.", timeout));
                    }
                    Monitor.Wait(_browsersLock, left);
                }
            }
        }

        /// <summary>
        /// Called when a browser connects: it joins the list, becomes the active browser (unless
        /// it is a dialog) and BrowserAdded is raised.
        /// </summary>
        internal void OnClientConnected(ClientConnectParams clientParams, Browser browser)
        {
            if (clientParams != null)
            {
                browser.WindowId = clientParams.WindowId;
                browser.TabId = clientParams.TabId;
            }

            lock (_browsersLock)
            {
                _browsers.RemoveAll(b => b.ClientId == browser.ClientId);
                _browsers.Add(browser);
                if (!browser.IsDialog || _activeBrowser == null)
                {
                    _activeBrowser = browser;
                }
                if (_trackNewBrowsers)
                {
                    _trackedBrowsers.Add(browser);
                }
                _connectCount++;
                Monitor.PulseAll(_browsersLock);
            }

            if (_log != null)
            {
                _log.WriteLine(LogType.Trace, string.Format(CultureInfo.InvariantCulture, "Browser '{0}' ({1}) connected.", browser.ClientId, browser.BrowserType));
            }

            EventHandler<GenericEventArgs<Browser>> handler = BrowserAdded;
            if (handler != null)
            {
                handler(this, new GenericEventArgs<Browser>(browser));
            }
        }

        /// <summary>
        /// Takes the browser off the list; the active browser falls back to the last connected.
        /// </summary>
        public void RemoveBrowser(string clientId)
        {
            Browser removed;
            lock (_browsersLock)
            {
                removed = _browsers.FirstOrDefault(b => b.ClientId == clientId);
                if (removed == null)
                {
                    return;
                }
                _browsers.Remove(removed);
                _trackedBrowsers.Remove(removed);
                if (_activeBrowser == removed)
                {
                    _activeBrowser = _browsers.LastOrDefault();
                }
            }

            EventHandler<GenericEventArgs<Browser>> handler = BrowserRemoved;
            if (handler != null)
            {
                handler(this, new GenericEventArgs<Browser>(removed));
            }
        }

        /// <summary>
        /// Starts (or stops) keeping the browsers that connect from now on, for
        /// WaitForNewBrowserConnect.
        /// </summary>
        public void SetNewBrowserTracking(bool enable)
        {
            lock (_browsersLock)
            {
                _trackNewBrowsers = enable;
                _trackedBrowsers.Clear();
            }
        }

        /// <summary>
        /// Waits for a browser, connected since tracking began, whose url matches (exactly or,
        /// with partialMatch, containing it); it becomes the active browser.
        /// </summary>
        public void WaitForNewBrowserConnect(string url, bool partialMatch, int timeout)
        {
            WaitForNewBrowserConnect(url, partialMatch, null, timeout);
        }

        /// <summary>
        /// As above, for a modal pop-up: its window caption must also contain partialCaption (any caption
        /// when it is null or empty).
        /// </summary>
        public void WaitForNewBrowserConnect(string url, bool partialMatch, string partialCaption, int timeout)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                Browser match;
                lock (_browsersLock)
                {
                    match = _trackedBrowsers.FirstOrDefault(b => UrlMatches(b, url, partialMatch) && CaptionMatches(b, partialCaption));
                    if (match != null)
                    {
                        _activeBrowser = match;
                        _trackNewBrowsers = false;
                        _trackedBrowsers.Clear();
                        return;
                    }
                    int left = timeout - (int)watch.ElapsedMilliseconds;
                    if (left <= 0)
                    {
                        throw new TimeoutException(string.Format(CultureInfo.InvariantCulture,
                            "No new browser with url '{0}' connected within {1} ms.", url, timeout));
                    }
                    Monitor.Wait(_browsersLock, Math.Min(left, _settings.WaitCheckInterval));
                }
                foreach (Browser b in TrackedSnapshot())
                {
                    try
                    {
                        b.RefreshDomTree();
                    }
                    catch (Exception ex)
                    {
                        TraceInfo.Uncategorized.WriteException(ex, "Reading the url of browser " + b.ClientId);
                    }
                }
            }
        }

        private List<Browser> TrackedSnapshot()
        {
            lock (_browsersLock)
            {
                return new List<Browser>(_trackedBrowsers);
            }
        }

        private static bool CaptionMatches(Browser browser, string partialCaption)
        {
            return string.IsNullOrEmpty(partialCaption)
                || (browser.Window != null && (browser.Window.Caption ?? string.Empty).IndexOf(partialCaption, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private static bool UrlMatches(Browser browser, string url, bool partialMatch)
        {
            string current = browser.Url ?? string.Empty;
            return partialMatch
                ? current.IndexOf(url, StringComparison.OrdinalIgnoreCase) >= 0
                : string.Equals(current, url, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
