/*
 * Selects all text of the loaded document. The command can run only when text operations are
 * supported for that document and the viewer is in TextSelection mode.
 */
using System;
using SynoNia.Xaml.Controls.PdfViewer.Utilities;

namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class SelectAllCommand : FixedDocumentViewerCommandBase
    {
        public SelectAllCommand(FixedDocumentViewerBase viewer)
            : base(viewer)
        {
            // A mode change alters the result of CanExecuteOverride, so the handler below calls
            // OnCanExecuteChanged for each one.
            this.Viewer.ModeChanged += this.Viewer_ModeChanged;
        }

        public override bool CanExecuteOverride(object parameter)
        {
            return UIHelper.AreTextOperationsSupported(this.Viewer.Document) &&
                   this.Viewer.Mode == FixedDocumentViewerMode.TextSelection;
        }

        public override void Execute(object parameter)
        {
            if (this.CanExecute(parameter))
            {
                this.Viewer.Document.Selection.SelectAll();
            }
        }

        private void Viewer_ModeChanged(object sender, EventArgs e)
        {
            this.OnCanExecuteChanged();
        }

    }
}
