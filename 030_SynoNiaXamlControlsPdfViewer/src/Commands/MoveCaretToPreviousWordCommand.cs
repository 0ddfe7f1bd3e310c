/*
 * Moves the caret of the loaded document back to the previous word; Execute does nothing while the
 * viewer's Document is null.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class MoveCaretToPreviousWordCommand : MoveCaretCommandBase
    {
        public MoveCaretToPreviousWordCommand(FixedDocumentViewerBase viewer)
            : base(viewer) { }

        public override void Execute(object parameter)
        {
            if (this.Viewer.Document != null)
            {
                this.Viewer.Document.CaretPosition.MoveToPreviousWord();
            }
        }
    }
}
