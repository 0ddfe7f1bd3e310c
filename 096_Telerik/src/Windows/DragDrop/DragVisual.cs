using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.DragDrop
{
    /// <summary>
    /// The element shown under the pointer while dragging.
    /// </summary>
    public class DragVisual : ContentControl
    {
    }

    /// <summary>
    /// Where a dropped item goes relative to the item under the pointer.
    /// </summary>
    public enum ItemDropPosition
    {
        Before,
        After,
        Inside
    }
}
