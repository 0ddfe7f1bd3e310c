/*
 * Moves the caret one line up in the current document.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class MoveCaretLineUpCommand : MoveCaretCommandBase
    {
        public MoveCaretLineUpCommand(FixedDocumentViewerBase viewer) : base(viewer)
        {
        }

        public override void Execute(object parameter)
        {
            // The document is rechecked because Execute can run without a prior CanExecute call; a
            // missing document does nothing.
            if (this.Viewer.Document != null)
            {
                this.Viewer.Document.CaretPosition.MoveLineUp();
            }
        }
    }
}
