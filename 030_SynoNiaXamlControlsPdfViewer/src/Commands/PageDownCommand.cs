/*
 * Moves the viewer forward one page, and calls OnCanExecuteChanged after every current-page change
 * because whether it can run depends on the page number.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class PageDownCommand : FixedDocumentViewerCommandBase
    {
        public PageDownCommand(FixedDocumentViewerBase fixedDocumentViewerBase)
            : base(fixedDocumentViewerBase)
        {
            this.Viewer.CurrentPageChanged += (sender, e) =>
            {
                this.OnCanExecuteChanged();
            };
        }

        public override void Execute(object parameter)
        {
            this.Viewer.PageDown();
        }

        public override bool CanExecuteOverride(object parameter)
        {
            var currentPage = this.Viewer.CurrentPageNumber;
            // Page numbers count from 1: in a 10-page document, page 9 enables the command and
            // page 10 disables it, as does page 0.
            return this.Viewer.Document != null && currentPage > 0 && currentPage < this.Viewer.Document.Pages.Count;
        }
    }
}
