namespace Telerik.Windows.Documents.FormatProviders.Pdf
{
    public enum PdfCommentsExportMode
    {
        None
    }
}
