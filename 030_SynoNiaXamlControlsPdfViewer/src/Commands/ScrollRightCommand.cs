/*
 * Scrolls right by DefaultScrollOffset horizontally and leaves the vertical offset unchanged.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    internal class ScrollRightCommand : ScrollCommand
    {
        public ScrollRightCommand(FixedDocumentViewerBase fixedDocumentViewerBase)
            : base(fixedDocumentViewerBase, DefaultScrollOffset, 0) { }
    }
}
