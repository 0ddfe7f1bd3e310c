/*
 * Base for the caret-moving commands, which are executable only while the viewer has a document;
 * each subclass performs one caret move.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public abstract class MoveCaretCommandBase : FixedDocumentViewerCommandBase
    {
        protected MoveCaretCommandBase(FixedDocumentViewerBase viewer) : base(viewer)
        {
        }

        public override bool CanExecuteOverride(object parameter)
        {
            return this.Viewer.Document != null;
        }
    }
}
