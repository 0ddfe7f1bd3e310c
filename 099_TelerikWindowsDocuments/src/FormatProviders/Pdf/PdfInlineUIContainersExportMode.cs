namespace Telerik.Windows.Documents.FormatProviders.Pdf
{
    public enum PdfInlineUIContainersExportMode
    {
        Image
    }
}
