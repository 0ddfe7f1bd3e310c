using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.Extensibility
{
    /// <summary>
    /// Designer/Execution extension interface for allowing tampering
    /// with UserSettings passed to a WebAii.Controls.Controller
    /// when an automation pipeline gets created (Silverlight, WPF, Web)
    /// 
    /// To register this interface, use the RegisterExtension methods
    /// in the DesignerEngine and/or TestStudioEngine
    /// </summary>
    public interface IInspectWebSettings
    {
        /// <summary>
        /// This iterface is called after a controller object is created.
        /// This allows a chance to modify the Controller/Controller.Settings
        /// object to prepare specific requirements. 
        /// </summary>
        /// <param name="settings">The WebAii.Controls Controller</param>
        void InspectWebSettings(UserSettings settings);
    }
}
