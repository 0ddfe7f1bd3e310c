/*
 * Moves the caret to the end of the current document.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class MoveCaretToEndOfDocumentCommand : MoveCaretCommandBase
    {
        public MoveCaretToEndOfDocumentCommand(FixedDocumentViewerBase viewer) : base(viewer)
        {
        }

        public override void Execute(object parameter)
        {
            // The document is rechecked because Execute can run without a prior CanExecute call,
            // so when no document is loaded nothing happens.
            if (this.Viewer.Document != null)
            {
                this.Viewer.Document.CaretPosition.MoveToEndOfDocument();
            }
        }
    }
}
