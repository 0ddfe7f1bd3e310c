namespace Telerik.Windows.Documents.FormatProviders.Html
{
    public enum ImageExportMode
    {
        Automatic,
        Base64Encoded,
        DataUri,
        DataUriOrExternal,
        DataUriWithEvent,
        UseExternal,
        DoNotExport
    }
}
