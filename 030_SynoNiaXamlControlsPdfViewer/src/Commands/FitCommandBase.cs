/*
 * Base for the fit commands, which are executable only while the viewer has a document; subclasses
 * supply the fit action.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public abstract class FitCommandBase : FixedDocumentViewerCommandBase
    {
        public FitCommandBase(FixedDocumentViewerBase viewer) : base(viewer)
        {
        }

        public override bool CanExecuteOverride(object parameter)
        {
            return this.Viewer.Document != null;
        }
    }
}
