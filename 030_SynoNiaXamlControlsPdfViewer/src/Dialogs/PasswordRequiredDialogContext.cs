namespace SynoNia.Xaml.Controls.PdfViewer.Dialogs
{
    /// <summary>
    /// A class that provieds data for showing <see cref="PasswordRequiredDialog"/>.
    /// </summary>
    public class PasswordRequiredDialogContext : FixedDocumentViewerDialogContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PasswordRequiredDialogContext"/> class.
        /// </summary>
        /// <param name="fixedDocumentViewer"><see cref="FixedDocumentViewerBase"/></param>
        public PasswordRequiredDialogContext(FixedDocumentViewerBase fixedDocumentViewer)
            : base(fixedDocumentViewer)
        {
        }
    }
}
