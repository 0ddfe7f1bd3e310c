/*
 * Moves the caret of the loaded document back by one position; when the viewer has no document,
 * Execute returns without doing anything.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class MoveCaretToPreviousCharacterCommand : MoveCaretCommandBase
    {
        public MoveCaretToPreviousCharacterCommand(FixedDocumentViewerBase viewer)
            : base(viewer) { }

        public override void Execute(object parameter)
        {
            if (this.Viewer.Document != null)
            {
                this.Viewer.Document.CaretPosition.MoveToPreviousPosition();
            }
        }
    }
}
