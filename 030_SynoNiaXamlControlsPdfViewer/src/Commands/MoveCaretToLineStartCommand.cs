/*
 * Moves the caret to the start of its current line.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class MoveCaretToLineStartCommand : MoveCaretCommandBase
    {
        public MoveCaretToLineStartCommand(FixedDocumentViewerBase viewer) : base(viewer)
        {
        }

        public override void Execute(object parameter)
        {
            // The document is rechecked because Execute can run without a prior CanExecute call;
            // with no document loaded the call does nothing.
            if (this.Viewer.Document != null)
            {
                this.Viewer.Document.CaretPosition.MoveToLineStart();
            }
        }
    }
}
