/*
 * Moves the caret forward by one position.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class MoveCaretToNextCharacterCommand : MoveCaretCommandBase
    {
        public MoveCaretToNextCharacterCommand(FixedDocumentViewerBase viewer) : base(viewer)
        {
        }

        public override void Execute(object parameter)
        {
            // The document is rechecked because Execute can run without a prior CanExecute call;
            // with no document loaded the call does nothing.
            if (this.Viewer.Document != null)
            {
                this.Viewer.Document.CaretPosition.MoveToNextPosition();
            }
        }
    }
}
