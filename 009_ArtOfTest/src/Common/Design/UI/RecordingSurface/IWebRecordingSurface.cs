// moved as it stood out of IRecordingSurface.cs: the web recording surface waits for the IE recorder
using ArtOfTest.Common.Design.EventArguments;
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.ObjectModel;
using System.Drawing;
using ArtOfTest.WebAii.Design;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.EventArguments;


namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    /// <summary>
    /// Web recording surface. It raises events for browser navigation, DOM input, windows and
    /// Silverlight, and controls navigation and listener hooks.
    /// </summary>
    internal interface IWebRecordingSurface : ArtOfTest.Common.Design.UI.RecordingSurface.IRecordingSurface
    {
        event EventHandler<NavigateToEventArgs> Navigating;
        event EventHandler<NavigateToEventArgs> Navigated;
        event EventHandler<NavigateToEventArgs> DocumentCompleted;
        event EventHandler<ElementEventArgs> DomMouseOver;
        event EventHandler<ElementEventArgs> Click;
        event EventHandler<ElementEventArgs> DoubleClick;
        event EventHandler<ElementEventArgs> RightClick;
        event EventHandler<ElementEventArgs> SetText;
        event EventHandler<ElementEventArgs> Check;
        event EventHandler<ElementEventArgs> SetDropDown;
        event EventHandler<ElementEventArgs> ListBoxSelect;
        event EventHandler<TranslateCommandEventArgs> DragDrop;
        event EventHandler<ElementEventArgs> KeyboardEvent;
        event EventHandler<WindowEventArgs> WindowCreated;
        event EventHandler WindowClosing;
        event EventHandler<UIEventArgs> UIEvent;
        event EventHandler DownloadComplete;
        event EventHandler<ArtOfTest.Common.Design.EventArguments.GenericEventArgs<SilverlightRecorder>> SilverlightRecorderInitialized;
        event EventHandler<XamlCommandEventArgs> SilverlightCommand;
        event EventHandler<SilverlightMouseMovedEventArgs> SilverlightMouseMove;

        Control ContainerControl { get; }
        PageUri CurrentUrl { get; }
        /// <summary>
        /// Controls whether the surface's listeners are disabled.
        /// </summary>
        bool DisableListeners { get; set; }
        bool IsDomLoaded { get; }
        DesignerBrowser DesignerBrowser { get; }
        IWebRecordingManager RecordingManager { get; }

        /// <summary>
        /// Retrieves a list of all the frame unique IDs attached to this recording surface.
        /// </summary>
        List<string> AttachedFramesUniqueId { get; }

        void NavigateTo(string url);
        void NavigateStop();
        void RefreshBrowser();
        void Back();
        void Foward();
        void MakeElementVisible(ElementProxy proxy);
        void InitializeDocument();
        void AttachRecordingListener();
        /// <summary>
        /// HookEvents and UnHookEvents are a pair. They attach and detach the surface's event
        /// handlers.
        /// </summary>
        void HookEvents();
        void UnHookEvents();
        void ShutDown();
        void RefreshHandles();

        /// <summary>
        /// Gets the element from the proxy - if the element has not been initialized, the initialization will be handled internally.
        /// </summary>
        Element GetElementFromProxy(ElementProxy proxy, bool getRectangle, out Rectangle rectangle);
        /// <summary>
        /// Gets the element's rectangle from the proxy - if the element has not been initialized, the initialization will be handled internally.
        /// </summary>
        Rectangle GetElementRectFromProxy(ElementProxy proxy);
        ElementProxy GetElementProxy(Element e);
    }

    /// <summary>
    /// Links one MSHTML document and its frame to the event proxies attached to it. uniqueId
    /// identifies the frame.
    /// </summary>
    internal struct HtmlDocumentReference
    {
        public mshtml.IHTMLDocument2 Document;
        public ArtOfTest.InternetExplorer.IEFrame Frame;
        public string uniqueId;

        public HtmlEventProxy OnClick;
        public HtmlEventProxy OnMouseMove;
        public HtmlEventProxy OnKeyPress;
        public HtmlEventProxy OnContextMenu;
    }
}
