using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// A browser window (or one of its frames) that the Manager drives. Every request goes
    /// through ExecuteCommand, which each kind of browser answers over its own connection; the
    /// DOM markup the browser returns is parsed into the Element tree that Find searches.
    /// </summary>
    public abstract class Browser : IAutomationHost, IAnnotationHost
    {
        /// <summary>
        /// Separates the document url from its markup in the text UpdateDomTree reads
        /// ("url@@URL@@markup").
        /// </summary>
        internal const string UrlMarkupSeparator = "@@URL@@";

        private readonly string _clientId;
        private readonly BrowserType _browserType;
        private readonly string _version;
        private readonly Manager _manager;
        private readonly IntPtr _hwnd;
        private readonly bool _isFrame;
        private readonly FrameInfo _frameInfo;
        private readonly bool _isUILess;
        private readonly bool _isDialog;
        private readonly bool _isCDPManaged;

        private readonly object _domLock = new object();
        private HtmlTreeBuilder _domTree;
        private string _markup = string.Empty;
        private string _url = string.Empty;
        private Find _find;
        private Actions _actions;
        private List<Browser> _frames = new List<Browser>();
        private Browser _parentBrowser;
        private Element _frameElement;
        private bool _closed;
        private bool _waitAfterChromiumNavigation;

        protected Browser(string clientId, BrowserType browserType, string version, Manager manager,
            IntPtr hwnd, bool isFrame, FrameInfo frameInfo, bool isUILess, bool isDialog, bool isCDPManaged)
        {
            _clientId = clientId;
            _browserType = browserType;
            _version = version;
            _manager = manager;
            _hwnd = hwnd;
            _isFrame = isFrame;
            _frameInfo = frameInfo;
            _isUILess = isUILess;
            _isDialog = isDialog;
            _isCDPManaged = isCDPManaged;
            WindowId = -1;
            TabId = -1;
            AutoDomRefresh = true;
            AutoWaitUntilReady = true;
            _domTree = new HtmlTreeBuilder(this);
        }

        #region Identity and connection

        public string ClientId
        {
            get { return _clientId; }
        }

        public BrowserType BrowserType
        {
            get { return _browserType; }
        }

        public string Version
        {
            get { return _version; }
        }

        public Manager Manager
        {
            get { return _manager; }
        }

        /// <summary>
        /// Marks the steps run in this browser (and the XAML applications it hosts); made on first use.
        /// </summary>
        public virtual ArtOfTest.WebAii.Win32.Annotator Annotator
        {
            get { return _annotator ?? (_annotator = new ArtOfTest.WebAii.Win32.Annotator(this)); }
        }
        private ArtOfTest.WebAii.Win32.Annotator _annotator;

        /// <summary>
        /// A browser's annotations are always shown (the annotator checks the manager's settings).
        /// </summary>
        bool IAnnotationHost.ShouldDisplayAnnotation
        {
            get { return true; }
        }

        /// <summary>
        /// Moves a screen area into the browser's content: the content's top left corner becomes the origin.
        /// </summary>
        Rectangle IAnnotationHost.FixAnnotationArea(Rectangle area)
        {
            Rectangle content = ContentRectangle;
            area.Offset(-content.X, -content.Y);
            return area;
        }

        /// <summary>
        /// The desktop (mouse and keyboard) of this browser's manager.
        /// </summary>
        public Desktop Desktop
        {
            get { return _manager.Desktop; }
        }

        public IntPtr Hwnd
        {
            get { return _hwnd; }
        }

        public bool IsFrame
        {
            get { return _isFrame; }
        }

        public FrameInfo FrameInfo
        {
            get { return _frameInfo; }
        }

        public bool IsUILess
        {
            get { return _isUILess; }
        }

        public bool IsDialog
        {
            get { return _isDialog; }
        }

        /// <summary>
        /// True for a modal dialog of Internet Explorer (a page's showModalDialog) connected as a
        /// browser.
        /// </summary>
        public bool IsIEDialog
        {
            get { return _isDialog && BrowserType == BrowserType.InternetExplorer; }
        }

        /// <summary>
        /// True when the browser is driven through the DevTools protocol.
        /// </summary>
        public bool IsCDPManaged
        {
            get { return _isCDPManaged; }
        }

        public int WindowId { get; internal set; }

        public int TabId { get; internal set; }

        /// <summary>
        /// When set, actions refresh the DOM tree after they run.
        /// </summary>
        public bool AutoDomRefresh { get; set; }

        /// <summary>
        /// When set, actions wait for the browser to be ready after they run.
        /// </summary>
        public bool AutoWaitUntilReady { get; set; }

        /// <summary>
        /// True while the connection to the browser is open.
        /// </summary>
        public virtual bool IsConnected
        {
            get { return !_closed; }
        }

        /// <summary>
        /// True when commands can be sent to the browser.
        /// </summary>
        internal virtual bool IsUsable
        {
            get { return IsConnected; }
        }

        public bool IsClosed
        {
            get { return _closed; }
        }

        /// <summary>
        /// The browser of the page that holds this frame; null for a top-level browser.
        /// </summary>
        public Browser ParentBrowser
        {
            get { return _parentBrowser; }
        }

        /// <summary>
        /// The FRAME/IFRAME element that holds this frame in its parent's DOM.
        /// </summary>
        public Element FrameElement
        {
            get { return _frameElement; }
        }

        #endregion

        #region The command channel

        /// <summary>
        /// Sends the command to the browser and returns its answer. With performDomRefresh the
        /// DOM tree is read again afterwards; with waitUntilReady the call first waits for the
        /// page to finish loading.
        /// </summary>
        public abstract BrowserCommand ExecuteCommand(BrowserCommand request, bool performDomRefresh, bool waitUntilReady);

        /// <summary>
        /// Sends the command and follows it by the AutoWaitUntilReady/AutoDomRefresh settings.
        /// </summary>
        public BrowserCommand ExecuteCommand(BrowserCommand request)
        {
            return ExecuteCommand(request, AutoDomRefresh, AutoWaitUntilReady);
        }

        /// <summary>
        /// Sends the command and throws when the browser reports an error running it.
        /// </summary>
        internal BrowserCommand SendToTarget(BrowserCommand request, bool performDomRefresh, bool waitUntilReady)
        {
            request.ClientId = _clientId;
            BrowserCommand response = ExecuteCommand(request, performDomRefresh, waitUntilReady);
            if (response != null && response.InError)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
                    "Browser '{0}' failed to run {1}/{2}: {3}", _clientId, request.CommandType,
                    request.CommandType == BrowserCommandType.Information ? request.InformationType.ToString() : request.ActionType.ToString(),
                    response.Response));
            }
            return response;
        }

        /// <summary>
        /// Called by ExecuteCommand implementations once the browser has answered: waits for the
        /// page and reads the DOM again as asked.
        /// </summary>
        protected void CompleteCommand(bool performDomRefresh, bool waitUntilReady)
        {
            if (waitUntilReady)
            {
                WaitUntilReady();
            }
            if (performDomRefresh)
            {
                RefreshDomTree();
            }
        }

        internal BrowserCommand Information(BrowserInformationType type, string data)
        {
            return SendToTarget(new BrowserCommand(BrowserCommandType.Information, type, BrowserActionType.NotSet, data, null), false, false);
        }

        internal BrowserCommand Action(BrowserActionType type, string data, ElementIdMessage target, bool performDomRefresh, bool waitUntilReady)
        {
            return SendToTarget(new BrowserCommand(BrowserCommandType.Action, BrowserInformationType.NotSet, type, data, target), performDomRefresh, waitUntilReady);
        }

        #endregion

        #region Navigation

        public void NavigateTo(string url)
        {
            NavigateTo(url, true);
        }

        /// <summary>
        /// Navigates to the url; a relative url (also one from the site's root, "/page.html", which Mono's Uri reads
        /// as an absolute file path) is taken against Settings.Web.BaseUrl.
        /// </summary>
        public void NavigateTo(string url, bool useDecodeUri)
        {
            Uri uri;
            string baseUrl = _manager == null ? null : _manager.Settings.Web.BaseUrl;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.IsFile && url.StartsWith("/", StringComparison.Ordinal)))
            {
                if (!string.IsNullOrEmpty(baseUrl) && !url.StartsWith("~", StringComparison.Ordinal))
                {
                    uri = new Uri(new Uri(baseUrl), url);
                }
                else
                {
                    uri = new Uri(url, UriKind.Relative);
                }
            }
            NavigateTo(uri, useDecodeUri);
        }

        public virtual void NavigateTo(Uri uri, bool useDecodeUri = true)
        {
            string target = uri.IsAbsoluteUri ? uri.AbsoluteUri : uri.OriginalString;
            if (useDecodeUri)
            {
                target = Uri.UnescapeDataString(target);
            }
            Action(BrowserActionType.NavigateTo, target, null, AutoDomRefresh, true);
            _waitAfterChromiumNavigation = _isCDPManaged;
        }

        /// <summary>
        /// True once after a navigation of a DevTools-managed (Chromium) browser: the first input
        /// sent to it then lets the new page settle.
        /// </summary>
        internal bool ResetWaitAfterChromiumNavigation()
        {
            bool wait = _waitAfterChromiumNavigation;
            _waitAfterChromiumNavigation = false;
            return wait;
        }

        public virtual void Refresh()
        {
            Action(BrowserActionType.Refresh, string.Empty, null, AutoDomRefresh, true);
        }

        public virtual void GoBack()
        {
            Action(BrowserActionType.GoBack, string.Empty, null, AutoDomRefresh, true);
        }

        public virtual void GoForward()
        {
            Action(BrowserActionType.GoForward, string.Empty, null, AutoDomRefresh, true);
        }

        public virtual void Stop()
        {
            Action(BrowserActionType.Stop, string.Empty, null, false, false);
        }

        public virtual void Close()
        {
            Close(_manager == null ? 0 : _manager.Settings.ClientReadyTimeout);
        }

        /// <summary>
        /// Closes the browser window and takes it off the Manager's list.
        /// </summary>
        public virtual void Close(int waitToCloseTimeout)
        {
            if (_closed)
            {
                return;
            }
            try
            {
                Action(BrowserActionType.CloseWindow, waitToCloseTimeout.ToString(CultureInfo.InvariantCulture), null, false, false);
            }
            finally
            {
                _closed = true;
                if (_manager != null)
                {
                    _manager.RemoveBrowser(_clientId);
                }
            }
        }

        public virtual void ScrollBy(int x, int y)
        {
            Action(BrowserActionType.ScrollBy, string.Format(CultureInfo.InvariantCulture, "{0},{1}", x, y), null, false, false);
        }

        public virtual void ResizeContent(Rectangle rectangle)
        {
            Window w = Window;
            if (w != null)
            {
                w.Move(rectangle, true);
            }
        }

        public virtual bool ContainsRectangle(Rectangle rectangle)
        {
            return ContentRectangle.Contains(rectangle);
        }

        public virtual bool ContainsPoint(Point point)
        {
            return ContentRectangle.Contains(point);
        }

        public void ResizeContent(int x, int y, int width, int height)
        {
            ResizeContent(new Rectangle(x, y, width, height));
        }

        public virtual void EnableResponsiveWebMode(bool enable)
        {
            Actions.EnableResponsiveWebMode(enable);
        }

        public void ClearCache(BrowserCacheType type)
        {
            Actions.ClearCache(type);
        }

        #endregion

        #region Readiness and waits

        /// <summary>
        /// Asks the browser whether the document has finished loading.
        /// </summary>
        public virtual bool IsReady()
        {
            BrowserCommand response = Information(BrowserInformationType.IsReady, string.Empty);
            bool ready;
            return response != null && bool.TryParse(response.Response, out ready) && ready;
        }

        /// <summary>
        /// Waits until the browser is ready, up to Settings.ClientReadyTimeout.
        /// </summary>
        public virtual void WaitUntilReady()
        {
            int timeout = _manager == null ? 60000 : _manager.Settings.ClientReadyTimeout;
            int interval = _manager == null ? 200 : _manager.Settings.WaitCheckInterval;
            Stopwatch watch = Stopwatch.StartNew();
            while (!IsReady())
            {
                if (watch.ElapsedMilliseconds > timeout)
                {
                    throw new TimeoutException(string.Format(CultureInfo.InvariantCulture,
                        "Wait for browser '{0}' to be ready timed out after {1} ms.", _clientId, timeout));
                }
                Thread.Sleep(interval);
            }
        }

        /// <summary>
        /// Waits until an element matches the expression (or, inverted, until none does),
        /// reading the DOM again at each check. Returns the element found (null once an inverted
        /// wait is met); throws TimeoutException when the time is up.
        /// </summary>
        public Element WaitForElement(HtmlFindExpression expression, int timeout, bool invertCondition)
        {
            int interval = _manager == null ? 200 : _manager.Settings.WaitCheckInterval;
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                RefreshDomTree();
                Element found = Find.ByExpression(expression);
                if ((found != null) != invertCondition)
                {
                    return found;
                }
                if (watch.ElapsedMilliseconds > timeout)
                {
                    throw new TimeoutException(string.Format(CultureInfo.InvariantCulture,
                        "Wait for element '{0}' {1} timed out after {2} ms.", expression, invertCondition ? "to go" : "to appear", timeout));
                }
                Thread.Sleep(interval);
            }
        }

        public Element WaitForElement(int timeout, params string[] clauses)
        {
            return WaitForElement(new HtmlFindExpression(clauses), timeout, false);
        }

        /// <summary>
        /// Waits until the page has no pending XHR requests (the count of BrowserScripts' interceptor), up to the
        /// timeout. A page without the interceptor gets it here, and its requests count from then on.
        /// </summary>
        public void WaitForAjax(int timeout)
        {
            int interval = _manager == null ? 200 : _manager.Settings.WaitCheckInterval;
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                string pending = Actions.InvokeScript(BrowserScripts.AJAX_COMPLETE);
                if (pending == "-1")
                {
                    Actions.InvokeScript(BrowserScripts.AJAX_AND_CONSOLE_INTERCEPTION);
                    pending = "0";
                }
                if (pending == "0" && IsReady())
                {
                    break;
                }
                if (watch.ElapsedMilliseconds > timeout)
                {
                    throw new TimeoutException(string.Format(CultureInfo.InvariantCulture, "Wait for AJAX requests timed out after {0} ms.", timeout));
                }
                Thread.Sleep(interval);
            }
            if (AutoDomRefresh)
            {
                RefreshDomTree();
            }
        }

        #endregion

        #region DOM

        /// <summary>
        /// The tree builder holding the current DOM (Root, DocType, TestRegions).
        /// </summary>
        public HtmlTreeBuilder DomTree
        {
            get { return _domTree; }
        }

        /// <summary>
        /// Reads the document markup from the browser and rebuilds the DOM tree. Returns
        /// whether the markup changed.
        /// </summary>
        public virtual bool RefreshDomTree()
        {
            BrowserCommand response = Information(BrowserInformationType.DocumentMarkup, string.Empty);
            return UpdateDomTree(response == null ? string.Empty : response.Response);
        }

        /// <summary>
        /// Rebuilds the DOM tree from "url@@URL@@markup" (or plain markup, keeping the url).
        /// Returns whether the markup changed.
        /// </summary>
        protected virtual bool UpdateDomTree(string urlAndMarkup)
        {
            string markup = urlAndMarkup ?? string.Empty;
            int separator = markup.IndexOf(UrlMarkupSeparator, StringComparison.Ordinal);
            lock (_domLock)
            {
                if (separator >= 0)
                {
                    _url = markup.Substring(0, separator);
                    markup = markup.Substring(separator + UrlMarkupSeparator.Length);
                }

                bool changed = !string.Equals(markup, _markup, StringComparison.Ordinal);
                _markup = markup;
                HtmlTreeBuilder builder = new HtmlTreeBuilder(this);
                builder.BuildDomTree(markup, false);
                _domTree = builder;
                _frames = null;
                return changed;
            }
        }

        /// <summary>
        /// The markup of the document as last read.
        /// </summary>
        public string ViewSourceString
        {
            get { return _markup; }
        }

        public string Url
        {
            get { return _url; }
            internal set { _url = value; }
        }

        /// <summary>
        /// The text of the document's TITLE element.
        /// </summary>
        public string PageTitle
        {
            get
            {
                Element title = Find.ByExpression("tagname=title");
                return title == null ? string.Empty : title.InnerText;
            }
        }

        public bool ContainsText(string text)
        {
            return _markup.IndexOf(text, StringComparison.Ordinal) >= 0;
        }

        public Find Find
        {
            get
            {
                if (_find == null)
                {
                    _find = new Find(this);
                }
                return _find;
            }
        }

        public Actions Actions
        {
            get
            {
                if (_actions == null)
                {
                    _actions = CreateActions();
                }
                return _actions;
            }
        }

        /// <summary>
        /// Creates the actions object of this browser. The base actions run everything through
        /// ExecuteCommand.
        /// </summary>
        protected internal virtual Actions CreateActions()
        {
            return new CommandActions(this);
        }

        /// <summary>
        /// The frames of the current document, one browser each, in document order.
        /// </summary>
        public FramesCollection Frames
        {
            get
            {
                lock (_domLock)
                {
                    if (_frames == null)
                    {
                        _frames = new List<Browser>();
                        Element root = _domTree.Root;
                        if (root != null)
                        {
                            int index = 0;
                            foreach (Element frameElement in Find.AllByCustom(e => e.IsFrame(false) != null))
                            {
                                FrameInfo info = frameElement.IsFrame(_url.Length > 0);
                                info.Index = index++;
                                _frames.Add(new FrameBrowser(this, frameElement, info));
                            }
                        }
                    }
                    return new FramesCollection(_frames);
                }
            }
        }

        #endregion

        #region Windows

        /// <summary>
        /// The top-level window of the browser.
        /// </summary>
        public virtual Window Window
        {
            get { return _hwnd == IntPtr.Zero ? null : new Window(_hwnd); }
        }

        /// <summary>
        /// The window that shows the page content.
        /// </summary>
        public virtual Window ContentWindow
        {
            get { return Actions.FindContentWindow(); }
        }

        public Rectangle ContentRectangle
        {
            get { return Rectangle.Round(ContentRectangleF); }
        }

        public RectangleF ContentRectangleF
        {
            get { return Actions.GetContentRectangleF(); }
        }

        #endregion

        #region IAutomationHost

        public void EnsureStateIsCurrent()
        {
            RefreshDomTree();
        }

        public TechnologyType TechnologyType
        {
            get { return TechnologyType.Html; }
        }

        public string UniqueId
        {
            get { return _frameInfo == null ? _clientId : _clientId + "#" + _frameInfo.Index.ToString(CultureInfo.InvariantCulture); }
        }

        public string StateHashCode
        {
            get { return _markup.GetHashCode().ToString(CultureInfo.InvariantCulture); }
        }

        public ITargetElement GetHostRoot()
        {
            return _domTree.Root;
        }

        public IAutomationHost[] GetChildHosts()
        {
            return Frames.Cast<IAutomationHost>().ToArray();
        }

        public string FriendlyName
        {
            get { return string.Format(CultureInfo.InvariantCulture, "{0} ({1})", _browserType, _clientId); }
        }

        public void UpdateInterHostLinks()
        {
            _frames = null;
        }

        /// <summary>
        /// The script errors that the page has raised so far, each message with its number of
        /// occurrences.
        /// </summary>
        public Javascript.JavascriptConsoleErrorsCollection GetJavascriptConsoleErrors()
        {
            return Javascript.JavascriptConsoleErrorsCollection.FromJson(Information(BrowserInformationType.JSConsoleErrors, string.Empty).Response);
        }

        public Bitmap Capture()
        {
            Window w = Window;
            return w == null ? null : w.GetBitmap();
        }

        public void ValidateMouseLocation(System.Drawing.Point point)
        {
            _manager.Desktop.ValidateMouseLocationIfNeeded(point);
        }

        public bool SetWindowFocus()
        {
            Window w = Window;
            if (w == null)
            {
                return false;
            }
            w.SetActive();
            return true;
        }

        public Rectangle GetWindowRectangle()
        {
            Window w = Window;
            return w == null ? Rectangle.Empty : w.Rectangle;
        }

        public ITargetElement LocateInHost(string[] expression)
        {
            return Find.ByExpression(new HtmlFindExpression(expression));
        }

        public IList<ITargetElement> LocateAllInHost(string[] expression)
        {
            return Find.AllByExpression(new HtmlFindExpression(expression)).Cast<ITargetElement>().ToList();
        }

        #endregion

        public override string ToString()
        {
            return FriendlyName;
        }

        /// <summary>
        /// The actions of a browser that has no actions of its own: every action is a command.
        /// </summary>
        private sealed class CommandActions : Actions
        {
            internal CommandActions(Browser browser)
                : base(browser)
            {
            }
        }

        /// <summary>
        /// A frame of a page: its commands go to the parent browser's connection, aimed at the
        /// frame.
        /// </summary>
        private sealed class FrameBrowser : Browser
        {
            internal FrameBrowser(Browser parent, Element frameElement, FrameInfo info)
                : base(parent.ClientId, parent.BrowserType, parent.Version, parent.Manager, parent.Hwnd, true, info, parent.IsUILess, parent.IsDialog, parent.IsCDPManaged)
            {
                _parentBrowser = parent;
                _frameElement = frameElement;
                AutoDomRefresh = parent.AutoDomRefresh;
                AutoWaitUntilReady = parent.AutoWaitUntilReady;
                Url = info.Src;
            }

            public override BrowserCommand ExecuteCommand(BrowserCommand request, bool performDomRefresh, bool waitUntilReady)
            {
                request.HasFrames = true;
                request.TargetFrameIndex = FrameInfo.Index;
                request.TargetFrameId = FrameInfo.Id;
                BrowserCommand response = _parentBrowser.ExecuteCommand(request, false, false);
                CompleteCommand(performDomRefresh, waitUntilReady);
                return response;
            }

            public override bool IsConnected
            {
                get { return _parentBrowser.IsConnected; }
            }

            public override void Close(int waitToCloseTimeout)
            {
                throw new UnsupportedBrowserOperationException(BrowserType, "Close on a frame");
            }
        }
    }
}
