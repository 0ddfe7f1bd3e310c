using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ServiceModel;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Properties;

namespace ArtOfTest.WebAii.Design
{
    #region Enums

    /// <summary>
    /// Contains UI settings for design-time settings on the design surface
    /// </summary>
    public enum UserSettingsSection
    {
        /// <summary>
        /// Contains information applicable to the AutomationOverlaySurface
        /// </summary>
        AutomationOverlaySurface,

        /// <summary>
        /// Contains information applicable to the ElementIdentification
        /// </summary>
        ElementIdentification,

        /// <summary>
        /// Contains information applicable to recording
        /// </summary>
        Recording,

        /// <summary>
        /// Translators related information
        /// </summary>
        Translators,
    }

    #endregion
}

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    #region IRecorderHost

    /// <summary>
    /// WCF contract between the recording surface and its host. Changing the namespace breaks
    /// compatibility with clients built against the old contract. Known types are resolved through
    /// Loader.GetKnownTypes so that derived descriptors can be serialized.
    /// </summary>
    [ServiceContract(Namespace = "http://artoftest.webaii.designcanvas.11")]
    [ServiceKnownType("GetKnownTypes", typeof(Loader))]
    public interface IRecorderHost
    {
        /// <summary>
        /// Inserts steps in current project
        /// </summary>
        [OperationContract]
        void RecordDescriptorsInProject(AutomationDescriptor[] descriptors);

        /// <summary>
        /// Add an independent element to the end of the project
        /// </summary>
        [OperationContract]
        void AddIndependentElement(ElementDescriptor element);

        /// <summary>
        /// Determines if the recording surface is visible or not
        /// </summary>
        [OperationContract]
        bool IsRecordingSurfaceVisible();

        /// <summary>
        /// Prints a debug message on the surface
        /// </summary>
        [OperationContract]
        void DebugPrint(String message);

        /// <summary>
        /// Logs a log entry to the host
        /// </summary>
        [OperationContract]
        void Log(LogEntry entry);

        /// <summary>
        /// Registers the current recording surface instance id
        /// </summary>
        [OperationContract]
        void RegisterInstance(int instanceId);

        /// <summary>
        /// Returns whether anticipate is enabled or not
        /// </summary>
        [OperationContract]
        HostPopupAnticipateState GetAnticipateState();

        /// <summary>
        /// Returns the user settings object
        /// </summary>
        [OperationContract]
        UserSettings GetUserSettings();

        /// <summary>
        /// Returns the type of host
        /// </summary>
        [OperationContract]
        HostType GetHostType();

        /// <summary>
        /// Sets anticipate against native popups for the browser
        /// </summary>
        [OperationContract]
        void SetAnticipateState(HostPopupAnticipateState state);
    }
    #endregion

    /// <summary>
    /// Manages recording and highlighting for a recording surface
    /// </summary>
    internal interface IRecordingManager
    {
        /// <summary>
        /// Gets/sets whether recording is on
        /// </summary>
        bool IsRecording { get; set; }

        /// <summary>
        /// Gets/sets whether highlighting is on
        /// </summary>
        bool IsHighlightEnabled { get; set; }

        /// <summary>
        /// Returns the recorder host
        /// </summary>
        IRecorderHost Host { get; }

        /// <summary>
        /// Returns the translation manager
        /// </summary>
        TranslationManager TranslationManager { get; }

        /// <summary>
        /// Returns the recording surface
        /// </summary>
        IRecordingSurface Recorder { get; }

        /// <summary>
        /// Adds an independent element of the given custom type
        /// </summary>
        void AddIndependentElement(Element element, Type customType);

        /// <summary>
        /// Resets the recording surface
        /// </summary>
        void ResetSurface();
    }

    /// <summary>
    /// The browser recording surface. It raises DOM and navigation events and exposes the
    /// navigation commands, listener attachment and element lookup.
    /// </summary>
    internal interface IRecordingSurface
    {
        #region Events

        /// <summary>
        /// Fires right after navigation has started
        /// </summary>
        event EventHandler<NavigateToEventArgs> Navigating;

        /// <summary>
        /// Right after a navigation, before onload event firings
        /// </summary>
        event EventHandler<NavigateToEventArgs> Navigated;

        /// <summary>
        /// Marks the document completed event.
        /// </summary>
        event EventHandler<NavigateToEventArgs> DocumentCompleted;

        /// <summary>
        /// Dom Mouse Over event
        /// </summary>
        event EventHandler<ElementEventArgs> DomMouseOver;

        /// <summary>
        /// DOM Click event
        /// </summary>
        event EventHandler<ElementEventArgs> Click;

        /// <summary>
        /// DOM double click event
        /// </summary>
        event EventHandler<ElementEventArgs> DoubleClick;

        /// <summary>
        /// DOM right click event fires on mouse up of the right click
        /// </summary>
        event EventHandler<ElementEventArgs> RightClick;

        /// <summary>
        /// Dom set text event
        /// </summary>
        event EventHandler<ElementEventArgs> SetText;

        /// <summary>
        /// DOM checked event
        /// </summary>
        event EventHandler<ElementEventArgs> Check;

        /// <summary>
        /// Dom set dropdown event
        /// </summary>
        event EventHandler<ElementEventArgs> SetDropDown;

        /// <summary>
        /// Drag and drop event
        /// </summary>
        event EventHandler<TranslateCommandEventArgs> DragDrop;

        /// <summary>
        /// DOM show context menu event
        /// </summary>
        event EventHandler<GenericEventArgs<Point>> ShowContextMenu;

        /// <summary>
        /// DOM key press event
        /// </summary>
        event EventHandler<KeyBoardEventArgs> DomKeyPress;

        /// <summary>
        /// Wrap of CustomNativeWindow.WindowCreated
        /// </summary>
        event EventHandler<ArtOfTest.WebAii.Design.Win32.WindowEventArgs> WindowCreated;

        /// <summary>
        /// A window closing event
        /// </summary>
        event EventHandler WindowClosing;

        /// <summary>
        /// A UI event fired from the native
        /// </summary>
        event EventHandler<UIEventArgs> UIEvent;

        /// <summary>
        /// Fires when ever a download is completed
        /// </summary>
        event EventHandler DownloadComplete;

        #endregion

        /// <summary>
        /// Returns the recording surface panel
        /// </summary>
        Control ContainerControl { get; }

        /// <summary>
        /// Returns the current url
        /// </summary>
        PageUri CurrentUrl { get; }

        /// <summary>
        /// Returns the UI custom native window for this recording surface
        /// </summary>
        CustomNativeWindow NativeWindow { get; }

        /// <summary>
        /// Determines if the current page has a loaded document or not
        /// </summary>
        bool IsDomLoaded { get; }

        /// <summary>
        /// Returns the element that hosts the browser
        /// </summary>
        DesignerBrowser DesignerBrowser { get; }

        /// <summary>
        /// Defines the recording manager
        /// </summary>
        IRecordingManager RecordingManager { get; }

        /// <summary>
        /// Returns list of currently attached frames. This is cleared after each "SetTopDocument(..)" call.
        /// </summary>
        List<String> AttachedFramesUniqueId { get; }

        /// <summary>
        /// Navigates the recording surface to the URL specified
        /// </summary>
        void NavigateTo(string url);

        /// <summary>
        /// Stops current navigation
        /// </summary>
        void NavigateStop();

        /// <summary>
        /// Refreshes the page
        /// </summary>
        void RefreshBrowser();

        /// <summary>
        /// Navigates back
        /// </summary>
        void Back();

        /// <summary>
        /// Navigate foward
        /// </summary>
        void Foward();

        /// <summary>
        /// Brings the element identified by the proxy into view.
        /// </summary>
        void MakeElementVisible(ElementProxy proxy);

        /// <summary>
        /// Initializes the document and hooks all related events
        /// </summary>
        void InitializeDocument();

        /// <summary>
        /// Attach the shims and events required on the loaded document
        /// </summary>
        void AttachRecordingListener();

        /// <summary>
        /// Hooks events
        /// </summary>
        void HookEvents();

        /// <summary>
        /// UnHooks events
        /// </summary>
        void UnHookEvents();

        /// <summary>
        /// shuts down this instance
        /// </summary>
        void ShutDown();

        /// <summary>
        /// Annotates current browser image
        /// </summary>
        void AnnotateImage();

        /// <summary>
        /// Returns the element from a point inside the document
        /// </summary>
        Element GetElementFromPoint(Point p);

        /// <summary>
        /// Returns an interop element for the supplied element proxy
        /// </summary>
        Element GetElementFromProxy(ElementProxy proxy, bool getRectangle, out Rectangle rectangle);

        /// <summary>
        /// Returns the rectangle of the element identified by the proxy.
        /// </summary>
        Rectangle GetElementRectFromProxy(ElementProxy proxy);

        /// <summary>
        /// Builds a proxy that identifies the given element, for use with the proxy-based lookups
        /// above.
        /// </summary>
        ElementProxy GetElementProxy(Element e);
    }
}
