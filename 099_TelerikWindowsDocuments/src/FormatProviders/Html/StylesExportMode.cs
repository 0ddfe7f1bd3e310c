namespace Telerik.Windows.Documents.FormatProviders.Html
{
    public enum StylesExportMode
    {
        Classes,
        Inline,
        Preserve
    }
}
