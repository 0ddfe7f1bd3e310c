using Telerik.Windows.Documents.Utilities;

namespace SynoNia.Xaml.Controls.PdfViewer.Dialogs
{
    /// <summary>
    /// Provides data for showing dialog that have property <see cref="FixedDocumentViewerDialogContext.FixedDocumentViewer"/>.
    /// </summary>
    public abstract class FixedDocumentViewerDialogContext
    {
        private readonly FixedDocumentViewerBase fixedDocumentViewer;

        /// <summary>
        /// Gets the <see cref="FixedDocumentViewerBase"/> instance.
        /// </summary>
        public FixedDocumentViewerBase FixedDocumentViewer
        {
            get
            {
                return this.fixedDocumentViewer;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedDocumentViewerDialogContext"/> class.
        /// </summary>
        /// <param name="fixedDocumentViewer">The parent <see cref="FixedDocumentViewerBase"/>.</param>
        public FixedDocumentViewerDialogContext(FixedDocumentViewerBase fixedDocumentViewer)
        {
            // A null viewer throws at construction, so FixedDocumentViewer is never null on a
            // constructed context.
            Guard.ThrowExceptionIfNull(fixedDocumentViewer, "fixedDocumentViewer");

            this.fixedDocumentViewer = fixedDocumentViewer;
        }
    }
}
