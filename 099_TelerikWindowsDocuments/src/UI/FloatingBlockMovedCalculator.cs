using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.FloatingBlocks;
using Telerik.Windows.Documents.UI.Adorner;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Works out where a dragged floating block goes: its offsets from the page it was dropped on, and the document
    /// position under its new top-left corner, where its anchor moves.
    /// </summary>
    internal static class FloatingBlockMovedCalculator
    {
        public static void CalculateFloatingBlockMovedPosition(IDocumentEditorPresenterContainer owner, BlockMovedEventArgs e, out FloatingBlockHorizontalPosition horizontalPosition, out FloatingBlockVerticalPosition verticalPosition, out DocumentPosition movePosition)
        {
            movePosition = new DocumentPosition(owner.Document);
            movePosition.SetPosition(e.NewLocation);

            // The page is the section box under the new corner, or the block's own when the corner is outside every box.
            LayoutBox pageBox = movePosition.GetCurrentSectionBox();
            if (pageBox == null && e.TargetFloatingBlock.FirstLayoutBox != null)
            {
                pageBox = e.TargetFloatingBlock.FirstLayoutBox.GetCurrentSectionBox();
            }

            RectangleF page = pageBox != null ? pageBox.ControlBoundingRectangle : RectangleF.Empty;
            horizontalPosition = new FloatingBlockHorizontalPosition(HorizontalRelativeFrom.Page, e.NewLocation.X - page.X);
            verticalPosition = new FloatingBlockVerticalPosition(VerticalRelativeFrom.Page, e.NewLocation.Y - page.Y);
        }
    }
}
