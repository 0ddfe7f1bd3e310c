using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Where a dropped row goes relative to the row it is dropped on.
    /// </summary>
    public enum TreeListViewDropPosition
    {
        Before,
        Inside,
        After
    }

    /// <summary>
    /// The visual of a drag from a tree list or a list: the dragged items, each shown by DisplayMemberPath.
    /// </summary>
    public class TreeListViewDragCue : ItemsControl
    {
    }
}
