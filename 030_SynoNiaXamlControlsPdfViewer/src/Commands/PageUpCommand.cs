/*
 * Moves the viewer back one page, and calls OnCanExecuteChanged after every current-page change
 * because whether it can run depends on the page number.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class PageUpCommand : FixedDocumentViewerCommandBase
    {
        public PageUpCommand(FixedDocumentViewerBase fixedDocumentViewerBase)
            : base(fixedDocumentViewerBase)
        {
            this.Viewer.CurrentPageChanged += (sender, e) =>
            {
                this.OnCanExecuteChanged();
            };
        }

        public override void Execute(object parameter)
        {
            this.Viewer.PageUp();
        }

        public override bool CanExecuteOverride(object parameter)
        {
            // Enabled from page 2 onward, since page 1 has no earlier page.
            return this.Viewer.Document != null && this.Viewer.CurrentPageNumber > 1;
        }
    }
}
