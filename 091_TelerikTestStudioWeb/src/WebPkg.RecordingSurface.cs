using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;

namespace Telerik.TestStudio.Web
{
    /// <summary>
    /// The web recording surface's manager of a recorder host.
    /// </summary>
    internal partial class WebPkg
    {
        partial void CreateSurfaceManager(RecordingSurfaceType type, IHtmlRecorderHost host, UserSettings userSettings, ref object manager)
        {
            manager = new WebRecordingSurfaceManager(type, host, userSettings);
        }
    }
}
