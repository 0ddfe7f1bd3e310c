/*
 * Scrolls the viewer by a fixed pair of offsets set at construction, adding them to the current
 * horizontal and vertical scroll offsets.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class ScrollCommand : FixedDocumentViewerCommandBase
    {
        /// <summary>
        /// Step size used by the four directional subclasses; for example, scrolling down from a
        /// vertical offset of 100 moves it to 115.
        /// </summary>
        internal const double DefaultScrollOffset = 15;

        private readonly double offsetX;
        private readonly double offsetY;

        public ScrollCommand(FixedDocumentViewerBase fixedDocumentViewerBase, double offsetX, double offsetY)
            : base(fixedDocumentViewerBase)
        {
            this.offsetX = offsetX;
            this.offsetY = offsetY;
        }

        public override void Execute(object parameter)
        {
            this.Viewer.ScrollToHorizontalOffset(this.Viewer.HorizontalScrollOffset + this.offsetX);
            this.Viewer.ScrollToVerticalOffset(this.Viewer.VerticalScrollOffset + this.offsetY);
        }
    }
}
