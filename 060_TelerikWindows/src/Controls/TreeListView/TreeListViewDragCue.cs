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
        /// <summary>
        /// The text shown beside the dragged items: where they would drop.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DragTooltipContentProperty = System.Windows.DependencyProperty.Register(
            "DragTooltipContent", typeof(object), typeof(TreeListViewDragCue), new System.Windows.PropertyMetadata(null));

        public object DragTooltipContent
        {
            get { return this.GetValue(DragTooltipContentProperty); }
            set { this.SetValue(DragTooltipContentProperty, value); }
        }
    }
}
