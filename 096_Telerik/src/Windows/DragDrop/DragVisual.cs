using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.DragDrop
{
    /// <summary>
    /// The element shown under the pointer while dragging.
    /// </summary>
    public class DragVisual : ContentControl
    {
        public static readonly DependencyProperty DraggedItemsSourceProperty =
            DependencyProperty.Register("DraggedItemsSource", typeof(System.Collections.IEnumerable), typeof(DragVisual), null);

        /// <summary>
        /// The items being dragged, for the cue's template to show.
        /// </summary>
        public System.Collections.IEnumerable DraggedItemsSource
        {
            get { return (System.Collections.IEnumerable)this.GetValue(DraggedItemsSourceProperty); }
            set { this.SetValue(DraggedItemsSourceProperty, value); }
        }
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
