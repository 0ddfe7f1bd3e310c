namespace Telerik.Windows.Documents.FormatProviders.Html
{
    public enum StyleRepositoryExportMode
    {
        ExportStylesAsCssClasses,
        DontExportStyles,
        WithMetadata
    }
}
