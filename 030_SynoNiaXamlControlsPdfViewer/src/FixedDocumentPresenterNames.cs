namespace SynoNia.Xaml.Controls.PdfViewer
{
    /// <summary>
    /// Contains the names of RadFixedDocumentViewer template parts.
    /// </summary>
    public class FixedDocumentPresenterNames
    {
        /// <summary>
        /// Multiple pages presenter name.
        /// </summary>
        public const string FixedDocumentPagesPresenter = "FixedDocumentPagesPresenter";

        /// <summary>
        /// Single page presenter name.
        /// </summary>
        public const string FixedDocumentSinglePageViewPresenter = "FixedDocumentSinglePageViewPresenter";
    }
}
