/*
 * Scrolls down by DefaultScrollOffset, with no horizontal change and a positive vertical change.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    internal class ScrollDownCommand : ScrollCommand
    {
        public ScrollDownCommand(FixedDocumentViewerBase fixedDocumentViewerBase)
            : base(fixedDocumentViewerBase, 0, DefaultScrollOffset) { }
    }
}
