/*
 * Wraps a WinForms browser control as a designer Browser whose commands are queued to one shared
 * worker thread and executed there against the native IE object. ExecuteCommand serializes callers
 * with a static lock, ProcessCommandProxy enqueues the request and polls for a response, and
 * IEWorkerThread takes the head request, runs it through IECommandProcessor and posts the
 * response. Both queues and the target instance are static, so every instance shares them. Frames
 * are child DesignerBrowser objects that reuse the top browser's native object and tag each
 * request with their frame index. The class also caches the current page and DOM state after
 * refreshes, resolves element descriptors to live elements, and reports window closing and
 * new-window requests through events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using mshtml;
using ArtOfTest.InternetExplorer;
using ArtOfTest.WebAii.Core;
using WebBrowser = System.Windows.Forms.WebBrowser;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using System.Windows.Forms;
using System.Diagnostics;
using ArtOfTest.ShDocVw;
using System.Runtime.InteropServices;
using ArtOfTest.WebAii.Synchronization;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Design.EventArguments;

namespace ArtOfTest.WebAii.Design.Interop
{
    internal partial class DesignerBrowser : Browser
    {
        /// <summary>
        /// Upper bound, in milliseconds, that ProcessCommandProxy waits for a response; it is also
        /// the shared waiter's timeout.
        /// </summary>
        private const int COMMAND_TIMEOUT = 15000;
        /// <summary>
        /// Poll interval in milliseconds, used by the waiter checking for a response and by the
        /// worker loop between passes.
        /// </summary>
        private const int CHECKINTERVAL = 10;

        public event EventHandler<NavigateToEventArgs> NewHtmlWindow;
        public event EventHandler WindowClosed;

        /// <summary>
        /// Static, so ExecuteCommand on any instance, top browser or frame, runs one command at a
        /// time; the single shared _targetInstance and queue pair can only carry one request in
        /// flight.
        /// </summary>
        private static object _lockObject = new object();

        private WebBrowser _browserControl;
        private PageUri _currentPage;
        /// <summary>
        /// Snapshot built from the page source in RefreshDomTree; read through GetDomState.
        /// </summary>
        private BrowserState _state;

        // test program can have two many frames that share the same name;
        // this could be a confusion while the user trying to run it out of the designer
        // so I am making them unique by aligning each one with a endless GUID
        // thus, in addition to the Frame name, we save the FrameInfo that
        // relates to that frame which includes the unique GUID.
        private Dictionary<string, FrameInfo> _frameInfoUniqueId;

        private WebBrowserClass _browserClass;
        private WaitSync _readyWait;

        /// <summary>
        /// Set at the start of Close so the child-destroy notification caused by disposing the
        /// control does not raise WindowClosed.
        /// </summary>
        private bool _inclosing;
        private CustomNativeWindow _wndProcHook;

        // IE worker thread operations
        private static Thread _ieStaWorker;
        private static WaitSync _wait;
        /// <summary>
        /// Static stop flag for the worker loop; because the thread is shared, setting it in Close
        /// stops the worker for every instance.
        /// </summary>
        private static bool _cancelThread = false;
        private static Queue<BrowserCommand> _requestQueue = new Queue<BrowserCommand>();
        private static Queue<BrowserCommand> _responseQueue = new Queue<BrowserCommand>();
        private static WebBrowserClass _targetInstance;

        static DesignerBrowser()
        {
            // One waiter shared by all instances; it is only used inside ProcessCommandProxy,
            // which callers reach under the static lock.
            _wait = new WaitSync(COMMAND_TIMEOUT, CHECKINTERVAL);
        }

        /// <summary>
        /// Each pass peeks the head request and the current target under the lock, processes the
        /// request outside the lock so the caller can keep checking for a response, then sleeps and
        /// pumps messages. Loops until _cancelThread is set.
        /// </summary>
        private static void IEWorkerThread()
        {
            while (!_cancelThread)
            {
                BrowserCommand request = null;
                WebBrowserClass target = null;
                lock (_requestQueue)
                {
                    if (_requestQueue.Count > 0)
                    {
                        // Peek rather than Dequeue: the request stays queued while it runs, so a
                        // timeout clear by the proxy can be detected afterwards.
                        request = _requestQueue.Peek();
                        target = _targetInstance;
                    }
                }
                if (request != null)
                {
                    BrowserCommand response = IECommandProcessor.ProcessCommand(target, request, null);
                    lock (_requestQueue)
                    {
                        // Posted only while the request is still pending.
                        if (_requestQueue.Count > 0 && object.ReferenceEquals(_requestQueue.Peek(), request))
                        {
                            _requestQueue.Dequeue();
                            _responseQueue.Enqueue(response);
                        }
                    }
                }
                Thread.Sleep(CHECKINTERVAL);
                // Pumps window messages queued for this thread on every pass.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Predicate polled by the waiter; its argument is ignored and completion means any
        /// response is queued. Both queues are guarded by the one lock on _requestQueue.
        /// </summary>
        private static bool IsCommandCompleted(object o)
        {
            bool isdone;
            lock (_requestQueue)
            {
                isdone = _responseQueue.Count > 0;
            }
            return isdone;
        }

        /// <summary>
        /// Hands a request to the worker and blocks until a response arrives or COMMAND_TIMEOUT
        /// passes. On success it returns the dequeued response; on any other wait result it empties
        /// both queues, logs the result type and error, and returns the original request object
        /// itself.
        /// </summary>
        private static BrowserCommand ProcessCommandProxy(WebBrowserClass ieInstance, BrowserCommand request)
        {
            lock (_requestQueue)
            {
                // Target and request are set under one lock so the worker reads a matching pair;
                // the target field holds only one value, which relies on callers being serialized
                // by _lockObject.
                _targetInstance = ieInstance;
                _requestQueue.Enqueue(request);
            }
            ((WaitAsync)_wait).For(new Predicate<object>(IsCommandCompleted), false, null, COMMAND_TIMEOUT);
            if (_wait.SyncWaitResult.ResultType == WaitResultType.Completed)
            {
                lock (_requestQueue)
                {
                    return _responseQueue.Dequeue();
                }
            }

            lock (_requestQueue)
            {
                // Discarding the unfinished request makes the worker's reference check drop its
                // late response.
                _requestQueue.Clear();
                _responseQueue.Clear();
            }

            Utils.LogError(ComponentType.RecordingSurface, "ProcessComandProxy", string.Format("Error: '{0}', Details: {1} ", _wait.SyncWaitResult.ResultType.ToString(), _wait.SyncWaitResult.Error));

            return request;
        }

        /// <summary>
        /// Listen to window messages to detect window close
        /// </summary>
        private void _wndProcHook_IncomingMessage(object sender, NativeWindowMessageEventArg e)
        {
            System.Windows.Forms.Message msg = e.Message;
            // WM_PARENTNOTIFY reaches the hook when a child window is created or destroyed; the
            // low 16 bits of WParam say which.
            if (msg.Msg == NativeConsts.WM_PARENTNOTIFY)
            {
                // Masks WParam to its low word, e.g. 0x1234ABCD gives 0xABCD, which is then
                // compared with WM_DESTROY.
                if ((int)(e.Message.WParam.ToInt64() & 0xFFFF) == NativeConsts.WM_DESTROY)
                {
                    if (!_inclosing)
                    {
                        if (WindowClosed != null)
                            WindowClosed(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Cancel is set so the browser opens no window of its own; the requested URL is raised
        /// through NewHtmlWindow for the designer to handle instead.
        /// </summary>
        private void _browserClass_NewWindow3(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl)
        {
            OnNewHtmlWindow(bstrUrl);
            Cancel = true;
        }

        /// <summary>
        /// Gives a frame instance the top browser's native object; frames execute commands through
        /// it and select themselves by TargetFrameIndex.
        /// </summary>
        public void SetTopBrowser(WebBrowserClass nativeClass)
        {
            _browserClass = nativeClass;
        }

        /// <summary>
        /// Returns the element holding the page scroll offsets: body in quirks mode (compatMode
        /// "BackCompat"), the html element in standards mode. Any failure, such as no loaded
        /// document, is logged and yields null.
        /// </summary>
        private IHTMLElement2 GetDocumentElement()
        {
            try
            {
                string docType = ((IHTMLDocument5)_browserClass.Document).compatMode;
                if (docType.Equals("BackCompat", StringComparison.OrdinalIgnoreCase))
                {
                    return (IHTMLElement2)((IHTMLDocument2)_browserClass.Document).body;
                }
                else
                {
                    return (IHTMLElement2)((IHTMLDocument3)_browserClass.Document).documentElement;
                }
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.RecordingSurface, "GetDocumentElement", ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Refreshes the DOM through the base class, then re-captures the current page and page
        /// source when the refresh succeeded or the URL moved away from the cached page. Exceptions
        /// are swallowed; if the base call throws, false is returned.
        /// </summary>
        public override bool RefreshDomTree()
        {
            bool outcome = false;
            lock (this)
            {
                try
                {
                    outcome = base.RefreshDomTree();
                    // When _currentPage is still null and the refresh failed, nothing is cached
                    // and PageUri keeps falling back to about:blank.
                    if (outcome || (_currentPage != null && !_currentPage.EntireUrl.Equals(Url, StringComparison.OrdinalIgnoreCase)))
                    {
                        _currentPage = new PageUri(Url, PageTitle);
                        _state = new BrowserState(this.ViewSourceString);
                    }
                }
                catch { }
            }

            return outcome;
        }

        public override BrowserCommand ExecuteCommand(BrowserCommand request, bool performDomRefresh, bool waitUntilReady)
        {
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();

            BrowserCommand cmd;

            lock (_lockObject)
            {
                if (this.IsFrame)
                {
                    // Frames share the top browser's native object, so the frame index tells the
                    // command processor which frame to target.
                    request.TargetFrameIndex = this.FrameInfo.Index;
                }

                cmd = ProcessCommandProxy(_browserClass, request);

                // An error response becomes an ExecuteCommandException thrown inside the lock; the
                // lock statement still releases it.
                if (cmd.InError)
                {
                    throw new ExecuteCommandException(cmd, null);
                }
            }

            sw.Stop();

            return cmd;
        }

        /// <summary>
        /// Rebuilds the child frame browsers from the response's FramesInfo, a ';'-separated list
        /// parsed one FrameInfo per entry with empty entries skipped. Both lookups are cleared
        /// first so frames that disappeared are dropped.
        /// </summary>
        internal override void UpdateFrames(BrowserCommand command)
        {
            _frames.Clear();
            _frameInfoUniqueId.Clear();

            string[] info = command.FramesInfo.Split(new char[] { ';', }, StringSplitOptions.RemoveEmptyEntries);

            FrameInfo fInfo;
            DesignerBrowser browserF;
            foreach (string s in info)
            {
                fInfo = new FrameInfo(s, this);
                browserF = new DesignerBrowser(null, true, fInfo, IntPtr.Zero);
                // Duplicate frame names are kept apart: two frames named "main" become keys "main"
                // and "main_" plus a new GUID, so the second key differs on each rebuild.
                if (!_frames.ContainsKey(fInfo.Name))
                {
                    _frames.Add(fInfo.Name, browserF);
                }
                else
                {
                    // Same Frame name
                    _frames.Add(fInfo.Name + "_" + Guid.NewGuid().ToString(), browserF);
                }

                browserF.SetTopBrowser(this._browserClass);
                // Keyed by UniqueId; Dictionary.Add throws if two entries yield the same UniqueId.
                _frameInfoUniqueId.Add(fInfo.UniqueId, fInfo);
            }
        }

        internal override void ClearFrames()
        {
            base.ClearFrames();
            // Only the top browser owns the unique-id lookup; frame instances leave it alone.
            if (!IsFrame)
            {
                _frameInfoUniqueId.Clear();
            }
        }

        /// <summary>
        /// Teardown order matters: the shared worker is stopped and joined first so no command is
        /// still running against the native object, then the control is disposed, frames dropped,
        /// the COM object released and the message hook destroyed.
        /// </summary>
        public override void Close()
        {
            if (!_inclosing)
            {
                _inclosing = true;
                _cancelThread = true;
                _ieStaWorker.Join();
                _ieStaWorker = null;
                _browserControl.Dispose();
                _frames.Clear();
                Marshal.ReleaseComObject(_browserClass);
                _wndProcHook.DestroyHandle();
            }
            // Left set, so a later Close does not run the teardown again.
        }

        public int ScrollLeft
        {
            get
            {
                // Falls back to 0 when the document element cannot be obtained.
                IHTMLElement2 docElement = GetDocumentElement();
                if (docElement != null)
                {
                    return docElement.scrollLeft;
                }

                return 0;
            }
        }

        public int ScrollTop
        {
            get
            {
                // Falls back to 0 when the document element cannot be obtained.
                IHTMLElement2 docElement = GetDocumentElement();
                if (docElement != null)
                {
                    return docElement.scrollTop;
                }

                return 0;
            }
        }

        public WebBrowser IEBrowser
        {
            get { return _browserControl; }
        }

        /// <summary>
        /// Returns the current PageUri of the browser
        /// </summary>
        public PageUri PageUri
        {
            get
            {
                // Lazily defaults to about:blank with an empty title until RefreshDomTree caches a
                // real page.
                if (_currentPage == null)
                {
                    _currentPage = new PageUri("about:blank", "");
                }

                return _currentPage;
            }
        }

        public BrowserState GetDomState
        {
            get { return _state; }
        }

        public Dictionary<string, FrameInfo> FrameInfoLookup
        {
            get
            {
                return _frameInfoUniqueId;
            }
        }

        protected override bool UpdateDomTree(string domString)
        {
            return base.UpdateDomTree(domString);
        }

        /// <summary>
        /// Resolves a descriptor to a live element only if its page equals the current page. The
        /// search scope is frame plus region, frame only, region only, or the whole page; on a miss
        /// searchError gets the finder's last search log, on a page mismatch a message naming both
        /// pages.
        /// </summary>
        public bool TryToFind(ElementDescriptor elementDescriptor, FindParam findParam, out Element element, out string searchError)
        {
            System.Text.StringBuilder sb = new StringBuilder();
            Find finder = null;
            bool outcome = false;
            element = null;
            searchError = string.Empty;

            // check page
            if (elementDescriptor.PageUri.Equals(this.PageUri))
            {
                // frame / region
                if (elementDescriptor.FrameInfo != null)
                {
                    if (string.IsNullOrEmpty(elementDescriptor.RegionId))
                    {
                        finder = this.Frames[elementDescriptor.FrameInfo].Find;
                    }
                    else
                    {
                        finder = this.Frames[elementDescriptor.FrameInfo].Regions[elementDescriptor.RegionId].Find;
                    }
                }
                // only region
                else if (!string.IsNullOrEmpty(elementDescriptor.RegionId))
                {
                    finder = this.Regions[elementDescriptor.RegionId].Find;
                }

                // With neither frame nor region set, the top-level page finder is used.
                if (finder == null)
                    finder = this.Find;

                element = finder.ByParam(findParam);
                if (element != null)
                {
                    outcome = true;
                }
                else
                {
                    sb.AppendLine(finder.LastSearchLog);
                }
            }
            else
            {
                sb.AppendLine(string.Format("The element descriptor's page '{0}' does not match current browser page '{1}'",
                    elementDescriptor.PageUri.ToString(), this.PageUri.ToString()));
            }


            searchError = sb.ToString();
            return outcome;
        }

        #region Events

        /// <summary>
        /// Raise the new window raised from the browser instance
        /// </summary>
        /// <param name="url"></param>
        protected void OnNewHtmlWindow(string url)
        {
            // firing event.
            if (this.NewHtmlWindow != null)
            {
                this.NewHtmlWindow(this, new NavigateToEventArgs(url));
            }
        }
        #endregion
    }
}
