/*
 * Scrolls left by passing the negative DefaultScrollOffset as the horizontal change, with no
 * vertical change.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    internal class ScrollLeftCommand : ScrollCommand
    {
        public ScrollLeftCommand(FixedDocumentViewerBase fixedDocumentViewerBase)
            : base(fixedDocumentViewerBase, -DefaultScrollOffset, 0) { }
    }
}
