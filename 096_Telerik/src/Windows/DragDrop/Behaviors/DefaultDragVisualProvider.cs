using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// Supplies the drag visual of a drag operation.
    /// </summary>
    public class DefaultDragVisualProvider
    {
        internal virtual DragVisual GetDragVisual()
        {
            return new DragVisual();
        }
    }

    /// <summary>
    /// Creates and places the drop cue of a list box.
    /// </summary>
    public interface IDropVisualProvider
    {
        FrameworkElement CreateDropVisual();

        Point GetLocation(RadListBoxItem container, Panel panel);

        Thickness GetDropCueHighlightMargin(RadListBoxItem container, Panel panel, FrameworkElement dropVisual);

        void VisualizeDropPlaceholderStarted(RadListBoxItem container, Panel panel, object dataItem, FrameworkElement dropVisual);

        void VisualizeDropPlaceholderEnded(RadListBoxItem container, Panel panel, object dataItem, FrameworkElement dropVisual);
    }
}
