using System;
using System.Collections.Generic;
using System.Drawing;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.InternetExplorer;
using ArtOfTest.ShDocVw;
using ArtOfTest.WebAii.BrowserSpecialized.InternetExplorer;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Messaging.Process;
using mshtml;
using StringSplitOptions = System.StringSplitOptions;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    internal partial class DesignerBrowser : Browser
    {
        public delegate BrowserCommand ProcessCommandDelegate(BrowserCommand cmd);

        #region Fields (16)

        private const int COMMAND_TIMEOUT = 15000;
        private const int CHECKINTERVAL = 5;

        private Dictionary<string, FrameInfo> _frameInfoUniqueId;
        private WebBrowserClass _browserClass;
        private PageUri _currentPage;
        private DesignerBrowserType _type;
        private IntPtr _recordHandle;
        private IHTMLDocument2 _targetDocument;
        private GlobalWindowsWatcher _watcher;
        private object _updateFramesLock = new object();

        #endregion Fields (16)

        #region Constructors (2)
        //Use this ctor to create a designerbrowser for a modal dialog or childrenito.

        public DesignerBrowser(bool isFrame, FrameInfo frameInfo, IntPtr hwnd, GlobalWindowsWatcher watcher)
            : base(Guid.NewGuid().ToString(), BrowserType.InternetExplorer, "2.0", null, hwnd, isFrame, frameInfo, false, true, false)
        {
            // The IE modal path holds only a document and no WebBrowserClass, so every member that
            // takes the document branches on _type.
            _type = DesignerBrowserType.IEModal;

            _watcher = watcher;

            if (!isFrame)
            {
                // Waits up to 10 seconds for the dialog's document; top-level instances only,
                // because frames skip this and are later handed the top browser's objects by
                // SetTopBrowser.
                IHTMLDocument2 dd = InternetExplorerActions.WaitForDocument(hwnd, 10000);
                _targetDocument = dd;

                InitializeDesignerBrowserCommon();
            }
        }

        public DesignerBrowser(bool isFrame, FrameInfo frameInfo, object nativeObject, IntPtr hwnd, GlobalWindowsWatcher watcher)
            : base(Guid.NewGuid().ToString(), BrowserType.InternetExplorer, "2.0", null, hwnd, isFrame, frameInfo, false, false, false)
        {
            _type = DesignerBrowserType.Standalone;

            _watcher = watcher;

            // The cast throws if nativeObject is not a WebBrowserClass. Frame instances pass null,
            // and that cast succeeds.
            _browserClass = (WebBrowserClass)nativeObject;

            if (!isFrame)
            {
                InitializeDesignerBrowserCommon();
            }
        }

        private void _browserClass_NewWindow3(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl)
        {
            if (NewHtmlPopup != null)
            {
                NewHtmlPopup(this, new NewHtmlPopEventArgs(bstrUrl));
            }
        }

        private void _watcher_WindowDestroyed(Window window)
        {
            OnWindowClosing(new WindowEventArgs(window));
        }

        private void _watcher_WindowCreated(Window window)
        {
            // Dialogs are reported only after their window has been stable for 1 second, checked
            // every 10 ms, so listeners get a window that is fully built.
            if (window.ClassName == "#32770" || WindowIsIEDialog(window))
            {
                window.WaitForStable(10, 1000);
                OnWindowCreated(new WindowEventArgs(window));
            }
        }
        #endregion Constructors (2)

        #region Methods (26)

        //Internal helper method that is also used by the cotnrolclient when closing an MDI window.
        internal static bool WindowIsIEDialog(Window window)
        {
            // Trident dialog windows have a class name ending in TridentDlgFrame even when
            // IsDialog is false.
            return window.ClassName.EndsWith("TridentDlgFrame");
        }


        public void SetTopBrowser(WebBrowserClass nativeClass, IHTMLDocument2 document)
        {
            _browserClass = nativeClass;
            _targetDocument = document;
        }

        /// <summary>
        /// Returns the documentElement of the browser's current document taking
        /// QuirksMode into account
        /// </summary>
        /// <returns></returns>
        private IHTMLElement2 GetDocumentElement()
        {
            try
            {
                IHTMLDocument2 document = (_type == DesignerBrowserType.IEModal) ? _targetDocument : (IHTMLDocument2)_browserClass.Document;

                // In quirks mode, IE puts scroll offsets on body, not documentElement; using the
                // wrong one gives 0.
                if (((IHTMLDocument5)document).compatMode.Equals("BackCompat", StringComparison.OrdinalIgnoreCase))
                {
                    return (IHTMLElement2)document.body;
                }
                else
                {
                    return (IHTMLElement2)((IHTMLDocument3)document).documentElement;
                }
            }
            catch (Exception x)
            {
                TraceInfo.Error.ReportException(x, null);
                // Any COM or cast failure returns null, and the scroll properties then treat that
                // as 0.
                return null;
            }
        }

        /// <summary>
        /// Refreshes the browser's DOM Tree.
        /// </summary>
        public override bool RefreshDomTree()
        {
            bool changed = false;

            try
            {
                changed = base.RefreshDomTree();

                // The page record is also rebuilt when the URL changes and the DOM does not, for
                // example after a fragment navigation. While _currentPage is still null, only a
                // DOM change creates it.
                if (changed || (_currentPage != null && !_currentPage.EntireUrl.Equals(Url, StringComparison.OrdinalIgnoreCase)))
                {
                    _currentPage = new PageUri(new Uri(Url), PageTitle);
                }
            }
            catch { }

            return changed;
        }

        /// <summary>
        /// Checks if current document is complete
        /// </summary>
        /// <returns>True/False</returns>
        public override bool IsReady()
        {
            switch (_type)
            {
                case DesignerBrowserType.IEModal:
                    {
                        return _targetDocument != null && _targetDocument.readyState == "complete";
                    }
                default:
                    {
                        if (_browserClass == null || _browserClass.Document == null)
                        {
                            return false;
                        }

                        // For a standalone browser, "interactive" counts as ready as well as
                        // "complete". Both the browser and its document must agree.
                        if ((_browserClass.ReadyState == tagREADYSTATE.READYSTATE_COMPLETE ||
                            _browserClass.ReadyState == tagREADYSTATE.READYSTATE_INTERACTIVE))
                        {
                            string readyState = ((IHTMLDocument2)_browserClass.Document).readyState;

                            if ("complete".Equals(readyState, StringComparison.OrdinalIgnoreCase) ||
                                "interactive".Equals(readyState, StringComparison.OrdinalIgnoreCase))
                                return true;
                        }

                        break;
                    }
            }

            return false;
        }

        /// <summary>
        /// Executes a BrowserCommand against the Internet Explorer document. If the command
        /// reports an error, an ExecuteCommandException is thrown.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="performDomRefresh"></param>
        /// <param name="waitUntilReady"></param>
        /// <returns></returns>
        public override BrowserCommand ExecuteCommand(BrowserCommand request, bool performDomRefresh, bool waitUntilReady)
        {
            BrowserCommand resp = request;

            try
            {
                // IF this command gets an exception
                // We mark the actual command object as in error and we set the response
                // to the actual exception message. Then we will check if we received an
                // error response, in which case we will generate an exception of type ExecuteCommandException.

                if (IsFrame)
                {
                    // A frame instance runs its commands through the top browser's objects, so the
                    // frame index sent with the request picks the target frame.
                    request.TargetFrameIndex = FrameInfo.Index;
                }

                try
                {
                    resp = InternetExplorer.IECommandProcessor.ProcessCommand(_browserClass, resp, _targetDocument);
                }
                catch (Exception exp)
                {
                    // A processor exception is turned into an in-error response, so both failure
                    // routes end in the same ExecuteCommandException.
                    resp.InError = true;
                    resp.Response = exp.ToString();
                }

                if (resp.InError)
                {
                    throw new ExecuteCommandException(resp.Response, null);
                }

                return resp;
            }
            catch (Exception x)
            {
                TraceInfo.Recording.ReportException(x, "Error in ExecuteCommand");

                throw;
            }
        }

        /// <summary>
        /// Suspends all events from the designer browsoer.
        /// </summary>
        public void Suspend()
        {
            // Resume adds the handlers with +=, so calling it twice without a Suspend in between
            // raises each event twice.
            this._watcher.WindowCreated -= _watcher_WindowCreated;
            this._watcher.WindowDestroyed -= _watcher_WindowDestroyed;
        }

        /// <summary>
        /// Removes all event listeners to prevent memory leaks.
        /// </summary>
        public void EndWatcher()
        {
            this._watcher.WindowCreated -= _watcher_WindowCreated;
            this._watcher.WindowDestroyed -= _watcher_WindowDestroyed;
        }

        /// <summary>
        /// Resumes all events from the designer browser.
        /// </summary>
        public void Resume()
        {
            this._watcher.WindowCreated += _watcher_WindowCreated;
            this._watcher.WindowDestroyed += _watcher_WindowDestroyed;
        }

        /// <summary>
        /// Closes the DesignerBrowser. Used by the suspend browser dialog.
        /// </summary>
        public override void Close()
        {
            EndWatcher();
            // Releasing every reference to the COM object lets the IE window close. Any other
            // holder of the same RCW can no longer use it afterwards.
            if (this._type == DesignerBrowserType.Standalone)
            {
                if (this._browserClass != null)
                {
                    // Clear some COM Object so that IE window is correctly closed.
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_browserClass);
                    this._browserClass = null;
                }
            }
            else
            {
                if (this._targetDocument != null)
                {
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_targetDocument);
                    this._targetDocument = null;
                }
            }

            UpdateInterHostLinks();
        }

        /// <summary>
        /// Gets the relative position of the scrollbars from the top-left corner of
        /// the document measured in pixels.
        /// </summary>
        public int ScrollLeft
        {
            get
            {
                IHTMLElement2 docElement = GetDocumentElement();
                if (docElement != null)
                {
                    return docElement.scrollLeft;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gets the relative position of the scrollbars from the top-left corner of
        /// the document measured in pixels.
        /// </summary>
        public int ScrollTop
        {
            get
            {
                IHTMLElement2 docElement = GetDocumentElement();
                if (docElement != null)
                {
                    return docElement.scrollTop;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gets the Internet Explorer browser object as provided by the Shell Interop Dlls.
        /// </summary>
        public WebBrowserClass IEBrowser
        {
            get
            {
                return _browserClass;
            }
        }

        /// <summary>
        /// Gets the hanle to use for recording purposes.
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                // Cached after the first lookup; stays zero while there is no content window, so
                // it is tried again on the next read.
                if (_recordHandle == IntPtr.Zero)
                {
                    var doc = this.ContentWindow;
                    _recordHandle = doc != null ? doc.Handle : IntPtr.Zero;
                }

                return _recordHandle;
            }
        }

        /// <summary>
        /// Resets the handle in situation where you're switching between dom/iframes and modal dialogs
        /// internally inside the IE Modal InstanceControl
        /// </summary>
        public void ResetHandle()
        {
            _recordHandle = IntPtr.Zero;
        }

        /// <summary>
        /// Gets an IHTMLDocument2 instance representing the document for this browsre.
        /// </summary>
        public IHTMLDocument2 Document
        {
            get
            {
                if (_type == DesignerBrowserType.IEModal)
                {
                    return _targetDocument;
                }
                // For a standalone browser whose _browserClass has been released by Close, this
                // throws.
                return _browserClass.Document as IHTMLDocument2;
            }
        }

        /// <summary>
        /// Gets the current PageUri for the current page in the browser.
        /// </summary>
        public PageUri PageUri
        {
            get
            {
                if (_currentPage == null)
                {
                    _currentPage = new PageUri(new Uri("about:blank"), "");
                }

                return _currentPage;
            }
        }

        /// <summary>
        /// Gets a dictionary between Uniqueid and FrameInfo.
        /// </summary>
        public Dictionary<string, FrameInfo> FrameInfoLookup
        {
            get
            {
                return _frameInfoUniqueId;
            }
        }

        /// <summary>
        /// Gets the DesignerBrowserType for this instance.
        /// </summary>
        public DesignerBrowserType DesignerType
        {
            get
            {
                return _type;
            }
        }

        protected override bool UpdateDomTree(string domString)
        {
            return base.UpdateDomTree(domString);
        }

        /// <summary>
        /// Converts the rectangle's coordniates to be relative to the client area
        /// of the browser.
        /// </summary>
        /// <param name="r">The rectangle to convert.</param>
        /// <returns></returns>
        public Rectangle RectangleToClient(Rectangle r)
        {
            try
            {
                // Subtracting the content window origin moves screen coordinates into client ones.
                // For example, (500,300) with the window at (100,50) gives (400,250). On failure,
                // r is returned unshifted.
                r.Offset(-1 * ContentWindow.Location.X, -1 * ContentWindow.Location.Y);
                return r;
            }
            catch (Exception x)
            {
                TraceInfo.Error.ReportException(x, null);
            }
            return r;
        }
        #endregion Methods (26)

        #region Event Raising (3)

        public event EventHandler<WindowEventArgs> WindowCreated;

        public event EventHandler<WindowEventArgs> WindowClosed;

        public event EventHandler<NewHtmlPopEventArgs> NewHtmlPopup;

        /// <summary>
        /// Raises the WindowCreated Event.
        /// </summary>
        /// <param name="args"></param>
        public void OnWindowCreated(WindowEventArgs args)
        {
            if (WindowCreated != null)
            {
                WindowCreated(this, args);
            }
        }

        private void OnWindowClosing(WindowEventArgs args)
        {
            if (WindowClosed != null)
            {
                WindowClosed(this, args);
            }
        }

        #endregion Event Raising (3)

        internal void RebuildDocuments()
        {
            if (_targetDocument != null)
            {
                // The document is rebuilt only when one was held before, which is the modal case.
                // It waits up to 10 seconds and may come back null.
                _targetDocument = InternetExplorerActions.WaitForDocument(Window.Handle, 10000);
            }
        }
    }
}
