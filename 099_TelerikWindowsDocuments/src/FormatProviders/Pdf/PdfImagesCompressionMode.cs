namespace Telerik.Windows.Documents.FormatProviders.Pdf
{
    public enum PdfImagesCompressionMode
    {
        Automatic
    }
}
