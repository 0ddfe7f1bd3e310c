/*
 * Prints the viewer's document through Viewer.Print, and can run only once a document with a
 * non-null Pages collection is loaded.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class PrintPdfDocumentCommand : FixedDocumentViewerCommandBase
    {
        public PrintPdfDocumentCommand(FixedDocumentViewerBase fixedDocumentViewerBase)
            : base(fixedDocumentViewerBase) { }

        public override void Execute(object parameter)
        {            
            this.Viewer.Print();     
        }

        public override bool CanExecuteOverride(object parameter)
        {
            return this.Viewer.Document != null && this.Viewer.Document.Pages != null;
        }
    }
}
