/*
 * Scrolls up by passing the negative DefaultScrollOffset as the vertical change, with no
 * horizontal change.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    internal class ScrollUpCommand : ScrollCommand
    {
        public ScrollUpCommand(FixedDocumentViewerBase fixedDocumentViewerBase)
            : base(fixedDocumentViewerBase, 0, -DefaultScrollOffset) { }
    }
}
