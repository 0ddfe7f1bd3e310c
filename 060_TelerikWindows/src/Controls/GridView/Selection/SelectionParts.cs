using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView.Selection
{
    /// <summary>
    /// Selection by dragging the mouse: the press prepares it at a row or cell, and once the
    /// mouse has moved further than the system drag distance, the selection runs from there to
    /// the row or cell under the mouse, until the drag ends.
    /// </summary>
    internal partial class SelectionDrag
    {
        private readonly GridViewDataControl owner;
        private Point? startPoint;
        private bool byCells;
        private object startItem;
        private GridViewCellInfo startCell;

        public SelectionDrag(GridViewDataControl owner)
        {
            this.owner = owner;
        }

        public bool IsDragging { get; private set; }

        public void PrepareForRowDragging(Point mousePosition)
        {
            this.Prepare(mousePosition, false);
        }

        public void PrepareForCellDragging(Point mousePosition)
        {
            this.Prepare(mousePosition, true);
        }

        public void ProcessMouseMove(Point mousePosition)
        {
            if (!this.startPoint.HasValue || Mouse.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            Vector moved = mousePosition - this.startPoint.Value;
            if (!this.IsDragging && Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            this.IsDragging = true;
            var cell = this.ElementAt<GridViewCell>(mousePosition);
            if (this.byCells && this.startCell != null && cell != null && cell.Column != null && this.startCell.Column != null)
            {
                int fromRow = this.owner.Items.IndexOf(this.startCell.Item);
                int toRow = this.owner.Items.IndexOf(cell.DataContext);
                int fromColumn = this.startCell.Column.DisplayIndex;
                int toColumn = cell.Column.DisplayIndex;
                if (fromRow >= 0 && toRow >= 0)
                {
                    this.owner.CellSelection.UnselectAll();
                    this.owner.CellSelection.SelectCellRegion(CellRegion.CreateFromPoints(Math.Min(fromColumn, toColumn), Math.Min(fromRow, toRow), Math.Max(fromColumn, toColumn), Math.Max(fromRow, toRow)));
                }
            }
            else if (!this.byCells && this.owner.ItemSelection != null)
            {
                var row = this.ElementAt<GridViewRow>(mousePosition);
                if (row != null && row.Item != null)
                {
                    this.owner.ItemSelection.SelectionAnchor = this.startItem;
                    this.owner.ItemSelection.SelectRange(row.Item);
                }
            }
        }

        public void End()
        {
            this.startPoint = null;
            this.startItem = null;
            this.startCell = null;
            this.IsDragging = false;
        }

        private void Prepare(Point mousePosition, bool cells)
        {
            this.End();
            this.startPoint = mousePosition;
            this.byCells = cells;
            var cell = this.ElementAt<GridViewCell>(mousePosition);
            var row = this.ElementAt<GridViewRow>(mousePosition);
            this.startCell = cell != null ? new GridViewCellInfo(cell) : null;
            this.startItem = row != null ? row.Item : null;
        }

        private T ElementAt<T>(Point position) where T : DependencyObject
        {
            DependencyObject hit = this.owner.InputHitTest(position) as DependencyObject;
            while (hit != null && !(hit is T))
            {
                hit = VisualTreeHelper.GetParent(hit);
            }

            return hit as T;
        }
    }

    /// <summary>
    /// The smallest and largest index of the selected items, worked out when asked for and
    /// forgotten when the selection changes.
    /// </summary>
    internal partial class SelectedIndicesHolder
    {
        private int? firstSelectedIndex;
        private int? lastSelectedIndex;

        public int FirstSelectedIndex
        {
            get
            {
                this.EnsureIndices();
                return this.firstSelectedIndex.Value;
            }
        }

        public int LastSelectedIndex
        {
            get
            {
                this.EnsureIndices();
                return this.lastSelectedIndex.Value;
            }
        }

        public void ClearSelectedIndices()
        {
            this.firstSelectedIndex = null;
            this.lastSelectedIndex = null;
        }

        /// <summary>
        /// After select-all the first and the last item are the bounds.
        /// </summary>
        public void SetSelectedIndicesOnSelectAll()
        {
            int count = this.Owner.Items.Count;
            this.firstSelectedIndex = count > 0 ? 0 : -1;
            this.lastSelectedIndex = count - 1;
        }

        /// <summary>
        /// A newly selected item widens the bounds; its index is given back.
        /// </summary>
        public void UpdateIndicesIfNecessary(object newItem, out int index)
        {
            index = this.Owner.Items.IndexOf(newItem);
            if (index < 0 || !this.firstSelectedIndex.HasValue)
            {
                return;
            }

            this.firstSelectedIndex = this.firstSelectedIndex.Value < 0 ? index : Math.Min(this.firstSelectedIndex.Value, index);
            this.lastSelectedIndex = Math.Max(this.lastSelectedIndex.Value, index);
        }

        private void EnsureIndices()
        {
            if (this.firstSelectedIndex.HasValue)
            {
                return;
            }

            var indices = this.Owner.SelectedItems != null ? this.Owner.SelectedItems.Select(i => this.Owner.Items.IndexOf(i)).Where(i => i >= 0).ToList() : new List<int>();
            this.firstSelectedIndex = indices.Count > 0 ? indices.Min() : -1;
            this.lastSelectedIndex = indices.Count > 0 ? indices.Max() : -1;
        }
    }

    /// <summary>
    /// Shows a change of cell selection on the realized cells.
    /// </summary>
    internal abstract partial class CellSelectionStateChanger
    {
        protected CellSelectionStateChanger(GridViewDataControl owner)
        {
            this.Owner = owner;
        }

        protected GridViewDataControl Owner { get; private set; }

        public abstract void UpdateCellSelectionState(CellInfoCollection cells, bool isSelected);
    }

    /// <summary>
    /// For a few cells: each cell's row is looked up by its item.
    /// </summary>
    internal class ContainerFromItemCellSelectionStateChanger : CellSelectionStateChanger
    {
        public ContainerFromItemCellSelectionStateChanger(GridViewDataControl owner)
            : base(owner)
        {
        }

        public override void UpdateCellSelectionState(CellInfoCollection cells, bool isSelected)
        {
            foreach (GridViewCellInfo cellInfo in cells)
            {
                var row = this.Owner.ItemContainerGenerator.ContainerFromItem(cellInfo.Item) as GridViewRow;
                GridViewCell cell = row != null ? row.Cells.OfType<GridViewCell>().FirstOrDefault(c => c.Column == cellInfo.Column) : null;
                if (cell != null)
                {
                    cell.SyncIsSelected(isSelected);
                }
            }
        }
    }

    /// <summary>
    /// For many cells: the realized rows are walked once.
    /// </summary>
    internal class RowTrackingRootSelectionStateChanger : CellSelectionStateChanger
    {
        public RowTrackingRootSelectionStateChanger(GridViewDataControl owner)
            : base(owner)
        {
        }

        public override void UpdateCellSelectionState(CellInfoCollection cells, bool isSelected)
        {
            foreach (GridViewRowItem row in this.Owner.GetRowTrackingRoot())
            {
                foreach (GridViewCell cell in row.Cells.OfType<GridViewCell>())
                {
                    if (cells.Contains(new GridViewCellInfo(cell)))
                    {
                        cell.SyncIsSelected(isSelected);
                    }
                }
            }
        }
    }
}

namespace Telerik.Windows.Data.Selection
{
    /// <summary>
    /// The selected items, looked up by the rows that show them.
    /// </summary>
    internal partial class InternalSelectionItemsStorage
    {
        private readonly ICollection<object> items;

        public InternalSelectionItemsStorage(ICollection<object> items)
        {
            this.items = items;
        }

        public bool Contains(object item)
        {
            return this.items.Contains(item);
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// The scroll viewer of the grid's rows: it hosts the new row, scrolls by the mouse wheel and
    /// tells the panel when the space it offers has changed.
    /// </summary>
    public partial class GridViewScrollViewer
    {
        private Size lastConstraint;

        internal IScrollInfo Info
        {
            get { return this.ScrollInfo; }
        }

        internal GridViewNewRow NewRow
        {
            get { return this.GetTemplateChild("PART_GridViewNewRow") as GridViewNewRow; }
        }

        /// <summary>
        /// Whether the last measure offered another size than the one before.
        /// </summary>
        internal bool ConstraintHasChanged { get; private set; }

        /// <summary>
        /// The new row shows while the grid places it at the top or bottom.
        /// </summary>
        internal void AddOrRemoveNewRowIfNeeded()
        {
            var grid = this.TemplatedParent as GridViewDataControl;
            GridViewNewRow newRow = this.NewRow;
            if (grid != null && newRow != null)
            {
                newRow.Visibility = grid.NewRowPosition != GridViewNewRowPosition.None ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Three lines per notch; false when there is nothing to scroll.
        /// </summary>
        internal bool HandleMouseWheel(int delta)
        {
            if (this.ScrollInfo == null || this.ExtentHeight <= this.ViewportHeight)
            {
                return false;
            }

            for (int i = 0; i < 3; i++)
            {
                if (delta > 0)
                {
                    this.ScrollInfo.LineUp();
                }
                else
                {
                    this.ScrollInfo.LineDown();
                }
            }

            return true;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            this.ConstraintHasChanged = constraint != this.lastConstraint;
            this.lastConstraint = constraint;
            return base.MeasureOverride(constraint);
        }
    }
}
