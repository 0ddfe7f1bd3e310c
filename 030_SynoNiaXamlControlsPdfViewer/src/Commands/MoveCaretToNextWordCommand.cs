/*
 * Moves the caret to the next word in the current document.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class MoveCaretToNextWordCommand : MoveCaretCommandBase
    {
        public MoveCaretToNextWordCommand(FixedDocumentViewerBase viewer) : base(viewer)
        {
        }

        public override void Execute(object parameter)
        {
            if (this.Viewer.Document != null)
            {
                // When MoveToNextWord reports failure by returning false, the caret is moved to
                // the end of the current word instead.
                if (!this.Viewer.Document.CaretPosition.MoveToNextWord())
                {
                    this.Viewer.Document.CaretPosition.MoveToCurrentWordEnd();
                }
            }
        }
    }
}
