using System.Windows;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public partial class RadTreeListView
    {
        /// <summary>
        /// Where a drag over a row would drop (set on the row under the pointer while a drag passes over the tree, which
        /// marks the row as the drag's destination too): Before in the row's upper quarter, After in its lower quarter,
        /// Inside between.
        /// </summary>
        public static readonly DependencyProperty DropPositionProperty = DependencyProperty.RegisterAttached(
            "DropPosition", typeof(TreeListViewDropPosition), typeof(RadTreeListView), new PropertyMetadata(TreeListViewDropPosition.Inside));

        /// <summary>
        /// The index of the column whose cells show the tree's levels (the expander and the indent).
        /// </summary>
        public static readonly DependencyProperty HierarchyColumnIndexProperty = DependencyProperty.Register(
            "HierarchyColumnIndex", typeof(int), typeof(RadTreeListView), new PropertyMetadata(0));

        public RadTreeListView()
        {
            // The tunnelling drag over comes first: the row's drop position is set before the drop targets are asked.
            this.AddHandler(System.Windows.DragDrop.PreviewDragOverEvent, new DragEventHandler(this.OnPreviewDragOverSetDropPosition), true);
            this.RowIsExpandedChanged += this.OnRowIsExpandedChanged;
        }

        public int HierarchyColumnIndex
        {
            get { return (int)this.GetValue(HierarchyColumnIndexProperty); }
            set { this.SetValue(HierarchyColumnIndexProperty, value); }
        }

        private void OnPreviewDragOverSetDropPosition(object sender, DragEventArgs e)
        {
            DependencyObject element = e.OriginalSource as DependencyObject;
            GridViewRow row = element as GridViewRow ?? (element == null ? null : element.ParentOfType<GridViewRow>());
            if (row == null || row.ActualHeight <= 0)
            {
                return;
            }

            double y = e.GetPosition(row).Y;
            TreeListViewDropPosition position = TreeListViewDropPosition.Inside;
            if (y < row.ActualHeight / 4)
            {
                position = TreeListViewDropPosition.Before;
            }
            else if (y > row.ActualHeight * 3 / 4)
            {
                position = TreeListViewDropPosition.After;
            }

            row.SetValue(DropPositionProperty, position);
            // The row is the drag's destination (the drop query and info name it).
            Telerik.Windows.Controls.DragDrop.RadDragAndDropManager.SetAllowDrop(row, true);
        }
    }
}
