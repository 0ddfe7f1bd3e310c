/*
 * Delegates to the viewer's FitToPage, with availability inherited from FitCommandBase, which
 * requires a loaded document.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class FitToPageCommand : FitCommandBase
    {
        public FitToPageCommand(FixedDocumentViewerBase fixedDocumentViewerBase) : base(fixedDocumentViewerBase)
        {
        }

        public override void Execute(object parameter)
        {
            this.Viewer.FitToPage();
        }
    }
}
