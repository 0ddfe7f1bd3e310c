/*
 * Dialog kinds handled: alert, file upload, logon, or custom.
 */
namespace ArtOfTest.WebAii.TestAttributes
{
    internal enum DialogType
    {
        Alert,
        FileUpload,
        Logon,
        Custom
    }
}
