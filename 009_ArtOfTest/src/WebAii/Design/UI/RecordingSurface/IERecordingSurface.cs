// Declared nowhere in the first commit; written from its callers (the web manager WebRecordingSurfaceManager, which
// creates one for the embedded IE and one for each modal HTML dialog, and the recorder window's hook
// RecorderNativeWindow): the IE recording surface over the designer browser, its document's DOM events taken through
// the events proxy (HtmlEventProxy) and passed on as the surface's events.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Win32;
using ArtOfTest.ShDocVw;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using mshtml;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    /// <summary>
    /// The recording surface of an IE window (the embedded browser, or a modal HTML dialog): it holds the
    /// DesignerBrowser over the window's document, listens to the document's clicks, mouse moves, key presses and
    /// context menus, and raises them as element events for its manager.
    /// </summary>
    internal class IERecordingSurface : IWebRecordingSurface
    {
        private readonly IntPtr _hwnd;
        private readonly IWebRecordingManager _manager;
        private DesignerBrowser _browser;
        private UniqueKeyedFramesCollection _documents = new UniqueKeyedFramesCollection();
        private bool _hooked;

        public IERecordingSurface(IntPtr hwnd, bool isModal, IWebRecordingManager manager, object native)
        {
            _hwnd = hwnd;
            _manager = manager;
            GlobalWindowsWatcher watcher = new GlobalWindowsWatcher(new Window(hwnd));
            // A modal dialog has only its document (found by its window); the embedded browser comes with its native
            // browser object.
            _browser = isModal
                ? new DesignerBrowser(false, null, hwnd, watcher)
                : new DesignerBrowser(false, null, native, hwnd, watcher);
            HookEvents();
        }

        #region Events

        public event EventHandler<NavigateToEventArgs> Navigating;
        public event EventHandler<NavigateToEventArgs> Navigated;
        public event EventHandler<NavigateToEventArgs> DocumentCompleted;
        public event EventHandler<ElementEventArgs> DomMouseOver;
        public event EventHandler<ElementEventArgs> Click;
        public event EventHandler<ElementEventArgs> DoubleClick;
        public event EventHandler<ElementEventArgs> RightClick;
        public event EventHandler<ElementEventArgs> SetText;
        public event EventHandler<ElementEventArgs> Check;
        public event EventHandler<ElementEventArgs> SetDropDown;
        public event EventHandler<ElementEventArgs> ListBoxSelect;
        public event EventHandler<ArtOfTest.Common.Design.EventArguments.TranslateCommandEventArgs> DragDrop;
        public event EventHandler<ElementEventArgs> KeyboardEvent;
        public event EventHandler<WindowEventArgs> WindowCreated;
        public event EventHandler WindowClosing;
        public event EventHandler<UIEventArgs> UIEvent;
        public event EventHandler DownloadComplete;
        public event EventHandler<ArtOfTest.Common.Design.EventArguments.GenericEventArgs<SilverlightRecorder>> SilverlightRecorderInitialized;
        public event EventHandler<XamlCommandEventArgs> SilverlightCommand;
        public event EventHandler<SilverlightMouseMovedEventArgs> SilverlightMouseMove;

        /// <summary>
        /// Raised when the Silverlight applications of the page are looked up again.
        /// </summary>
        public event EventHandler<ArtOfTest.Common.Design.EventArguments.GenericEventArgs<IApplication>> SilverlightAppRefreshed;

        #endregion

        #region Properties

        public Control ContainerControl
        {
            get { return Control.FromHandle(_hwnd); }
        }

        public PageUri CurrentUrl
        {
            get { return _browser.PageUri; }
        }

        public bool DisableListeners { get; set; }

        public bool IsDomLoaded
        {
            get { return _browser.DomTree != null && _browser.DomTree.Root != null; }
        }

        public DesignerBrowser DesignerBrowser
        {
            get { return _browser; }
        }

        public IWebRecordingManager RecordingManager
        {
            get { return _manager; }
        }

        public List<string> AttachedFramesUniqueId
        {
            get { return _documents.FrameUniqueIds; }
        }

        public IAutomationHost RecordingTarget
        {
            get { return _browser; }
        }

        #endregion

        #region Lifetime

        /// <summary>
        /// Readies the surface right after the manager created it for the embedded browser: the document is read and
        /// its listeners attached before the first page event comes in.
        /// </summary>
        public void EarlyInit()
        {
            AttachRecordingListener();
        }

        public void HookEvents()
        {
            if (_hooked)
            {
                return;
            }
            _browser.WindowCreated += _browser_WindowCreated;
            _browser.WindowClosed += _browser_WindowClosed;
            _hooked = true;
        }

        public void UnHookEvents()
        {
            if (!_hooked)
            {
                return;
            }
            _browser.WindowCreated -= _browser_WindowCreated;
            _browser.WindowClosed -= _browser_WindowClosed;
            DetachDocuments();
            _hooked = false;
        }

        /// <summary>
        /// Lets go of every document and event proxy the surface holds, so that the outer document does not answer
        /// while a modal dialog's surface records.
        /// </summary>
        public void ReleaseAllReferences()
        {
            DetachDocuments();
        }

        public void ShutDown()
        {
            UnHookEvents();
            _browser.EndWatcher();
            _browser.Close();
        }

        public void RefreshHandles()
        {
            _browser.ResetHandle();
            _browser.RebuildDocuments();
        }

        #endregion

        #region Document

        public void InitializeDocument()
        {
            _browser.RefreshDomTree();
        }

        /// <summary>
        /// Reads the document again and attaches the recording listeners to it; the page is then complete.
        /// </summary>
        public void AttachRecordingListener()
        {
            DetachDocuments();
            InitializeDocument();

            IHTMLDocument2 document = _browser.Document;
            if (document != null)
            {
                HtmlDocumentReference reference = new HtmlDocumentReference();
                reference.Document = document;
                reference.uniqueId = _browser.ClientId;
                reference.OnClick = new HtmlEventProxy(reference.uniqueId, "onclick", Document_OnClick);
                reference.OnMouseMove = new HtmlEventProxy(reference.uniqueId, "onmousemove", Document_OnMouseMove);
                reference.OnKeyPress = new HtmlEventProxy(reference.uniqueId, "onkeypress", Document_OnKeyPress);
                reference.OnContextMenu = new HtmlEventProxy(reference.uniqueId, "oncontextmenu", Document_OnContextMenu);
                dynamic events = document;
                events.onclick = reference.OnClick;
                events.onmousemove = reference.OnMouseMove;
                events.onkeypress = reference.OnKeyPress;
                events.oncontextmenu = reference.OnContextMenu;
                _documents.Add(reference);
            }

            if (DocumentCompleted != null)
            {
                DocumentCompleted(this, new NavigateToEventArgs(_browser.Url));
            }
        }

        private void DetachDocuments()
        {
            foreach (HtmlDocumentReference reference in _documents)
            {
                try
                {
                    dynamic events = reference.Document;
                    events.onclick = null;
                    events.onmousemove = null;
                    events.onkeypress = null;
                    events.oncontextmenu = null;
                }
                catch (Exception ex)
                {
                    // The document may already be gone with its page.
                    TraceInfo.Recording.ReportException(ex, "IERecordingSurface: detaching a document's listeners");
                }
            }
            _documents.Clear();
        }

        #endregion

        #region Navigation

        public void NavigateTo(string url)
        {
            if (Navigating != null)
            {
                Navigating(this, new NavigateToEventArgs(url));
            }
            _browser.NavigateTo(url);
            if (Navigated != null)
            {
                Navigated(this, new NavigateToEventArgs(url));
            }
        }

        public void NavigateStop()
        {
            WebBrowserClass ie = _browser.IEBrowser;
            if (ie != null)
            {
                ie.Stop();
            }
        }

        public void RefreshBrowser()
        {
            WebBrowserClass ie = _browser.IEBrowser;
            if (ie != null)
            {
                ie.Refresh();
            }
        }

        public void Back()
        {
            WebBrowserClass ie = _browser.IEBrowser;
            if (ie != null)
            {
                ie.GoBack();
            }
        }

        public void Foward()
        {
            WebBrowserClass ie = _browser.IEBrowser;
            if (ie != null)
            {
                ie.GoForward();
            }
        }

        #endregion

        #region Elements

        public void MakeElementVisible(ElementProxy proxy)
        {
            IHTMLElement native = proxy.NativeElement as IHTMLElement;
            if (native != null)
            {
                native.scrollIntoView(true);
            }
        }

        public Element GetElementFromProxy(ElementProxy proxy, bool getRectangle, out Rectangle rectangle)
        {
            if (proxy.LightElement == null && proxy.NativeElement is IHTMLElement)
            {
                proxy.LightElement = FindElement((IHTMLElement)proxy.NativeElement, proxy.Frame);
            }
            rectangle = (getRectangle && proxy.LightElement != null)
                ? proxy.LightElement.GetRectangleRelativeToContentArea()
                : Rectangle.Empty;
            return proxy.LightElement;
        }

        public Rectangle GetElementRectFromProxy(ElementProxy proxy)
        {
            Rectangle rectangle;
            GetElementFromProxy(proxy, true, out rectangle);
            return rectangle;
        }

        public ElementProxy GetElementProxy(Element e)
        {
            return new ElementProxy(e, e.OwnerBrowser == null ? null : e.OwnerBrowser.FrameInfo, null);
        }

        /// <summary>
        /// The rectangle of a native element of the given frame (null for the top document), relative to the
        /// browser's content area; empty when the element is not in the DOM read last.
        /// </summary>
        public Rectangle GetElementRectangle(IHTMLElement element, FrameInfo frame)
        {
            Element e = FindElement(element, frame);
            return e == null ? Rectangle.Empty : e.GetRectangleRelativeToContentArea();
        }

        public ITargetElement GetElementFromPoint(Point p)
        {
            ElementProxy proxy = ProxyAt(p);
            if (proxy == null)
            {
                return null;
            }
            Rectangle rectangle;
            return GetElementFromProxy(proxy, false, out rectangle);
        }

        public ITargetElement InitializeProxy(ITargetElement proxy)
        {
            return proxy;
        }

        /// <summary>
        /// In freeze mode the pointer is held where it was: the element under that client point is highlighted as if
        /// the mouse moved over it.
        /// </summary>
        public void FreezeModeMouseMove(Point clientPoint)
        {
            ElementProxy proxy = ProxyAt(clientPoint);
            if (proxy != null && DomMouseOver != null)
            {
                DomMouseOver(this, new ElementEventArgs(proxy, clientPoint, null, Keys.None));
            }
        }

        private ElementProxy ProxyAt(Point clientPoint)
        {
            IHTMLDocument2 document = _browser.Document;
            if (document == null)
            {
                return null;
            }
            IHTMLElement native = ((dynamic)document).elementFromPoint(clientPoint.X, clientPoint.Y) as IHTMLElement;
            return native == null ? null : new ElementProxy(null, null, native);
        }

        /// <summary>
        /// The DOM element of the designer browser (or of its frame) that stands for a native element: the same tag
        /// at the same place among the document's elements of that tag.
        /// </summary>
        private Element FindElement(IHTMLElement native, FrameInfo frame)
        {
            Browser owner = _browser;
            if (frame != null)
            {
                foreach (Browser b in _browser.Frames)
                {
                    if (b.FrameInfo == frame)
                    {
                        owner = b;
                    }
                }
            }
            string tag = native.tagName;
            IHTMLElementCollection all = (IHTMLElementCollection)((dynamic)native.document).getElementsByTagName(tag);
            for (int i = 0; i < all.length; i++)
            {
                if (ReferenceEquals(all.item(i, 0), native))
                {
                    return owner.Find.ByTagIndex(tag, i);
                }
            }
            return null;
        }

        #endregion

        #region Silverlight

        /// <summary>
        /// Looks up the page's Silverlight applications (the plug-ins of its object tags) and readies a recorder for
        /// each one found; connect false takes only the applications already connected.
        /// </summary>
        public void InitializeSilverlightRecorder(Window window, bool connect)
        {
            foreach (HtmlControl host in _browser.Find.AllByTagName<HtmlControl>("object"))
            {
                SilverlightApp app = SilverlightApp.GetApp(host, -1, !connect);
                if (app == null)
                {
                    continue;
                }
                if (SilverlightAppRefreshed != null)
                {
                    SilverlightAppRefreshed(this, new ArtOfTest.Common.Design.EventArguments.GenericEventArgs<IApplication>(app));
                }
                IHTMLDocument2 document = _browser.Document;
                IHTMLElement plugin = document == null ? null : ((IHTMLElementCollection)((dynamic)document)
                    .getElementsByTagName(host.BaseElement.TagName)).item(host.BaseElement.TagNameIndex, 0) as IHTMLElement;
                if (plugin != null && SilverlightRecorderInitialized != null)
                {
                    SilverlightRecorderInitialized(this, new ArtOfTest.Common.Design.EventArguments.GenericEventArgs<SilverlightRecorder>(
                        new SilverlightRecorder(app, plugin, app.UniqueId)));
                }
            }
        }

        #endregion

        #region DOM events

        /// <summary>
        /// Raises an element event for the DOM event's source element at the event's client point, with the event's
        /// modifier keys and the given data (what the translators read for the command).
        /// </summary>
        private void Raise(EventHandler<ElementEventArgs> handler, HtmlDocumentEventsArg e, object data)
        {
            IHTMLEventObj ev = e.EventObj;
            if (DisableListeners || handler == null || ev == null || ev.srcElement == null)
            {
                return;
            }
            Keys modifiers = (ev.ctrlKey ? Keys.Control : Keys.None)
                | (ev.shiftKey ? Keys.Shift : Keys.None)
                | (ev.altKey ? Keys.Alt : Keys.None);
            handler(this, new ElementEventArgs(new ElementProxy(null, null, ev.srcElement),
                new Point(ev.clientX, ev.clientY), data, modifiers));
        }

        private void Document_OnClick(object sender, HtmlDocumentEventsArg e)
        {
            IHTMLElement src = e.EventObj == null ? null : e.EventObj.srcElement;
            string tag = src == null ? string.Empty : src.tagName.ToLowerInvariant();
            string type = src == null ? string.Empty : Convert.ToString(src.getAttribute("type", 0)).ToLowerInvariant();
            if (tag == "input" && (type == "checkbox" || type == "radio"))
            {
                // The click has already changed the box: its state now is the one to record.
                Raise(Check, e, ((IHTMLInputElement)src).@checked);
            }
            else if (tag == "select")
            {
                Raise(Convert.ToString(src.getAttribute("multiple", 0)).ToLowerInvariant() == "true" ? ListBoxSelect : SetDropDown, e, null);
            }
            else
            {
                Raise(Click, e, null);
            }
        }

        private void Document_OnMouseMove(object sender, HtmlDocumentEventsArg e)
        {
            if (!ArtOfTest.WebAii.Win32.Mouse.FreezeMode)
            {
                Raise(DomMouseOver, e, null);
            }
        }

        private void Document_OnKeyPress(object sender, HtmlDocumentEventsArg e)
        {
            IHTMLElement src = e.EventObj == null ? null : e.EventObj.srcElement;
            string tag = src == null ? string.Empty : src.tagName.ToLowerInvariant();
            if (tag == "input" || tag == "textarea")
            {
                // A key press comes before the character reaches the box: the box's text so far, the typed
                // character, typed at its end.
                string text = tag == "input" ? ((IHTMLInputElement)src).value : ((IHTMLTextAreaElement)src).value;
                text = text ?? string.Empty;
                Raise(SetText, e, new TextTypingInfo(text, ((char)e.EventObj.keyCode).ToString(), text.Length, tag == "textarea"));
            }
            else
            {
                Raise(KeyboardEvent, e, (Keys)e.EventObj.keyCode);
            }
        }

        private void Document_OnContextMenu(object sender, HtmlDocumentEventsArg e)
        {
            Raise(RightClick, e, null);
        }

        #endregion

        #region Window events

        private void _browser_WindowCreated(object sender, WindowEventArgs e)
        {
            if (WindowCreated != null)
            {
                WindowCreated(this, e);
            }
        }

        private void _browser_WindowClosed(object sender, WindowEventArgs e)
        {
            // Only this surface's own window closing ends it; other windows only come and go.
            if (e.Window != null && e.Window.Handle == _hwnd && WindowClosing != null)
            {
                WindowClosing(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
