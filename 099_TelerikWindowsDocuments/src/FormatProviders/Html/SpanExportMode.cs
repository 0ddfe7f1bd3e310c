namespace Telerik.Windows.Documents.FormatProviders.Html
{
    public enum SpanExportMode
    {
        ForceToAlwaysExport
    }
}
