/*
 * Groups the PDF export options. The constructor turns on page body background drawing, sets
 * comment export to none, and sets automatic compression for both contents and images with each
 * deflater level at 0. Both inline and floating UI containers default to image mode. It also
 * creates a fresh PdfDocumentInfo, so metadata can be set without first assigning one.
 */
namespace Telerik.Windows.Documents.FormatProviders.Pdf
{
    public class PdfExportSettings
    {
        public PdfExportSettings()
        {
            this.DrawPageBodyBackground = true;
            this.CommentsExportMode = PdfCommentsExportMode.None;
            this.ContentsCompressionMode = PdfContentsCompressionMode.Automatic;
            // No range check exists on these levels; any int a caller assigns is stored as is.
            this.ContentsDeflaterCompressionLevel = 0;
            this.ImagesCompressionMode = PdfImagesCompressionMode.Automatic;
            this.ImagesDeflaterCompressionLevel = 0;
            this.InlineUIContainersExportMode = PdfInlineUIContainersExportMode.Image;
            // Floating containers reuse the inline export-mode enum type rather than a separate
            // one.
            this.FloatingUIContainersExportMode = PdfInlineUIContainersExportMode.Image;

            // Each settings object gets its own PdfDocumentInfo. The setter can still replace it,
            // including with null.
            this.DocumentInfo = new PdfDocumentInfo();
        }

        public PdfInlineUIContainersExportMode InlineUIContainersExportMode { get; set; }

        public PdfInlineUIContainersExportMode FloatingUIContainersExportMode { get; set; }

        public int ContentsDeflaterCompressionLevel { get; set; }

        public PdfContentsCompressionMode ContentsCompressionMode { get; set; }

        public PdfImagesCompressionMode ImagesCompressionMode { get; set; }

        public int ImagesDeflaterCompressionLevel { get; set; }

        public bool DrawPageBodyBackground { get; set; }

        public PdfCommentsExportMode CommentsExportMode { get; set; }

        public PdfDocumentInfo DocumentInfo { get; set; }
    }
}
