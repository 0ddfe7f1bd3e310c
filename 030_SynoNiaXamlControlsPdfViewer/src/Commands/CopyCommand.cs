/*
 * Copies the viewer's selected text. It is enabled only in text-selection mode with a document and
 * a non-empty selection. It follows the selection of whichever document is current, so mode,
 * document and selection changes all trigger a re-query of its executability.
 */
using Telerik.Windows.Documents.Fixed.Model;

namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class CopyCommand : FixedDocumentViewerCommandBase
    {
        /// <summary>
        /// The document whose SelectionChanged handler is attached, kept so the handler can be
        /// detached when the document changes.
        /// </summary>
        private RadFixedDocument currentDocument;

        public CopyCommand(FixedDocumentViewerBase viewer) : base(viewer)
        {
            this.Viewer.ModeChanged += this.Viewer_ModeChanged;
            this.Viewer.DocumentChanged += this.Viewer_DocumentChanged;
        }

        /// <summary>
        /// Detaching from the old document before attaching to the new one prevents stale and
        /// duplicate selection notifications.
        /// </summary>
        void Viewer_DocumentChanged(object sender, System.EventArgs e)
        {
            if (this.currentDocument != null)
            {
                this.currentDocument.Selection.SelectionChanged -= Selection_SelectionChanged;
            }

            this.currentDocument = this.Viewer.Document;

            if (this.currentDocument != null)
            {
                this.currentDocument.Selection.SelectionChanged += Selection_SelectionChanged;
            }
        }

        void Selection_SelectionChanged(object sender, System.EventArgs e)
        {
            this.OnCanExecuteChanged();
        }

        void Viewer_ModeChanged(object sender, System.EventArgs e)
        {
            this.OnCanExecuteChanged();
        }

        public override bool CanExecuteOverride(object parameter)
        {
            // The null check comes first, so the short-circuit keeps Selection from being read on
            // a missing document.
            return this.Viewer.Document != null && this.Viewer.Mode == FixedDocumentViewerMode.TextSelection && !this.Viewer.Document.Selection.IsEmpty;
        }

        public override void Execute(object parameter)
        {
            // Rechecked here because Execute can be called without a prior CanExecute.
            if (this.CanExecute(parameter))
            {
                this.Viewer.Copy();
            }
        }
    }
}
