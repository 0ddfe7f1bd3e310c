/*
 * Switches the viewer to the presenter given at construction. Each instance is bound to one
 * IFixedDocumentPresenter, which it assigns to the viewer's FixedDocumentPresenter every time it
 * runs.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class SetFixedDocumentPresenterCommand : FixedDocumentViewerCommandBase
    {
        private readonly IFixedDocumentPresenter presenter;

        public SetFixedDocumentPresenterCommand(FixedDocumentViewerBase viewer, IFixedDocumentPresenter presenter)
            : base(viewer)
        {
            this.presenter = presenter;
        }

        public override void Execute(object parameter)
        {
            this.Viewer.FixedDocumentPresenter = this.presenter;
        }
    }
}
