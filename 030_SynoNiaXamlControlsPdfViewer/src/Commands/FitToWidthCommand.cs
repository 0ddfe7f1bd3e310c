/*
 * Delegates to the viewer's FitToWidth, with availability inherited from FitCommandBase, which
 * requires a loaded document.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class FitToWidthCommand : FitCommandBase
    {
        public FitToWidthCommand(FixedDocumentViewerBase fixedDocumentViewerBase) : base(fixedDocumentViewerBase)
        {
        }

        public override void Execute(object parameter)
        {
            this.Viewer.FitToWidth();
        }
    }
}
