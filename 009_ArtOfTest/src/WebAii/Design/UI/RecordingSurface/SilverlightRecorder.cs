// Declared nowhere in the first commit; written from its callers (the web recording surface's event that a
// Silverlight application's recorder is ready, and the web manager that maps its mouse moves onto the page).
using mshtml;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    /// <summary>
    /// The recorder of one Silverlight application of the page: the application, the plug-in element that hosts it
    /// and the application's id.
    /// </summary>
    internal class SilverlightRecorder
    {
        public SilverlightRecorder(SilverlightApp ownerApp, IHTMLElement pluginElement, string appId)
        {
            OwnerApp = ownerApp;
            PluginElement = pluginElement;
            AppId = appId;
        }

        public SilverlightApp OwnerApp { get; private set; }

        public IHTMLElement PluginElement { get; private set; }

        public string AppId { get; private set; }
    }
}
