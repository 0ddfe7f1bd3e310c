// moved as it stood out of IRecordingManager.cs: the web recording manager waits with the web recording surface
namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    /// <summary>
    /// Web recording manager. It adds the web-specific recording surface.
    /// </summary>
    internal interface IWebRecordingManager : ArtOfTest.Common.Design.UI.RecordingSurface.IRecordingManager
    {
        IWebRecordingSurface Recorder { get; }
    }
}
