/*
 * Manages the browser window that hosts the recorder. It keeps one automation Manager, uses it to
 * find or launch a browser, and injects entry points from the RemoteRecorder assembly into that
 * browser's window. The main async methods run their work on a new thread, and the attach and
 * launch methods report the result through a callback. Volatile flags carry state between those
 * threads: _isNavigating tells InitPage whether to leave the page alone, and _browserReady, set
 * through SetBrowserReadyStatus, ends the wait after injection. GetActiveBrowser rebuilds the
 * manager whenever reading its browsers throws, so a Manager reference held across calls can
 * become a disposed one.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ArtOfTest.WebAii.BrowserSpecialized.InternetExplorer;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Design.Properties;
using System.Threading;
using ArtOfTest.Common;
using System.Reflection;
#endregion // Using Directives

namespace ArtOfTest.WebAii.Design
{
    class RecorderWindowManager : ArtOfTest.WebAii.Design.UI.IWebRecorderWindowManager
    {
        const string IntroPageImg = "Intro.png";
        const string IntroPage = "Intro.html";
        const string IntroPageHtml = @"<html><p style='text-align:center'><img src='Intro.png' /></p></html>";

        /// <summary>
        /// Window title that is searched for among a browser window's descendants to tell whether
        /// the recorder is already embedded there.
        /// </summary>
        internal const string EmbeddedWindowTitle = "ArtOfTest.WebAii.Design.RemoteRecorder";

        /// <summary>
        /// This is resolved once, when the type is first used. If the RemoteRecorder assembly
        /// cannot be loaded, the type initializer fails and no member of this class can run. Each
        /// entry-point string below is this path followed by '?' and a type-qualified method name.
        /// </summary>
        private static readonly string RemoteRecorderLocation = Assembly.Load("ArtOfTest.WebAii.Design.RemoteRecorder").Location;

        /// <summary>
        /// The kind of browser the manager launches. RecycleManager copies it into the new
        /// settings, and InitPage only navigates when it is Internet Explorer.
        /// </summary>
        ArtOfTest.WebAii.Core.BrowserType _browserType;
        
        ArtOfTest.WebAii.Core.Manager _manager;
        readonly IUIProject _hostWindow;
        /// <summary>
        /// Local path of the intro page, or about:blank when the page could not be written.
        /// </summary>
        string _introPageUrl;

        /// <summary>
        /// True while an attach or launch is under way, and exposed as DoRegisterCallback. It is
        /// set before launching or injecting, and cleared in the attach thread's finally or through
        /// ResetRegisterCallback.
        /// </summary>
        bool _registerCallback;

        /// <summary>
        /// Worker threads write this flag and InitPage reads it. While it is true, InitPage does
        /// not replace the page with the intro page.
        /// </summary>
        volatile bool _isNavigating;

        /// <summary>
        /// Set from outside through SetBrowserReadyStatus. WaitForRecorderCallBackReady polls it,
        /// and RecycleManager and each attach clear it.
        /// </summary>
        volatile bool _browserReady;

        /// <summary>
        /// _browserType must be set before RecycleManager, because the new manager's settings take
        /// their default browser from it.
        /// </summary>
        public RecorderWindowManager(IUIProject host)
        {
            _hostWindow = host;
            _browserType = ArtOfTest.WebAii.Core.BrowserType.InternetExplorer;
            RecycleManager();

            CreateIntroPageIfNeeded();
        }

        /// <summary>
        /// Entry point for the plugin recorder class BrowserActivator.RemotedRecorderEntryPoint(string args)
        /// </summary>
        public static string RemoteRecorder => RemoteRecorderLocation + "?ArtOfTest.WebAii.Design.RemoteRecorder.RemotedRecorderEntryPoint";

        /// <summary>
        /// Entry point for the plugin recorder class BrowserActivator.OOBRemotedRecorderEntryPoint(string args)
        /// </summary>
        public static string OOBRemoteRecorder => RemoteRecorderLocation + "?ArtOfTest.WebAii.Design.RemoteRecorder.OOBRemotedRecorderEntryPoint";

        /// <summary>
        /// Entry point for the plugin recorder class BrowserActivator.RunToStepRemotedRecorderEntryPoint(string args)
        /// </summary>
        public static string RunToStepRemoteRecorder => RemoteRecorderLocation + "?ArtOfTest.WebAii.Design.RemoteRecorder.RunToStepRemotedRecorderEntryPoint";

        /// <summary>
        /// Entry point for the plugin recorder class BrowserActivator.HtmlPopupRemotedRecorderEntryPoint(string args)
        /// </summary>
        public static string HtmlPopupRemoteRecorder => RemoteRecorderLocation + "?ArtOfTest.WebAii.Design.RemoteRecorder.HtmlPopupRemotedRecorderEntryPoint";

        /// <summary>
        /// Entry point for the plugin recorder class BrowserActivator.ProxyRecordingHostEntryPoint(string args)
        /// </summary>
        public static string ProxyRecordingHost => RemoteRecorderLocation + "?ArtOfTest.WebAii.Design.RemoteRecorder.ProxyRecordingHostEntryPoint";

        public bool DoRegisterCallback => _registerCallback;

        /// <summary>
        /// This is not a plain read. GetActiveBrowser may dispose and rebuild the manager if
        /// querying its browsers throws, though with false it never launches a browser.
        /// </summary>
        public bool IsActive => GetActiveBrowser(false) != null;

        public ArtOfTest.WebAii.Core.Manager Manager => _manager;

        /// <summary>
        /// Maps every running IE window to whether the recorder window is already embedded in it.
        /// It calls ToDictionary, so a window that appears twice in IEInstances would throw. The
        /// filter is not read: every IE window is listed.
        /// </summary>
        public Dictionary<object, bool> GetRunningApplicationInstances(object filter) => (from ie in WindowManager.IEInstances
                                                                                             let runningRecorder = WindowManager.FindWindowRecursively(ie.Handle, EmbeddedWindowTitle, false, 0) != null
                                                                                             select new KeyValuePair<ArtOfTest.Common.Win32.Window, bool>(ie, runningRecorder)).ToDictionary(k => (object)k.Key, v => v.Value);

       

        /// <summary>
        /// Attaches the recorder to the parameters' browser window, one the manager did not launch, so the plugin is
        /// injected too.
        /// </summary>
        public void AttachRecorder(RecorderParameters parameters)
        {
            AttachRecorderToWindow(parameters.Callback, parameters.RecorderHandles[0], false, true, false, parameters.ExecType == ArtOfTest.Common.Design.ExecutionType.RunToStepExecution, false);
        }

        /// <summary>
        /// Returns at once. The callback always runs on the worker thread, in finally, with an
        /// empty string or the exception text. If the window already hosts the recorder, it gets
        /// the manager's browser of that window and nothing is injected.
        /// </summary>
        public void AttachRecorderToWindow(Action<IAutomationHost, string> asyncCallback, IntPtr handle, bool showStartPage, bool injectPlugin, bool debugMode, bool runToStep, bool isHtmlPopup)
        {
            var thread = new Thread(() =>
            {
                // The browser is looked up before the try, so the early return below still hands
                // the callback the browser the manager already knows.
                Browser browser = _manager.Browsers.FirstOrDefault(b => b.Window.Handle == handle);

                string exception = string.Empty;

                try
                {
                    #region Test if plugin is already there...

                    int processId;
                    // The owning process decides the path. Only a process named iexplore counts as
                    // Internet Explorer; any other process gets the out-of-browser recorder entry
                    // point.
                    ArtOfTest.Common.Win32.NativeMethods.User32.GetWindowThreadProcessId(handle, out processId);
                    bool ie = Process.GetProcessById(processId).ProcessName == "iexplore";

                    // If this window already has the recorder injected, just return the attached Browser instance
                    if (WindowManager.FindWindowRecursively(handle, EmbeddedWindowTitle, false, 0) != null)
                    {
                        // Returning from inside the try still runs finally, so the callback fires
                        // and both flags are cleared.
                        return;
                    }

                    #endregion

                    _registerCallback = true;
                    _browserReady = false;
                    // This stays false only for an IE window that will show its start page, which
                    // lets InitPage load the intro page. For example, ie=true and
                    // showStartPage=false gives true, so InitPage stays away.
                    _isNavigating = !ie || !showStartPage;

                    Process proc = Process.GetCurrentProcess();
                    // When the process is ArtOfTest.Runner, the runner's parent process id is sent
                    // to the injected code instead of the runner's own id.
                    string hostPid = proc.ProcessName == "ArtOfTest.Runner" ? ArtOfTest.Common.Extensions.ProcessExtensions.GetParentProcess(proc).Id.ToString() : proc.Id.ToString();

                    // Attach to the window
                    WindowManager.Attach(ref handle, ie, true);

                    // Injections start in this order: the plugin, then the debug proxy host, then
                    // one recorder entry point. The empty actions mean no completion is awaited
                    // here; readiness is detected through _browserReady instead.
                    if (injectPlugin)
                    {
                        InternetExplorerActions.BeginAsyncInjection(new Window(handle), InternetExplorerActions.ArtOfTestPlugin, Manager.PipeName, hostPid, () => { });
                    }

                    if (debugMode)
                    {
                        InternetExplorerActions.BeginAsyncInjection(new Window(handle), ProxyRecordingHost, Manager.PipeName, hostPid, () => { });
                    }

                    if (!ie)
                    {
                        InternetExplorerActions.BeginAsyncInjection(new Window(handle), OOBRemoteRecorder, Manager.PipeName, hostPid, () => { });
                    }
                    else
                    {
                        // For IE, the HTML popup entry point takes precedence over run-to-step,
                        // which takes precedence over the default recorder.
                        if (isHtmlPopup)
                        {
                            InternetExplorerActions.BeginAsyncInjection(new Window(handle), HtmlPopupRemoteRecorder, Manager.PipeName, hostPid, () => { });
                        }
                        else if (runToStep)
                        {
                            InternetExplorerActions.BeginAsyncInjection(new Window(handle), RunToStepRemoteRecorder, Manager.PipeName, hostPid, () => { });
                        }
                        else
                        {
                            InternetExplorerActions.BeginAsyncInjection(new Window(handle), RemoteRecorder, Manager.PipeName, hostPid, () => { });
                        }
                    }

                    // Create the browser instance from the active IE browser in the manager
                    browser = GetActiveBrowser(false);

                    // Blocks this worker thread until SetBrowserReadyStatus(true) arrives or the
                    // manager is disposed, for at most 30 seconds.
                    WaitForRecorderCallBackReady();
                }
                catch (Exception e)
                {
                    // Failures reach the callback as text rather than being thrown, because the
                    // calling thread has already returned.
                    exception = e.ToString();
                }
                finally
                {
                    if (asyncCallback != null)
                    {
                        asyncCallback(browser, exception);
                    }

                    // The flags are reset only after the callback has run, so code inside the
                    // callback still sees the attach as in progress.
                    _isNavigating = false;
                    _registerCallback = false;
                }
            });

            thread.Start();
        }

        /// <summary>
        /// Launches a browser if none is active. The callback runs only after a successful
        /// navigation; on failure the exception is traced and the callback is skipped.
        /// </summary>
        public void NavigateAsync(string url, bool giveFocus, Action callback)
        {
            var thread = new Thread(() =>
            {
                try
                {
                    _isNavigating = true;
                    Browser browser = GetActiveBrowser(true);
                    browser.Window.Restore();

                    // Navigate now.
                    browser.NavigateTo(url);

                    if (giveFocus)
                    {
                        EnsureFocus();
                    }

                    _isNavigating = false;

                    if (callback != null)
                    {
                        callback();
                    }
                }
                catch (Exception e)
                {
                    TraceInfo.Recording.ReportException(e, "RecorderWindowManager.NavigateAsync");
                }
            });

            thread.Start();
        }

        public void ShutDown()
        {
            if (_manager != null)
            {
                _manager.Dispose();
            }
        }

        /// <summary>
        /// Refreshes the DOM tree before reading Url and PageTitle. An empty Url yields
        /// PageUri.Empty instead of constructing a Uri.
        /// </summary>
        public ArtOfTest.Common.Design.ProjectModel.INodeData ActiveNode
        {
            get
            {
                if (IsActive)
                {
                    Browser activeBrowser = GetActiveBrowser(false);
                    activeBrowser.RefreshDomTree();

                    if (string.IsNullOrEmpty(activeBrowser.Url))
                    {
                        return PageUri.Empty;
                    }

                    return new PageUri(new Uri(activeBrowser.Url), activeBrowser.PageTitle);
                }

                return PageUri.Empty;
            }
        }

        public void EnsureMinimized()
        {
            if (IsActive)
            {
                GetActiveBrowser(false).Window.Minimize();
            }
        }

        public void EnsureFocus()
        {
            if (IsActive)
            {
                Browser activeBrowser = GetActiveBrowser(false);
                activeBrowser.Window.SetActive();
                activeBrowser.Window.SetFocus();
            }
        }

        public Browser GetActiveBrowserOrNull()
        {
            if (IsActive)
            {
                return GetActiveBrowser(false);
            }

            return null;
        }

        public IAutomationHost GetActiveRecorderOrNull() => GetActiveBrowserOrNull();

        /// <summary>
        /// Returns the current manager's browsers. After the manager is rebuilt, a collection
        /// returned earlier still belongs to the disposed manager.
        /// </summary>
        public IEnumerable<Browser> GetRunningRecorders() => _manager.Browsers;

        /// <summary>
        /// Reuses the active browser or launches one with the given arguments, then attaches the
        /// recorder without injecting the plugin. The attach runs on yet another thread with no
        /// callback, so this thread waits for readiness itself before reporting.
        /// </summary>
        public void EnsureActiveBrowser(Action<IAutomationHost, string> asyncCallback, bool tileRecorder, bool showHelp, ArtOfTest.WebAii.Core.BrowserType type, string arguments)
        {
            var thread = new Thread(() =>
            {
                try
                {
                    // Showing help leaves _isNavigating false so InitPage may load the intro page;
                    // otherwise the flag stays true until the finally block.
                    _isNavigating = !showHelp;

                    _browserType = type;
                    // Changing the default affects only browsers launched afterwards. An already
                    // active browser of another kind is still returned below.
                    _manager.Settings.Web.DefaultBrowser = _browserType;
                    Browser browser = GetActiveBrowser(true, arguments);

                    if (browser != null)
                    {
                        AttachRecorderToWindow(null, browser.Window.Handle, showHelp, false, false, false, false);
                        browser.Window.Restore();

                        if (tileRecorder)
                        {
                            this.TileRecorderRight();
                        }

                        WaitForRecorderCallBackReady();
                    }

                    if (asyncCallback != null)
                    {
                        asyncCallback(browser, string.Empty);
                    }
                }
                catch (Exception e)
                {
                    if (asyncCallback != null)
                    {
                        // On failure the callback gets a null host and the exception text.
                        asyncCallback(null, e.ToString());
                    }
                } 
                finally
                {
                    _isNavigating = false;
                }

            });

            thread.Start();
        }

        public void EnsureActiveBrowser(Action<IAutomationHost, string> asyncCallback, ArtOfTest.WebAii.Core.BrowserType type, string arguments)
        {
            // Empty arguments mean the start page is shown. For example, "" gives showHelp=true,
            // while any non-empty argument string gives false. The recorder is never tiled here.
            EnsureActiveBrowser(asyncCallback, false, string.IsNullOrEmpty(arguments), type, arguments);
        }

        public void EnsureActiveRecorder(Action<IAutomationHost, string> asyncCallback, string arguments, bool tileRecorder = false)
        {
            // Applies the same empty-arguments rule, but keeps the browser type used last.
            EnsureActiveBrowser(asyncCallback, tileRecorder, string.IsNullOrEmpty(arguments), _browserType, arguments);
        }

        /// <summary>
        /// Unlike EnsureActiveBrowser, this always launches a new browser even when one is active.
        /// Debug mode also injects the proxy recording host.
        /// </summary>
        public void LaunchNewRecorder(Action<IAutomationHost, string> asyncCallback, FloatingUIMode mode, ArtOfTest.WebAii.Core.BrowserType browserType, string arguments)
        {
            var thread = new Thread(() =>
            {
                try
                {
                    _registerCallback = true;
                    _isNavigating = false;

                    _browserType = browserType;
                    _manager.Settings.Web.DefaultBrowser = _browserType;
                    _manager.LaunchNewBrowser(ProcessWindowStyle.Minimized, arguments);
                    Browser browser = _manager.ActiveBrowser;

                    if (browser != null)
                    {
                        // showStartPage is true, so for IE the attach leaves _isNavigating false
                        // and InitPage may show the intro page.
                        AttachRecorderToWindow(null, browser.Window.Handle, true, false, mode == FloatingUIMode.Debug, false, false);
                        browser.Window.Restore();
                        WaitForRecorderCallBackReady();
                    }

                    if (asyncCallback != null)
                    {
                        asyncCallback(browser, string.Empty);
                    }
                }
                catch (Exception e)
                {
                    if (asyncCallback != null)
                    {
                        asyncCallback(null, e.ToString());
                    }
                }
                finally
                {
                    _isNavigating = false;
                }

            });

            thread.Start();
        }

        /// <summary>
        /// Navigates only when nothing else is navigating, the browser type is IE and a test is
        /// open. A Silverlight test goes to its app URL; any other test goes to the intro page.
        /// </summary>
        public void InitPage()
        {
            if (!_isNavigating && _browserType == ArtOfTest.WebAii.Core.BrowserType.InternetExplorer && Orchestrator.Current.ActiveTest != null)
            {
                NavigateAsync(Orchestrator.Current.ActiveTest is Test test && test.IsSilverlightApp ? test.SilverlightAppWebUrl : _introPageUrl, false, null);
            }
        }

        public void ResetRegisterCallback()
        {
            _registerCallback = false;
        }

        public void TileRecorderLeft()
        {
            if (!IsActive)
            {
                return;
            }

            // The host's main window goes right and the browser left, with the given Size passed
            // through to TileWindows.
            WindowManager.TileWindows(new Window(_hostWindow.UIInteraction.MainWindowHandle), GetActiveBrowser(false).Window, TileWindowsOption.FirstWindowRight, new Size(800, 600));
        }

        public void TileRecorderRight()
        {
            if (!IsActive)
            {
                return;
            }

            // Mirror of TileRecorderLeft: the host window goes left and the browser right.
            WindowManager.TileWindows(new Window(_hostWindow.UIInteraction.MainWindowHandle), GetActiveBrowser(false).Window, TileWindowsOption.FirstWindowLeft, new Size(800, 600));
        }

        public void MinimizeRecorder()
        {
            if (IsActive)
            {
                GetActiveBrowser(false).Window.Minimize();
            }
        }

        public void SetBrowserReadyStatus(bool status)
        {
            _browserReady = status;
        }

        #region Helpers

        /// <summary>
        /// The intro page is written only when the HTML file is missing, so an existing HTML file
        /// is reused even if its image is gone. Any failure falls back to about:blank, so InitPage
        /// still has a URL to use.
        /// </summary>
        private void CreateIntroPageIfNeeded()
        {
            try
            {
                _introPageUrl = Path.Combine(Path.GetTempPath(), IntroPage);

                if (!File.Exists(_introPageUrl))
                {
                    // The image is saved beside the HTML because the page's img tag refers to it
                    // by relative name.
                    Properties.Resources.BrowerIntro.Save(Path.Combine(Path.GetTempPath(), IntroPageImg), ImageFormat.Png);

                    // Create the file.
                    using (StreamWriter sw = File.CreateText(_introPageUrl))
                    {
                        sw.Write(IntroPageHtml);
                    }
                }
            }
            catch (Exception e)
            {
                TraceInfo.Recording.ReportException(e, "CreateIntroPageIfNeeded");
                _introPageUrl = "about:blank";
            }
        }

        private void WaitForRecorderCallBackReady()
        {
            // Polls for up to 30000 ms. A disposed manager also ends the wait, so shutdown does
            // not hold a worker thread for the full timeout.
            _manager.Wait.For<object>(delegate { return _browserReady || Manager.Disposed; }, null, 30000);
        }

        /// <summary>
        /// Any exception while reading the browsers rebuilds the manager and leaves no browser. The
        /// finally block then launches a minimized browser when createOneIfNeeded is set. This
        /// happens both after a rebuild and when there were simply no browsers.
        /// </summary>
        private Browser GetActiveBrowser(bool createOneIfNeeded, string arguments)
        {
            Browser IEBrowser = null;

            try
            {
                if (_manager.Browsers.Count != 0)
                {
                    IEBrowser = _manager.ActiveBrowser;
                }
            }
            catch
            {
                RecycleManager();
                IEBrowser = null;
            }
            finally
            {
                if (IEBrowser == null)
                {
                    if (createOneIfNeeded)
                    {
                        // Marks the launch so DoRegisterCallback reports true; nothing in this
                        // method clears it again.
                        _registerCallback = true;
                        _manager.LaunchNewBrowser(ProcessWindowStyle.Minimized, arguments);
                        IEBrowser = _manager.ActiveBrowser;
                    }
                }
            }

            return IEBrowser;
        }

        private Browser GetActiveBrowser(bool createOneIfNeeded)
        {
            return GetActiveBrowser(createOneIfNeeded, string.Empty);
        }

        private void RecycleManager()
        {
            RecycleManager(null);
        }

        /// <summary>
        /// Dispose errors are traced and swallowed. The finally block clears the old reference and
        /// the readiness flag either way, so a new manager is built even when disposal fails.
        /// </summary>
        private void RecycleManager(string baseUrl)
        {
            try
            {
                if (_manager != null)
                {
                    _manager.Dispose();
                }
            }
            catch (Exception e)
            {
                TraceInfo.Recording.ReportException(e, "RecorderWindowManager.RecycleManager on Dispose()");
            }
            finally
            {
                _browserReady = false;
                _manager = null;
            }

            var settings = new Settings
            {
                Web = { DefaultBrowser = _browserType },
                CreateLogFile = false,
                XMultiMgr = true, //needed to fix the windows meedling of mapPoint++
                UnexpectedDialogAction = UnexpectedDialogAction.DoNotHandle //needed to fix bug ##30583
            };

            // Every caller in this class passes null, so in practice no base URL is set.
            if (!string.IsNullOrEmpty(baseUrl))
            {
                settings.Web.BaseUrl = baseUrl;
            }

            _manager = new ArtOfTest.WebAii.Core.Manager(settings);

            // The manager is started here, so GetActiveBrowser can query it right after a rebuild.
            _manager.Start();
        }

        #endregion // Helpers
    }
}
