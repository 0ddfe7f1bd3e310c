/*
 * Names the five upload button actions: browse, upload, cancel, pause, resume.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Upload
{
    public enum UploadButtonClickActionType
    {
        Browse,
        Upload,
        Cancel,
        Pause,
        Resume
    }
}
