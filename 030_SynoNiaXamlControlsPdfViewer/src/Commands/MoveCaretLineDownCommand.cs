/*
 * Moves the caret one line down in the current document.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class MoveCaretLineDownCommand : MoveCaretCommandBase
    {
        public MoveCaretLineDownCommand(FixedDocumentViewerBase viewer) : base(viewer)
        {
        }

        public override void Execute(object parameter)
        {
            // The document is rechecked because Execute can run without a prior CanExecute call,
            // so a missing document makes this a no-op.
            if (this.Viewer.Document != null)
            {
                this.Viewer.Document.CaretPosition.MoveLineDown();
            }
        }
    }
}
