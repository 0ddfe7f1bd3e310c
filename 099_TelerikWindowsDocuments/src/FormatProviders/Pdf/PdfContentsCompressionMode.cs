namespace Telerik.Windows.Documents.FormatProviders.Pdf
{
    public enum PdfContentsCompressionMode
    {
        Automatic
    }
}
