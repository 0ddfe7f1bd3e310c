using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;

namespace Telerik.TestStudio.Wpf
{
    /// <summary>
    /// The WPF recording surface's manager of a recorder connected to a WPF application.
    /// </summary>
    internal partial class WpfPkg
    {
        partial void CreateSurfaceManager(RecordingSurfaceType type, IHtmlRecorderHost host, UserSettings userSettings, ref object manager)
        {
            manager = new WpfRecordingSurfaceManager(type, host, userSettings);
        }
    }
}
