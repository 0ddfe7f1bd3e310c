using ArtOfTest.WebAii.Design.ProjectModel;
using System.ServiceModel;
using System.Xml.Serialization;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    
    
    
    /// <summary>
    /// Whether the designer browser runs standalone or as a modal IE window.
    /// </summary>
    public enum DesignerBrowserType
    {
        Standalone,
        IEModal
    }

    public enum HostType
    {
        /// <summary>
        /// The standard host that is the Design Canvas
        /// </summary>
        DesignCanvas,
        /// <summary>
        /// The host of the SketchPad toolwindow
        /// </summary>
        SketchPadHost
    }

    public enum FloatingUIMode
    {
        /// <summary>
        /// Used when the Debugger is running.
        /// </summary>
        Debug,
        /// <summary>
        /// Used when TestCanvas is used without the Debugger.
        /// </summary>
        Normal, 
        /// <summary>
        /// Used when a Test is Executing.
        /// </summary>
        Execution,
        /// <summary>
        /// No floating UI is supported, this is usually happening
        /// when the IHtmlRecorderHost object is currently in the 
        /// transition of switching to another WebAiiTest.
        /// </summary>
        None
    }

    /// <summary>
    /// Represents the states of the HostPopupAnticipator object
    /// </summary>
    public enum HostPopupAnticipateState
    {
        /// <summary>
        /// This means the Host is running and is running in Debug Mode 
        /// meaning debugging started.
        /// </summary>
        Debug,
        /// <summary>
        /// This means Anticipator is ready and is not moved from its current state.
        /// </summary>
        Idle,
        /// <summary>
        /// This means that Anticipator found a popup window and is waiting
        /// for the detached process to attach.
        /// </summary>
        WaitingForDetachedBrowser,
        /// <summary>
        /// This means that Anticipator found a popup window and is waiting
        /// for the recorder to come back with the dialog that the 
        /// popup caused to recorder. For example this dialog can be the 
        /// usual "Add to test?" dialog or a file drop dialog.
        /// </summary>
        WaitingForPopup,
        /// <summary>
        /// This means that the Host expects the popup the recorder attaches to
        /// to be closed, so the recorder records its close too.
        /// </summary>
        Close
    }    

    /// <summary>
    /// The contract used by HTML Recorder Host.
    /// </summary>
    [ServiceContract(
       Namespace="http://designcanvas.example/11", 
       CallbackContract=typeof(IHtmlRecorderHostEventCallbacks)
     )]
    [ServiceKnownType("GetKnownTypes", typeof(ArtOfTest.Common.Design.Loader))]
    public interface IHtmlRecorderHost: ArtOfTest.Common.Design.UI.RecordingSurface.IRecorderHost
    {
        /// <summary>
        /// Returns the UserSettings
        /// </summary>
        /// <returns>Returns the UserSettings</returns>
        [OperationContract]
        UserSettings GetUserSettings();

        /// <summary>
        /// Tells the caller which host is answering: the design canvas or the sketch pad.
        /// </summary>
        [OperationContract]
        HostType GetHostType();

        /// <summary>
        /// Names of the types the host can serialize, so both sides of the channel can agree on
        /// them.
        /// </summary>
        [OperationContract]
        System.Collections.Generic.List<string> GetSerializableTypes();

        /// <summary>
        /// The state of the host's popup anticipation (Close: the popup the recorder attaches to is expected to close).
        /// </summary>
        [OperationContract]
        HostPopupAnticipateState GetAnticipateState();
    }
}
