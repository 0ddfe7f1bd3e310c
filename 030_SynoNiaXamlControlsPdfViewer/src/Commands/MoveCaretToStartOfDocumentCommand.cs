/*
 * Places the caret of the loaded document at the start of the document; Execute returns without
 * effect when the viewer's Document is null.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class MoveCaretToStartOfDocumentCommand : MoveCaretCommandBase
    {
        public MoveCaretToStartOfDocumentCommand(FixedDocumentViewerBase viewer) 
            : base(viewer) { }

        public override void Execute(object parameter)
        {
            if (this.Viewer.Document != null)
            {
                this.Viewer.Document.CaretPosition.MoveToStartOfDocument();
            }
        }
    }
}
