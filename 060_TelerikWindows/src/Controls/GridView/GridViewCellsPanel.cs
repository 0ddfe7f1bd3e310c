/*
 * Lays out the cells of one grid row side by side and keeps a cell attached to each column it
 * shows. Without virtualization it builds a cell for every visible column. With virtualization it
 * realizes cells only for frozen columns and for columns inside the horizontal viewport, plus one
 * column of margin on each side. Each measure pass builds a MeasureDataIndices snapshot (frozen
 * area width and the column range to realize), realizes and measures cells, recycles the rest,
 * then keeps the snapshot as the previous one that arrange and the next measure compare against.
 * CellsInViewPort, the panel's Children and the row's Cells collection are changed together, and
 * cells leaving the range pass through a pending queue before being collapsed for reuse or removed
 * from Children. Frozen cells are shifted by the scroll offset, and the first scrolled column is
 * clipped so it does not show under the frozen area.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Size = System.Windows.Size;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewCellsPanel : Panel
    {
        /// <summary>
        /// Ratio used by RecycleCells: a recycled cell is removed from Children once Children
        /// outnumber the cells in view by more than 20%. For example, 13 children for 10 cells in
        /// view gives 13 / 10 - 1 = 0.3, which exceeds 0.2.
        /// </summary>
        private const double MaxCellsInqueueRatio = 0.2;
        /// <summary>
        /// A recycled cell is removed from Children only when more than this many collapsed cells
        /// are already held for reuse, so a small reserve always survives a virtualized pass.
        /// </summary>
        private const double MinCellAllowedInqueue = 2;

        private GridViewDataControl parentDataGrid;
        private ItemsControl parentPresenter;
        private IScrollInfo scrollInfo;
        private GridViewRowItem radRowItem;
        private object item;
        /// <summary>
        /// One realized cell per column element. The entry is removed whenever that cell is marked
        /// for recycle, so a missing key means the column currently has no cell.
        /// </summary>
        private Dictionary<IColumnElement, GridViewCellBase> cellsInViewPort;
        /// <summary>
        /// Cells marked during a measure pass. They are still children and can be taken back by
        /// GetVirtualizedCell before RecycleCells empties the queue at the end of the pass.
        /// </summary>
        private Queue<GridViewCellBase> recycledCells;
        /// <summary>
        /// Collapsed cells that stay in Children so a later virtualized pass can show them again
        /// without adding a new child.
        /// </summary>
        private Queue<GridViewCellBase> fullyRecycledCells;

        static GridViewCellsPanel()
        {
            // With Local navigation, Tab order inside the panel follows TabIndex, which
            // PrepareCell and UpdateParentRowCellsCollection set to the column display index, so
            // tabbing walks the cells in display order.
            KeyboardNavigation.TabNavigationProperty.OverrideMetadata(typeof(GridViewCellsPanel), new FrameworkPropertyMetadata(KeyboardNavigationMode.Local));
        }

        internal double RowHeight
        {
            // Header, footer and group footer rows, or a panel with no grid, report infinity,
            // which MeasureOverride turns into 0 so that these rows take their height from their
            // cells alone.
            get
            {
                if (this.RadRowItem is GridViewHeaderRow || this.RadRowItem is GridViewFooterRow || this.RadRowItem is GridViewGroupFooterRow ||
                    this.ParentDataGrid == null)
                {
                    return double.PositiveInfinity;
                }

                return this.ParentDataGrid.RowHeight;
            }
        }

        /// <summary>
        /// The column whose cell reported the tallest desired height, paired with that height.
        /// MeasureOverride uses it as a lower bound for the row height.
        /// </summary>
        internal Telerik.Windows.Data.Pair<Telerik.Windows.Controls.GridViewColumn, double> MinRowHeight { get; set; }

        protected internal GridViewDataControl ParentDataGrid
        {
            get
            {
                // Resolved lazily and cached. When the presenter has both a row and a group row,
                // the group row's grid wins because it is assigned last.
                if (this.parentDataGrid == null)
                {
                    var dataCellsParentPresenter = this.ParentPresenter as DataCellsPresenter;
                    if (dataCellsParentPresenter != null)
                    {                        
                        var radRowItem = dataCellsParentPresenter.RadRowItem;
                        if (radRowItem != null)
                        {
                            this.parentDataGrid = radRowItem.GridViewDataControl;
                        }

                        if (dataCellsParentPresenter.GroupRow != null)
                        {
                            this.parentDataGrid = dataCellsParentPresenter.GroupRow.GridViewDataControl;
                        }
                    }
                }

                return this.parentDataGrid;
            }
        }

        /// <summary>
        /// A current cell that was kept when its column scrolled out of range. It is still measured
        /// and arranged until it stops being current or is recycled.
        /// </summary>
        private GridViewCell NonRecycledCurrentCell { get; set; }

        internal ItemsControl ParentPresenter
        {
            get
            {
                this.InitializeParentPresenter();
                return this.parentPresenter;
            }
        }

        private void InitializeParentPresenter()
        {
            if (this.parentPresenter == null)
            {
                // GetItemsOwner yields the ItemsControl this panel serves as items host. The
                // result is cached, so later changes to the owner are not picked up.
                this.parentPresenter = ItemsControl.GetItemsOwner(this);
            }
        }

        internal DataCellsPresenter DataCellsParentPresenter
        {
            get
            {
                return this.ParentPresenter as DataCellsPresenter;
            }
        }        

        private GridViewVirtualizingPanel ParentRowsPresenter
        {
            get
            {
                // Used by BringIndexIntoView as the scroll target when the scroll content
                // presenter scrolls by content.
                GridViewDataControl dataGrid = this.ParentDataGrid;
                if (dataGrid == null)
                {
                    return null;
                }

                return dataGrid.ItemsHost as GridViewVirtualizingPanel;
            }
        }

        private void InitializeScrollInfo()
        {
            // Cached the first time the grid's scroll viewer exposes it. Until then the viewport
            // edges fall back to 0 and InitialViewportWidth.
            if (this.scrollInfo == null && this.ParentDataGrid != null && this.ParentDataGrid.ItemsScrollViewer != null)
            {
                this.scrollInfo = this.ParentDataGrid.ItemsScrollViewer.Info;
            }
        }

        internal double AbsoluteLeftViewPortPosition
        {
            get
            {
                this.InitializeScrollInfo();
                if (this.scrollInfo != null)
                {
                    return this.scrollInfo.HorizontalOffset;
                }

                return 0;
            }
        }

        internal double AbsoluteRightViewPortPosition
        {
            get
            {
                this.InitializeScrollInfo();
                // ViewportWidth is 0 before the first layout, so the grid's InitialViewportWidth
                // stands in for the right edge at that point.
                if (this.scrollInfo != null && this.scrollInfo.ViewportWidth > 0)
                {
                    return this.scrollInfo.ViewportWidth + this.scrollInfo.HorizontalOffset;
                }

                if (this.ParentDataGrid != null)
                {
                    return this.ParentDataGrid.InitialViewportWidth;
                }

                return 0;
            }
        }

        internal GridViewRowItem RadRowItem
        {
            get
            {
                // When the presenter reports a different row than the cached one, the cells built
                // for the old row are recycled before the new row is cached.
                var rowItem = (ParentPresenter as DataCellsPresenter).RadRowItem;
                if (rowItem != this.radRowItem)
                {
                    if (this.radRowItem != null)
                    {
                        this.Recycle();
                    }

                    this.radRowItem = rowItem;
                }

                return this.radRowItem;
            }
        }

        internal object Item
        {
            get
            {
                // Read lazily from the presenter. The setter instead pushes a value and triggers
                // recycling through OnItemChanged.
                if (this.item == null)
                {
                    this.item = (this.ParentPresenter as DataCellsPresenter).Item;
                }

                return this.item;
            }
            set
            {
                this.item = value;
                this.OnItemChanged(this.item);
            }
        }

        /// <summary>
        /// Row height built up during measure. It starts at RowHeight (or 0) and
        /// UpdateDesiredHeight raises it, replaces it or caps it.
        /// </summary>
        internal double DesiredHeight{ get; private set; }

        /// <summary>
        /// When true, GetVirtualizedCell re-prepares cells that are already realized. Recycle and
        /// the loss of the kept current cell set it, and UpdateVirtualizedCells clears it at the
        /// end of the pass.
        /// </summary>
        internal bool ShouldUpdateCellsContent { get; set; }

        internal bool IsVirtualizing { get; set; }

        /// <summary>
        /// Snapshot being built by the running measure pass. MeasureOverride moves it into
        /// PreviousMeasureIndices when the pass ends.
        /// </summary>
        internal MeasureDataIndices CurrentMeasureIndices{ get; set; }

        /// <summary>
        /// Snapshot of the last completed measure pass. The arrange methods read it to know which
        /// cells were realized, and the next measure compares against it to find cells that left
        /// the range.
        /// </summary>
        internal MeasureDataIndices PreviousMeasureIndices{ get; set; }

        /// <summary>
        /// Reads the virtualization flag from the presenter each measure, so switching modes takes
        /// effect on the next layout pass.
        /// </summary>
        internal virtual void DetermineVirtualizationState()
        {            
            var cellsParentPath = this.ParentPresenter;
            if (cellsParentPath != null)
            {
                this.IsVirtualizing = GridViewVirtualizingPanel.GetIsVirtualizing(cellsParentPath);
            }            
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Merged cells are recalculated before the cells are placed so that the placement uses
            // current merge information.
            if (this.ParentDataGrid != null && this.ParentDataGrid.RedrawMergedCells)
            {
                this.ParentDataGrid.VirtualizingPanel.CalculateMergedCells(true);
            }

            if (this.ParentDataGrid == null)
            {
                return base.ArrangeOverride(finalSize);
            }

            if (this.IsVirtualizing)
            {
                this.ArrangeVirtualizedCells(finalSize);
            }
            else
            {
                this.ArrangeNonVirtualizedCells(finalSize);
            }

            if (this.ParentDataGrid != null)
            {
                // The horizontal offset of the cells panel depends on where this panel was just
                // arranged, so its refresh is queued after every arrange.
                this.ParentDataGrid.QueueInvalidateCellsPanelHorizontalOffset();
            }

            return finalSize;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            (this.ParentPresenter as DataCellsPresenter).ItemsHost = this;
            // Must run before the branch below, because IsVirtualizing chooses between the two
            // update paths.
            this.DetermineVirtualizationState();

            if (this.ParentDataGrid == null)
            {
                return base.MeasureOverride(availableSize);
            }

            // Infinity marks rows with no fixed height. Using 0 instead lets Math.Max in
            // UpdateDesiredHeight grow the value from the cells.
            this.DesiredHeight = this.RowHeight;
            if (this.DesiredHeight == double.PositiveInfinity)
            {
                this.DesiredHeight = 0d;
            }

            // Builds CurrentMeasureIndices. On the very first pass it also creates an empty
            // PreviousMeasureIndices, and the update methods call it again once that exists.
            this.InitializeMeasureData();

            if (this.IsVirtualizing)
            {
                this.UpdateVirtualizedCells();
            }
            else
            {
                this.UpdateNonVirtualizedCells();
            }

            // Drains the queue filled while updating, so each recycled cell ends the pass either
            // collapsed for reuse or removed from Children.
            this.RecycleCells();

            // From here on the finished snapshot is the previous one, which is what
            // ArrangeOverride reads.
            this.PreviousMeasureIndices = this.CurrentMeasureIndices;
            double totalWidth = 0;
            if (this.ParentDataGrid.InternalColumns.Count > 0)
            {
                // OffsetFromIndex is used throughout as a column's right edge (its left edge is
                // the offset minus the width), so the last column's offset is the total width of
                // all columns.
                totalWidth = Math.Abs(this.ParentDataGrid.InternalColumns.IndexStorage.OffsetFromIndex(this.ParentDataGrid.InternalColumns.Count - 1));
            }

            // Height is the larger of the accumulated row height and the tallest cell tracked in
            // MinRowHeight. For example, 24 and a 30 tall cell give 30.
            Size desiredSize = new Size(totalWidth, Math.Max(this.DesiredHeight, this.MinRowHeight != null ? this.MinRowHeight.Second : 0));
            return desiredSize;
        }

        /// <summary>
        /// Derived panels can map an index to a cell differently. Here the index is treated as a
        /// column display index.
        /// </summary>
        internal virtual GridViewCellBase CellFromIndex(int index)
        {
            return this.CellFromColumnIndex(index);
        }

        /// <summary>
        /// Computes the frozen area width and the column index range to realize for the current
        /// horizontal scroll position.
        /// </summary>
        internal void InitializeMeasureData()
        {
            if (this.ParentDataGrid != null && this.ParentDataGrid.InternalColumns != null && this.ParentDataGrid.InternalColumns.IndexStorage != null)
            {
                this.CurrentMeasureIndices = new MeasureDataIndices();
                bool firstPass = false;
                if (this.PreviousMeasureIndices == null)
                {
                    this.PreviousMeasureIndices = new MeasureDataIndices();
                    firstPass = true;
                }

                double totalWidth = 0;

                // MeasureDataIndices defaults to -1, so with no frozen columns the frozen loops
                // elsewhere run zero times and the frozen width stays 0.
                var lastFrozenIndex = this.ParentDataGrid.FrozenColumnCount - 1;
                if (this.ParentDataGrid.FrozenColumnCount > 0)
                {
                    // Frozen columns are the first display indices, so the right edge of the last
                    // one is the width of the whole frozen area. For example, frozen widths 100
                    // and 80 give 180.
                    totalWidth = this.ParentDataGrid.InternalColumns.IndexStorage.OffsetFromIndex(lastFrozenIndex);
                }

                this.ParentDataGrid.NonFrozenColumnsViewportHorizontalOffset = totalWidth;

                // Finds the first column under the left edge of the scrolling area, which sits the
                // frozen width past the scroll offset. If that column is itself frozen, the next
                // index is used.
                var index = this.ParentDataGrid.InternalColumns.IndexStorage.IndexFromOffset(this.AbsoluteLeftViewPortPosition + totalWidth);
                if (this.ParentDataGrid.InternalColumns.Count > 0 && index < this.ParentDataGrid.InternalColumns.Count)
                {
                    var ce = this.ParentDataGrid.InternalColumns.ColumnFromDisplayIndex(index);
                    if (ce != null && ce.IsFrozen)
                    {
                        index++;
                    }
                }

                var leftViewPortIndex = this.ParentDataGrid.InternalColumns.IndexStorage.IndexFromOffset(this.AbsoluteLeftViewPortPosition);
                var rightViewPortIndex = this.ParentDataGrid.InternalColumns.IndexStorage.IndexFromOffset(this.AbsoluteRightViewPortPosition);
                // One extra column is taken on each side of the viewport, so a partly visible edge
                // column is realized. For example, viewport columns 4 to 9 give the range 3 to 10.
                var leftMostIndex = leftViewPortIndex - 1;
                var rightMostIndex = rightViewPortIndex + 1;

                this.CurrentMeasureIndices.LeftFrozenAreaWidth = totalWidth;
                this.CurrentMeasureIndices.FrozenColumnAwareLeftMostIndex = index;
                this.CurrentMeasureIndices.LastFrozenColumnDisplayIndex = lastFrozenIndex;

                // On the first pass LeftMostIndex and RightMostIndex keep their default of 0. The
                // later calls in the update methods see a previous snapshot and fill them in.
                if (!firstPass)
                {
                    this.CurrentMeasureIndices.LeftMostIndex = leftMostIndex;
                    this.CurrentMeasureIndices.RightMostIndex = rightMostIndex;
                }
            }
        }

        private void OnItemChanged(object newValue)
        {
            // Cells built for the previous item are recycled first. In non-virtualized mode the
            // remaining row cells are prepared again so they show the new item.
            this.Recycle();

            if (!this.IsVirtualizing)
            {
                if (newValue != null && this.RadRowItem != null)
                {
                    foreach (var cell in this.RadRowItem.Cells)
                    {
                        this.RadRowItem.PrepareCell(cell, cell.Column);
                    }
                }
            }

            // Both passes are invalidated because the new item can change cell sizes as well as
            // positions.
            this.InvalidateMeasure();
            this.InvalidateArrange();
        }

        internal void PrepareCell(GridViewCellBase cell, IColumnElement column)
        {
            // Does nothing without a row. Otherwise it binds the cell to the row and column and
            // applies grid lines before the row does its own preparation.
            if (this.RadRowItem != null)
            {
                cell.ParentRow = this.RadRowItem;
                cell.ColumnElement = column;
                // TabIndex equals the display index, which with the Local tab navigation set in
                // the static constructor gives display-order tabbing.
                cell.TabIndex = column.DisplayIndex;
                cell.UpdateGridLines();

                // In Mixed selection a selected row also lists its cells in SelectedCells. The
                // Contains check keeps a cell from being added twice when it is prepared again.
                if (this.RadRowItem.IsSelected && this.ParentDataGrid.SelectionUnit == GridViewSelectionUnit.Mixed)
                {
                    var selectedCell = new GridViewCellInfo(cell as GridViewCell);

                    if (!this.ParentDataGrid.SelectedCells.Contains(selectedCell))
                    {
                        this.ParentDataGrid.SelectedCells.Add(selectedCell);
                    }
                }

                this.RadRowItem.PrepareCell(cell, column);
            }
        }

        internal void MeasureCell(IColumnElement column, GridViewCellBase cell, Size size)
        {
            // Header cells and data cells use different size modes: SizeToHeader applies to
            // headers and SizeToCells to the others.
            var isCommonHeader = cell is GridViewHeaderCell || cell is CommonColumnHeader;
            var availableSizeForMeasure = size;
            var leftOffset = this.GetCellLeftOffset(cell, size.Width);
            var desiredWidth = 0d;
            bool measured = false;
            if (cell != null && cell.ColumnElement != null)
            {
                var columnWidth = column.Width;

                // Auto-sized columns measure the cell without the column constraint so that its
                // natural width can feed the column's desired width.
                if (columnWidth.IsAuto || (columnWidth.IsSizeToHeader && isCommonHeader) || (columnWidth.IsSizeToCells && !isCommonHeader))
                {
                    // While scrolling with the thumb, the cell is reset only if its current width
                    // differs from the column's desired value, which avoids extra work on every
                    // scroll step.
                    if (cell.ParentDataControl != null && cell.ParentDataControl.IsScrollingWithThumb)
                    {
                        if (cell.Column != null)
                        {
                            var expectedSize = cell.Column.Width.DesiredValue;
                            var actualWidth = cell.ActualWidth;
                            if (!DoubleUtil.AreClose(actualWidth, expectedSize))
                            {
                                // Measuring with an empty size changes the constraint, so the
                                // following Measure with the real size is not skipped by the
                                // layout system's cached result for an unchanged constraint.
                                cell.Measure(new Size());
                            }
                        }
                    }
                    else
                    {
                        var desiredSize = cell.DesiredSize;
                        if (!DoubleUtil.AreClose(desiredSize.Width, 0))
                        {
                            cell.Measure(new Size());
                        }
                    }

                    cell.Measure(availableSizeForMeasure);
                    // The left offset from GetCellLeftOffset is part of the width the cell needs,
                    // so it is added back to the measured width.
                    desiredWidth = cell.DesiredSize.Width + leftOffset;
                    measured = true;
                }

                // Cells that are not auto-sized are measured within the column's constraint minus
                // the left offset, never below 0. For example, a constraint of 120 with an indent
                // of 20 gives 100.
                availableSizeForMeasure.Width = Math.Max(0, column.GetConstraintWidth(isCommonHeader) - leftOffset);
            }

            // This covers columns that are not auto-sized, and auto-sized cells that measured to
            // zero width.
            if (DoubleUtil.AreClose(desiredWidth, 0))
            {
                cell.Measure(availableSizeForMeasure);
            }

            var measuredSize = cell.DesiredSize;
            if (cell != null && cell.Column != null)
            {
                var gridViewColumn = column as GridViewColumn;
                if (!this.RadRowItem.IsCleared && gridViewColumn != null)
                {
                    // Reports the width this cell needs so that auto columns can grow to fit. The
                    // unconstrained width is used when there is one, otherwise the constrained
                    // measurement.
                    gridViewColumn.UpdateDesiredWidthOnAutoColumns(isCommonHeader, DoubleUtil.AreClose(desiredWidth, 0) ? measuredSize.Width : desiredWidth);
                }

                var columnWidth = column.Width;
                // An auto cell wider than the column's displayed width is measured again at that
                // width. For example, a cell needing 180 in a column shown at 150 is measured at
                // 150, so its height reflects text wrapping in the narrower space.
                if (measured && !DoubleUtil.IsNaN(columnWidth.DisplayValue) && DoubleUtil.GreaterThan(desiredWidth, columnWidth.DisplayValue))
                {
                    availableSizeForMeasure.Width = columnWidth.DisplayValue;
                    cell.Measure(availableSizeForMeasure);
                }

                this.UpdateMinRowHeight(cell, cell.Column);
            }
        }

        private void UpdateMinRowHeight(GridViewCellBase cell, GridViewColumn gridViewColumn)
        {
            // Tracks the tallest cell of the row. The tracked column's own cell always updates the
            // height, even when it shrinks.
            if (this.MinRowHeight == null)
            {
                this.MinRowHeight = new Telerik.Windows.Data.Pair<GridViewColumn, double>(gridViewColumn, cell.DesiredSize.Height);
            }
            else if (this.MinRowHeight.First != null && this.MinRowHeight.First.DisplayIndex == gridViewColumn.DisplayIndex)
            {
                // Columns are matched by DisplayIndex, so a column that moves is treated as a
                // different column.
                this.MinRowHeight.Second = cell.DesiredSize.Height;
            }
            else if (this.MinRowHeight.Second < cell.DesiredSize.Height ||
                    (this.MinRowHeight.First != null && !this.MinRowHeight.First.IsVisible))
            {
                this.MinRowHeight = new Telerik.Windows.Data.Pair<GridViewColumn, double>(gridViewColumn, cell.DesiredSize.Height);
            }
        }

        /// <summary>
        /// Hook called just before each cell is arranged, with the bounds it will receive. It does
        /// nothing here.
        /// </summary>
        internal virtual void OnChildArranged(UIElement child, Rect arangeBounds, double leftOffset)
        {
        }

        /// <summary>
        /// Hook giving the horizontal indent of a cell inside its column. Measure and arrange
        /// subtract it from the usable width. It is 0 here.
        /// </summary>
        internal virtual double GetCellLeftOffset(UIElement child, double childWidth)
        {
            return 0;
        }

        internal void OnColumnChanged(NotifyCollectionChangedEventArgs e)
        {
            // Only Remove and Reset need work here. Removed columns lose their cells at once, and
            // Reset recycles through Recycle, which keeps only cells whose columns still have a
            // valid display index.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                    foreach (GridViewColumn column in e.OldItems.OfType<GridViewColumn>())
                    {
                        if (this.CellsInViewPort.ContainsKey(column))
                        {
                            this.MarkCellForRecyclе(this.CellsInViewPort[column]);
                        }
                    }

                    break;
                case NotifyCollectionChangedAction.Reset:
                    this.Recycle();
                    break;
            }
        }

        internal virtual void UpdateCellClipping(GridViewCellBase cell, IColumnElement column, Size finalSize, int index)
        {
            // Non-frozen cells left of the first scrolled column lie entirely under the frozen
            // area, so an empty clip hides them completely.
            if (index < this.GetCurrentFrozenColumnAwareLeftMostIndex() && !column.IsFrozen)
            {
                cell.Clip = new RectangleGeometry() { Rect = Rect.Empty };
            }
            else if (index == this.GetCurrentFrozenColumnAwareLeftMostIndex() && !column.IsFrozen && ((cell.ActualHeight > 0 && cell.ActualWidth > 0) || (column.ActualWidth > 0 && (cell.DesiredSize.Height > 0 && cell.ColumnElement != null))))
            {
                // The first scrolled column can be partly covered by the frozen area. The clip
                // starts at the covered amount. For example, scroll 200 plus frozen width 100
                // gives 300, and a column starting at 250 gets a clip starting at 50.
                var absoluteLeftFrozenAreaWidth = this.AbsoluteLeftViewPortPosition + this.CurrentMeasureIndices.LeftFrozenAreaWidth;
                var columnLeft = this.ParentDataGrid.InternalColumns.IndexStorage.OffsetFromIndex(column.DisplayIndex) - column.ActualWidth;
                var diff = absoluteLeftFrozenAreaWidth - columnLeft;
                if (diff != 0)
                {
                    var clipWidth = column.ActualWidth;
                    var clipHeight = finalSize.Height;
                    // With the panel right-to-left and the cell left-to-right, the cell's
                    // coordinate direction is reversed, so the clip start moves the other way.
                    if (this.FlowDirection == FlowDirection.RightToLeft && cell.FlowDirection == FlowDirection.LeftToRight)
                    {
                        diff = -diff;
                    }

                    cell.Clip = new RectangleGeometry() { Rect = new Rect(diff, 0, clipWidth, clipHeight) };
                }
                else
                {
                    cell.Clip = null;
                }
            }
            else
            {
                cell.Clip = null;
            }
        }

        internal void UpdateDesiredHeight(GridViewCellBase cell)
        {
            // Cells only raise the height. An explicit finite row Height then overrides the
            // result, and a finite MaxHeight caps it. For example, cells of 20 and 34 give 34, a
            // Height of 30 makes it 30, and a MaxHeight of 25 makes it 25.
            if (this.DesiredHeight == double.PositiveInfinity)
            {
                this.DesiredHeight = cell.DesiredSize.Height;
            }
            else
            {
                this.DesiredHeight = Math.Max(this.DesiredHeight, cell.DesiredSize.Height);
            }

            if (!double.IsNaN(this.RadRowItem.Height) && !double.IsInfinity(this.RadRowItem.Height))
            {
                this.DesiredHeight = this.RadRowItem.Height;
            }

            if (!double.IsNaN(this.RadRowItem.MaxHeight) && !double.IsInfinity(this.RadRowItem.MaxHeight) && this.DesiredHeight > this.RadRowItem.MaxHeight)
            {
                this.DesiredHeight = this.RadRowItem.MaxHeight;
            }
        }

        private void Recycle()
        {
            // Resets the height and forces existing cells to be prepared again on the next
            // virtualized update.
            this.DesiredHeight = 0;
            this.ShouldUpdateCellsContent = true;
            IList<GridViewCellBase> cellsToRecycle = null;
            // With no grid columns every cell goes. Otherwise only cells whose column element has
            // a negative display index are recycled.
            if (this.ParentDataGrid.Columns.Count == 0)
            {
                cellsToRecycle = this.CellsInViewPort.Values.ToList();
            }
            else
            {
                cellsToRecycle = this.CellsInViewPort.Where(c => c.Key.DisplayIndex < 0).Select(c => c.Value).ToList();
            }

            foreach (var cell in cellsToRecycle)
            {
                this.MarkCellForRecyclе(cell);
            }

            // Recycling finishes at once, rather than waiting for the end of a measure pass.
            this.RecycleCells();
        }

        internal void OverrideChildrenCollectionAccess()
        {
            this.InitializeParentPresenter();
            // A panel that is an items host rejects direct changes to Children, so this is called
            // before the panel adds or removes cells itself. The owner is resolved first so
            // ParentPresenter still works afterwards.
            this.IsItemsHost = false;
        }

        internal void InternalBringIndexIntoView(int index)
        {
            this.BringIndexIntoView(index);
        }

        /// <summary>
        /// Scrolls horizontally until the column at the given index in the grid's Columns
        /// collection is fully visible. The index must be within Columns or it throws.
        /// </summary>
        protected virtual void BringIndexIntoView(int index)
        {
            GridViewDataControl parentGridViewDataControl = this.ParentDataGrid;

            if (index < 0 || index >= parentGridViewDataControl.Columns.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            ScrollContentPresenter scrollContentPresenter = parentGridViewDataControl.InternalScrollContentPresenter;

            IScrollInfo scrollInfo = null;
            // When the presenter scrolls by pixels it is the scroll target. Otherwise the grid's
            // virtualizing rows panel takes the offset.
            if (scrollContentPresenter != null && !scrollContentPresenter.CanContentScroll)
            {
                scrollInfo = scrollContentPresenter;
            }
            else
            {
                var rowItem = this.ParentRowsPresenter;
                if (rowItem != null)
                {
                    scrollInfo = rowItem;
                }
            }

            if (scrollInfo == null)
            {
                return;
            }

            double dataGridOffset = 0;
            double scrollInfoHorizontalOffset = parentGridViewDataControl.HorizontalScrollOffset;

            // Each step scrolls to the offset IsCellInView proposes and runs layout, because auto
            // column widths can change once cells are realized. The loop stops when the cell is in
            // view or the proposed offset equals the one just applied.
            while (!this.IsCellInView(index, out dataGridOffset) && !DoubleUtil.AreClose(scrollInfoHorizontalOffset, dataGridOffset))
            {
                scrollInfo.SetHorizontalOffset(dataGridOffset);
                this.UpdateLayout();
                scrollInfoHorizontalOffset = dataGridOffset;
            }
        }

        /// <summary>
        /// Returns true when the column is frozen or fully inside the scrolling area. Otherwise it
        /// returns false and puts into newHorizontalOffset the scroll offset that brings the column
        /// into view.
        /// </summary>
        private bool IsCellInView(int index, out double newHorizontalOffset)
        {
            newHorizontalOffset = this.AbsoluteLeftViewPortPosition;

            int columnDisplayIndex = this.ParentDataGrid.Columns[index].DisplayIndex;
            var column = this.ParentDataGrid.InternalColumns.ColumnFromDisplayIndex(columnDisplayIndex);

            // Column edges follow the rule that OffsetFromIndex gives the right edge. The column
            // at display index 0 is given a right edge of 0 instead.
            var columnToRight = columnDisplayIndex == 0 ? 0 : this.ParentDataGrid.InternalColumns.IndexStorage.OffsetFromIndex(columnDisplayIndex);
            var columnToLeft = columnToRight - column.ActualWidth;

            var nonColumnElementsWidth = this.RadRowItem.NonColumnElementsWidth;

            var leftViewPort = this.AbsoluteLeftViewPortPosition + this.CurrentMeasureIndices.LeftFrozenAreaWidth;
            // The usable area runs from the end of the frozen area to the viewport's right edge
            // minus the row's non-column elements. For example, scroll 200, frozen width 100,
            // viewport width 500 and non-column width 20 give 300 to 680.
            var rightViewPort = this.AbsoluteRightViewPortPosition - nonColumnElementsWidth;

            // If the cell is in the frozen area, do not scroll.
            if (this.GetCurrentLastFrozenColumnDisplayIndex() >= columnDisplayIndex)
            {
                return true;
            }

            // If the cell is in the unfrozen area, but it is fully visible
            if (leftViewPort <= columnToLeft && columnToRight <= rightViewPort)
            {
                return true;
            }

            if (columnDisplayIndex == 0)
            {
                newHorizontalOffset = 0;
            }
            else
            {
                // Scrolling left puts the column's left edge just past the frozen area. For
                // example, a column starting at 250 with frozen width 100 gives an offset of 150.
                newHorizontalOffset = columnToLeft - this.CurrentMeasureIndices.LeftFrozenAreaWidth;
            }

            // If the left-aligned offset would scroll right, the right edge is aligned instead.
            // For example, a column ending at 750 with scroll 200 and right bound 680 gives 200 +
            // 750 - 680 = 270.
            if (newHorizontalOffset > this.AbsoluteLeftViewPortPosition)
            {
                newHorizontalOffset = this.AbsoluteLeftViewPortPosition + columnToRight - rightViewPort;
            }

            return false;
        }

        /// <summary>
        /// Returns the horizontal scroll offset plus this panel's x position inside the scroll
        /// host.
        /// </summary>
        internal double ComputeCellsPanelHorizontalOffset()
        {
            var horizontalOffset = 0d;

            var dataGrid = this.ParentDataGrid;

            var scrollOffset = dataGrid.HorizontalScrollOffset;

            var scrollHost = dataGrid.InternalScrollHost;
            if (scrollHost != null)
            {
                if (scrollHost.IsAncestorOf(this))
                {
                    try
                    {
                        // The transform call is guarded, and on any exception the plain scroll
                        // offset is used.
                        horizontalOffset = scrollOffset + this.TransformToAncestor(scrollHost).Transform(new Point(0, 0)).X;
                    }
                    catch
                    {
                        horizontalOffset = scrollOffset;
                    }
                }
                else
                {
                    horizontalOffset = scrollOffset;
                }
            }

            return horizontalOffset;            
        }

        /// <summary>
        /// Every visible column is arranged in non-virtualized mode, because every visible column
        /// has a cell.
        /// </summary>
        internal virtual void ArrangeNonVirtualizedCells(Size finalSize)
        {
            var columns = this.ParentDataGrid.InternalColumns;
            this.ArrangeNonVirtualizedCellsByColumn(finalSize, columns);
        }

        internal void ArrangeNonVirtualizedCellsByColumn(Size finalSize, IEnumerable<IColumnElement> columns)
        {
            foreach (IColumnElement columnElement in columns)
            {
                if (columnElement.IsVisible)
                {
                    GridViewCellBase cell = this.CellFromIndex(columnElement.DisplayIndex);
                    var width = columnElement.ActualWidth;
                    if (cell != null && cell.Visibility == Visibility.Visible)
                    {
                        double offset = 0;

                        // A common header spans several columns. Its left edge comes from its
                        // first related column's width rather than its own width.
                        if (columnElement is CommonColumnHeaderInfo)
                        {
                            offset = this.ParentDataGrid.InternalColumns.IndexStorage.OffsetFromIndex(columnElement.DisplayIndex) - (columnElement as CommonColumnHeaderInfo).FirstRelatedColumn.ActualWidth;
                        }
                        else
                        {
                            offset = this.ParentDataGrid.InternalColumns.IndexStorage.OffsetFromIndex(columnElement.DisplayIndex) - width;
                        }

                        // Frozen cells add the scroll offset so they follow the viewport's left
                        // edge instead of their column position.
                        if (columnElement.IsFrozen)
                        {
                            offset = offset + this.AbsoluteLeftViewPortPosition;
                        }
                        this.UpdateCellClipping(cell, columnElement, finalSize, columnElement.DisplayIndex);

                        var leftOffset = this.GetCellLeftOffset(cell, width);
                        offset += leftOffset;

                        // The indent shifts the cell right and narrows it by the same amount,
                        // never below zero.
                        var arrangeBoundsWidth = Math.Max(width - leftOffset, 0);
                        var arrangeBounds = new Rect(offset, 0, arrangeBoundsWidth, finalSize.Height);
                        this.OnChildArranged(cell, arrangeBounds, leftOffset);

                        cell.Arrange(new Rect(offset, 0, arrangeBoundsWidth, finalSize.Height));
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds all cells when the number of row cells differs from the number of visible
        /// GridViewColumns, or when a column index or visibility change set
        /// ShouldUpdateCellsCollection.
        /// </summary>
        internal virtual void EnsureCells()
        {
            var columnsCount = this.ParentDataGrid.InternalColumns.OfType<GridViewColumn>().Where(c => c.IsVisible).Count();

            var count = this.RadRowItem.Cells.Count;
            if (count != columnsCount || this.ShouldUpdateCellsCollection)
            {
                this.OverrideChildrenCollectionAccess();

                // Each old cell is cleared through the row before the three collections are
                // emptied, so row-side state tied to the cell is released.
                foreach (var cell in this.CellsInViewPort.Values)
                {
                    this.RadRowItem.ClearCell(cell, cell.Column);
                }

                this.Children.Clear();
                this.RadRowItem.Cells.Clear();
                this.CellsInViewPort.Clear();

                // Cells are added in display order, so Children and the row's Cells line up with
                // the columns.
                for (int i = 0; i < this.ParentDataGrid.InternalColumns.Count; i++)
                {
                    var col = this.ParentDataGrid.InternalColumns.ColumnFromDisplayIndex(i);
                    if (col != null && col.IsVisible)
                    {
                        this.AddNewCell(this.RadRowItem, col);
                    }
                }

                this.ShouldUpdateCellsCollection = false;
            }
        }

        internal void AddNewCell(GridViewRowItem row, IColumnElement column)
        {
            // Creates a cell, prepares it and registers it, inserting it at its display index when
            // that position exists so that the collections keep display order.
            var cell = row.CreateItem();
            this.PrepareCell(cell, column);

            this.OverrideChildrenCollectionAccess();

            this.CellsInViewPort.Add(column, cell);

            if (column.DisplayIndex < this.Children.Count)
            {
                this.Children.Insert(this.CoerceIndexIfNeeded(column.DisplayIndex), cell);
            }
            else
            {
                this.Children.Add(cell);
            }

            // The position can be changed by CoerceIndexIfNeeded in derived panels. Here it is the
            // display index unchanged.
            if (this.CoerceIndexIfNeeded(column.DisplayIndex) < row.Cells.Count)
            {
                row.Cells.Insert(this.CoerceIndexIfNeeded(column.DisplayIndex), cell);
            }
            else
            {
                row.Cells.Add(cell);
            }
        }

        private void EnsureCellDisplay(GridViewCellBase cell, IColumnElement column)
        {
            // A cell moved to another column is prepared again. The cell is always made visible,
            // because recycling may have collapsed it.
            if (cell.Column != column)
            {
                cell.ColumnElement = column;
                this.RadRowItem.PrepareCell(cell, column);
            }

            cell.Visibility = Visibility.Visible;
        }

        internal virtual void UpdateNonVirtualizedCells()
        {
            // With no columns there is nothing to measure, and the earlier snapshot from
            // MeasureOverride is kept.
            if (this.ParentDataGrid.InternalColumns.Count == 0)
            {
                return;
            }
            this.EnsureCells();
            this.UpdateFrozenNonVirtualizedCells();
            // Runs again after the frozen cells are measured, because their new widths can move
            // the viewport's column indices.
            this.InitializeMeasureData();
            var rightMostIndex = this.GetCurrentRightMostIndex();
            this.UpdateNonFrozenNonVirtualizedCells(rightMostIndex);
        }

        internal virtual void UpdateFrozenNonVirtualizedCells()
        {
            // Frozen columns are the display indices from 0 to the last frozen index. They are
            // measured in the same way as the other columns.
            for (int index = 0; index < this.GetCurrentLastFrozenColumnDisplayIndex() + 1; index++)
            {
                if (index >= 0 && index < this.ParentDataGrid.InternalColumns.Count)
                {
                    var columnElement = this.RadRowItem.ColumnFromDisplayIndex(index);
                    var cell = this.CellFromIndex(index);
                    if (cell != null)
                    {
                        this.EnsureCellDisplay(cell, columnElement);
                        this.MeasureCell(columnElement, cell, new Size(columnElement.MaxWidth, double.PositiveInfinity));

                        this.UpdateDesiredHeight(cell);
                    }
                }
            }
        }

        internal void UpdateNonFrozenNonVirtualizedCells(int rightMostIndex)
        {
            // The loop bound is the rightmost index captured before the loop. The stored
            // RightMostIndex below only ever grows as cells are measured.
            for (int index = this.GetCurrentLeftMostIndex(); index < rightMostIndex; index++)
            {
                if (index >= 0 && index < this.ParentDataGrid.InternalColumns.Count)
                {
                    var columnElement = this.RadRowItem.ColumnFromDisplayIndex(index);
                    var cell = this.CellFromIndex(columnElement.DisplayIndex);
                    if (cell != null)
                    {
                        this.EnsureCellDisplay(cell, columnElement);
                        this.MeasureCell(columnElement, cell, new Size(columnElement.MaxWidth, double.PositiveInfinity));
                        this.UpdateDesiredHeight(cell);
                    }

                    // Measuring can change column widths, so the column under the right edge is
                    // looked up again, plus one for margin.
                    this.CurrentMeasureIndices.RightMostIndex = Math.Max(this.ParentDataGrid.InternalColumns.IndexStorage.IndexFromOffset(this.AbsoluteRightViewPortPosition) + 1, this.CurrentMeasureIndices.RightMostIndex);
                }
            }
        }

        /// <summary>
        /// Created on first use. It is the only record of which column currently owns which
        /// realized cell.
        /// </summary>
        internal Dictionary<IColumnElement, GridViewCellBase> CellsInViewPort
        {
            get
            {
                if (this.cellsInViewPort == null)
                {
                    this.cellsInViewPort = new Dictionary<IColumnElement, GridViewCellBase>();
                }

                return this.cellsInViewPort;
            }
        }

        private Queue<GridViewCellBase> RecycledCells
        {
            get
            {
                if (this.recycledCells == null)
                {
                    this.recycledCells = new Queue<GridViewCellBase>();
                }

                return this.recycledCells;
            }
        }

        private Queue<GridViewCellBase> FullyRecycledCells
        {
            get
            {
                if (this.fullyRecycledCells == null)
                {
                    this.fullyRecycledCells = new Queue<GridViewCellBase>();
                }

                return this.fullyRecycledCells;
            }
        }

        /// <summary>
        /// Set when a column changes index or becomes hidden. It makes EnsureCells rebuild, and
        /// lets UpdateParentRowCellsCollection reorder the row's Cells.
        /// </summary>
        internal bool ShouldUpdateCellsCollection { get; set; }

        internal void OnColumnIndexChanged(DependencyPropertyChangedEventArgs e)
        {
            // Only the virtualized path reacts here, and only when both indices are valid. The
            // cells at the old and new positions are recycled so they are realized again for the
            // right columns.
            if (this.IsVirtualizing && (int)e.OldValue >= 0 && (int)e.NewValue >= 0)
            {
                this.ShouldUpdateCellsCollection = true;

                this.MarkCellsForRecycle((int)e.OldValue, (int)e.OldValue, c => true);
                this.MarkCellsForRecycle((int)e.NewValue, (int)e.NewValue, c => true);
            }
        }

        internal void OnColumnIsVisibleChanged(DependencyPropertyChangedEventArgs e)
        {
            // Only hiding a column forces a rebuild. A newly shown column is picked up by the
            // count check in EnsureCells.
            if (!(bool)e.NewValue)
            {
                this.ShouldUpdateCellsCollection = true;
            }
        }

        private void ArrangeVirtualizedCells(Size finalSize)
        {
            // Frozen cells are placed first. The scrolling range comes from
            // PreviousMeasureIndices, which MeasureOverride has just set to the finished snapshot.
            this.ArrangeFrozenCells(finalSize);

            var previousLeftMostIndex = this.GetPreviousLeftMostIndex();
            var previousRightMostIndex = this.GetPreviousRightMostIndex();

            for (int index = previousLeftMostIndex; index <= previousRightMostIndex; index++)
            {
                if (index >= 0 && index < this.ParentDataGrid.InternalColumns.Count)
                {
                    var columnElement = this.RadRowItem.ColumnFromDisplayIndex(index);
                    if (columnElement.IsVisible && !columnElement.IsFrozen)
                    {
                        // Existing cells only are used, never new ones, because cells are created
                        // during measure.
                        var cell = this.GetVirtualizedCell(columnElement, false);
                        this.ArrangeVirtualizedCell(cell, finalSize);
                    }
                }
            }

            // A current cell kept outside the range is still arranged so it stays in place, unless
            // it belongs to a frozen column, which ArrangeFrozenCells already handled.
            if (NonRecycledCurrentCell != null)
            {
                if ((NonRecycledCurrentCell.Column == null || !NonRecycledCurrentCell.Column.IsFrozen))
                {
                    this.ArrangeVirtualizedCell(NonRecycledCurrentCell, finalSize);
                }
            }
        }

        /// <summary>
        /// Derived panels can override these accessors to read the index snapshots differently.
        /// </summary>
        internal virtual int GetCurrentLastFrozenColumnDisplayIndex()
        {
            return this.CurrentMeasureIndices.LastFrozenColumnDisplayIndex;
        }

        internal virtual int GetPreviousLastFrozenColumnDisplayIndex()
        {
            return this.PreviousMeasureIndices.LastFrozenColumnDisplayIndex;
        }

        internal virtual int GetCurrentFrozenColumnAwareLeftMostIndex()
        {
            return this.CurrentMeasureIndices.FrozenColumnAwareLeftMostIndex;
        }

        internal virtual int GetPreviousFrozenColumnAwareLeftMostIndex()
        {
            return this.PreviousMeasureIndices.FrozenColumnAwareLeftMostIndex;
        }

        internal virtual int GetCurrentRightMostIndex()
        {
            return this.CurrentMeasureIndices.RightMostIndex;
        }

        internal virtual int GetCurrentLeftMostIndex()
        {
            return this.CurrentMeasureIndices.LeftMostIndex;
        }

        internal virtual int GetPreviousRightMostIndex()
        {
            return this.PreviousMeasureIndices.RightMostIndex;
        }

        internal virtual int GetPreviousLeftMostIndex()
        {
            return this.PreviousMeasureIndices.LeftMostIndex;
        }

        /// <summary>
        /// Maps a display index to a position in Children and the row's Cells. It is the identity
        /// here.
        /// </summary>
        internal virtual int CoerceIndexIfNeeded(int index)
        {
            return index;
        }

        private void ArrangeVirtualizedCell(GridViewCellBase cell, Size finalSize)
        {
            // A cell without a column element is not arranged.
            if (cell != null && cell.ColumnElement != null)
            {
                var column = cell.ColumnElement;

                // Width falls back from the displayed width to the actual width and then to the
                // minimum width.
                var columnWidth = column.Width.DisplayValue;
                if (double.IsNaN(columnWidth))
                {
                    columnWidth = column.ActualWidth;
                }

                if (double.IsNaN(columnWidth))
                {
                    columnWidth = column.MinWidth;
                }

                var width = column.Width.DisplayValue;
                if (double.IsNaN(width))
                {
                    width = column.ActualWidth;
                }

                var leftOffset = this.GetCellLeftOffset(cell, width);

                double offset;
                var commonColumnHeaderInfo = cell.ColumnElement as CommonColumnHeaderInfo;
                // A common header's left edge comes from its first related column, using that
                // column's displayed width or, if that is NaN, its actual width.
                if (commonColumnHeaderInfo != null)
                {
                    double columnLeft = double.IsNaN(commonColumnHeaderInfo.FirstRelatedColumn.Width.DisplayValue) ? commonColumnHeaderInfo.FirstRelatedColumn.ActualWidth : commonColumnHeaderInfo.FirstRelatedColumn.Width.DisplayValue;
                    offset = this.ParentDataGrid.InternalColumns.IndexStorage.OffsetFromIndex(column.DisplayIndex) - columnLeft + leftOffset;
                }
                else
                {
                    offset = this.ParentDataGrid.InternalColumns.IndexStorage.OffsetFromIndex(column.DisplayIndex) - columnWidth + leftOffset;
                }

                var arrangeBoundsWidth = Math.Max(columnWidth - leftOffset, 0);
                var arrangeBounds = new Rect(offset, 0, arrangeBoundsWidth, finalSize.Height);
                this.UpdateCellClipping(cell, column, finalSize, column.DisplayIndex);
                this.OnChildArranged(cell, arrangeBounds, leftOffset);
                cell.Arrange(arrangeBounds);
            }
        }

        /// <summary>
        /// Positions frozen cells, adding the scroll offset so they stay at the viewport's left
        /// edge.
        /// </summary>
        private void ArrangeFrozenCells(Size finalSize)
        {
            // Uses the previous snapshot, which after MeasureOverride holds the last frozen index
            // of the finished pass.
            for (int i = 0; i <= this.GetPreviousLastFrozenColumnDisplayIndex(); i++)
            {
                if (i >= 0 && i < this.ParentDataGrid.InternalColumns.Count)
                {
                    var columnElement = this.RadRowItem.ColumnFromDisplayIndex(i);
                    if (columnElement == null || columnElement.IsVisible)
                    {
                        var columnWidth = columnElement.Width.DisplayValue;
                        if (double.IsNaN(columnWidth))
                        {
                            columnWidth = columnElement.ActualWidth;
                        }

                        var cell = this.GetVirtualizedCell(columnElement, false);
                        if (cell != null)
                        {
                            var width = cell.ColumnElement.Width.DisplayValue;
                            if (double.IsNaN(width))
                            {
                                width = cell.ColumnElement.ActualWidth;
                            }

                            var leftOffset = this.GetCellLeftOffset(cell, width);

                            double offset = 0;
                            if (columnElement is CommonColumnHeaderInfo)
                            {
                                offset = this.ParentDataGrid.InternalColumns.IndexStorage.OffsetFromIndex(columnElement.DisplayIndex) - (columnElement as CommonColumnHeaderInfo).FirstRelatedColumn.ActualWidth + this.AbsoluteLeftViewPortPosition + leftOffset;
                            }
                            else
                            {
                                offset = this.ParentDataGrid.InternalColumns.IndexStorage.OffsetFromIndex(columnElement.DisplayIndex) - columnWidth + this.AbsoluteLeftViewPortPosition + leftOffset;
                            }

                            var arrangeBoundsWidth = Math.Max(columnWidth - leftOffset, 0);
                            var arrangeBounds = new Rect(offset, 0, arrangeBoundsWidth, finalSize.Height);
                            this.UpdateCellClipping(cell, columnElement, finalSize, columnElement.DisplayIndex);
                            this.OnChildArranged(cell, arrangeBounds, leftOffset);
                            cell.Arrange(arrangeBounds);
                        }
                    }
                }
            }
        }

        internal virtual void UpdateVirtualizedCells()
        {
            // If the number of frozen columns has changed, refresh the current frozen cells regardless of their state.
            this.UpdateLeftFrozenCells(this.GetCurrentLastFrozenColumnDisplayIndex(), true);
            // Recomputed after the frozen cells are measured, because their widths decide where
            // the scrolling range starts.
            this.InitializeMeasureData();

            // Cells that left the range on either side since the last pass are recycled. On the
            // left, frozen columns are excluded.
            this.MarkForRecycleLeftCellsNotInViewPort(this.GetCurrentFrozenColumnAwareLeftMostIndex());
            this.MarkForRecycleRightCellsNotInViewPort(this.GetCurrentRightMostIndex());

            GridViewCell nonRecycledCurrentCell = null;
            // A kept current cell that is no longer current is recycled once its column is outside
            // the range and not frozen. The other cells are then prepared again.
            if (this.NonRecycledCurrentCell != null && !this.NonRecycledCurrentCell.IsCurrent)
            {
                nonRecycledCurrentCell = this.NonRecycledCurrentCell;
            }

            if (nonRecycledCurrentCell != null && nonRecycledCurrentCell.Column != null)
            {
                if (nonRecycledCurrentCell.Column.DisplayIndex > this.GetCurrentRightMostIndex() ||
                    nonRecycledCurrentCell.Column.DisplayIndex < this.GetCurrentFrozenColumnAwareLeftMostIndex())
                {
                    if (!nonRecycledCurrentCell.Column.IsFrozen)
                    {
                        this.MarkCellForRecyclе(this.NonRecycledCurrentCell);

                        this.NonRecycledCurrentCell = null;
                        this.ShouldUpdateCellsContent = true;
                    }
                }
            }

            // Cells of hidden columns from the start of the row up to the right index are
            // recycled.
            this.MarkForRecycleCellsOfHiddenColumns(0, this.CurrentMeasureIndices.RightMostIndex);

            // After each measured cell the rightmost index is looked up again, because auto-sized
            // columns change the offsets that IndexFromOffset uses.
            Func<int, int> initialiseRightvisibleMostColumnIndex = (c) =>
            {
                var index = this.ParentDataGrid.InternalColumns.IndexStorage.IndexFromOffset(this.AbsoluteRightViewPortPosition) + 1;
                this.CurrentMeasureIndices.RightMostIndex = index;
                return this.GetCurrentRightMostIndex();
            };
            // The range starts at the first scrolled column. Frozen cells were realized at the top
            // of this method.
            this.RealizeAndMeasureCells(this.GetCurrentFrozenColumnAwareLeftMostIndex(), this.GetCurrentRightMostIndex(), initialiseRightvisibleMostColumnIndex);

            if (NonRecycledCurrentCell != null && NonRecycledCurrentCell.Column != null)
            {
                var columnElement = NonRecycledCurrentCell.Column;
                // A current cell kept outside the range is prepared and measured every pass so
                // that its content and size stay up to date.
                this.PrepareCell(NonRecycledCurrentCell, columnElement);
                this.MeasureCell(columnElement, NonRecycledCurrentCell, new Size(columnElement.MaxWidth, double.PositiveInfinity));
            }
            this.UpdateParentRowCellsCollection();
            this.ShouldUpdateCellsContent = false;
        }

        internal virtual void UpdateParentRowCellsCollection()
        {
            // The row's Cells are rebuilt in display order only when the collection was flagged
            // for update. TabIndex is refreshed at the same time.
            if (this.RadRowItem != null && this.ShouldUpdateCellsCollection)
            {
                this.RadRowItem.Cells.Clear();

                var sortedCellsInViewPort = this.CellsInViewPort.OrderBy(c => c.Key.DisplayIndex).Select(c => c.Value);
                foreach (var cell in sortedCellsInViewPort)
                {
                    this.RadRowItem.Cells.Add(cell);
                    if (cell.Column != null)
                    {
                        cell.TabIndex = cell.Column.DisplayIndex;
                    }
                }
            }
        }

        internal void UpdateLeftFrozenCells(int currentFrozenColumnLastIndex, bool forceRefresh)
        {
            // If the frozen count dropped, cells of the columns that are no longer frozen are
            // recycled. For example, the last frozen index moving from 3 to 1 recycles indices 2
            // to 3.
            if (this.GetPreviousLastFrozenColumnDisplayIndex() > currentFrozenColumnLastIndex && this.GetPreviousLastFrozenColumnDisplayIndex() > -1)
            {
                this.MarkFrozenCellsForRecycle(currentFrozenColumnLastIndex + 1, this.GetPreviousLastFrozenColumnDisplayIndex());
            }

            // With forceRefresh every frozen column is done again. Without it, work starts at the
            // previous last frozen index.
            var startIndex = forceRefresh ? 0 : this.GetPreviousLastFrozenColumnDisplayIndex();
            if (startIndex <= currentFrozenColumnLastIndex)
            {
                var predictedLastIndex = currentFrozenColumnLastIndex + 1;
                // The identity callback keeps the end fixed, so no extra columns are realized past
                // the frozen area.
                this.RealizeAndMeasureCells(startIndex, predictedLastIndex, (c) => c);
            }
        }

        /// <summary>
        /// Realizes and measures columns from startIndex up to an end that the callback may move
        /// while cells are measured.
        /// </summary>
        internal void RealizeAndMeasureCells(int startIndex, int predictedLastIndex, Func<int, int> calculateLastIndex)
        {
            var lastIndex = calculateLastIndex(predictedLastIndex);
            for (int index = startIndex; index < lastIndex; index++)
            {
                if (index >= 0 && index < this.ParentDataGrid.InternalColumns.Count)
                {
                    var columnElement = this.RadRowItem.ColumnFromDisplayIndex(index);
                    if (columnElement.IsVisible)
                    {
                        var cell = this.GetVirtualizedCell(columnElement, true);
                        var groupHeaderCell = cell as GridViewGroupHeaderCell;
                        if (groupHeaderCell != null)
                        {
                            groupHeaderCell.RefreshAggregateValues(columnElement as GridViewColumn);
                        }

                        if (cell != null)
                        {
                            this.MeasureCell(columnElement, cell, new Size(columnElement.MaxWidth, double.PositiveInfinity));
                            // Asked again after each measure, because the cell just measured may
                            // have resized an auto column.
                            lastIndex = calculateLastIndex(predictedLastIndex);
                            this.UpdateDesiredHeight(cell);
                        }
                    }
                }
            }

            // A larger end realizes the extra columns with the same callback. A smaller end
            // recycles the now surplus non-frozen cells. For example, a predicted end of 8 that
            // grows to 10 realizes 8 and 9, and one that drops to 6 marks 6 through 8, end
            // inclusive.
            if (lastIndex > predictedLastIndex)
            {
                this.RealizeAndMeasureCells(predictedLastIndex, lastIndex, calculateLastIndex);
            }
            else if (lastIndex < predictedLastIndex)
            {
                this.MarkCellsForRecycle(lastIndex, predictedLastIndex, c => !c.IsFrozen);
            }
        }

        /// <summary>
        /// Returns the column's realized cell, reusing or creating one only when createIfNull is
        /// set. Otherwise a column without a cell yields null.
        /// </summary>
        private GridViewCellBase GetVirtualizedCell(IColumnElement column, bool createIfNull)
        {
            GridViewCellBase cell = null;
            if (this.CellsInViewPort.ContainsKey(column))
            {
                cell = this.CellsInViewPort[column];
                // Group footer rows prepare their cells on every access, whatever the flag says.
                if (this.ShouldUpdateCellsContent || this.RadRowItem is GridViewGroupFooterRow)
                {
                    this.PrepareCell(cell, column);
                }
            }
            else if (createIfNull)
            {
                // Pending recycled cells are reused first, because they are still visible
                // children. Collapsed cells come next and must be made visible again.
                if (this.RecycledCells.Count > 0)
                {
                    cell = this.RecycledCells.Dequeue();
                }
                else if (this.FullyRecycledCells.Count > 0)
                {
                    cell = this.FullyRecycledCells.Dequeue();
                    cell.SetValue(VisibilityProperty, Visibility.Visible);
                }

                if (cell != null)
                {
                    // A reused cell is already a child, so only the row's Cells and the
                    // preparation are needed.
                    this.RadRowItem.Cells.Add(cell);
                    this.PrepareCell(cell, column);
                }
                else
                {
                    cell = this.RadRowItem.CreateItem();

                    var commonHeaderInfo = column as CommonColumnHeaderInfo;
                    if (commonHeaderInfo != null)
                    {
                        // The common header info keeps a reference to its new cell.
                        commonHeaderInfo.Cell = cell;
                    }

                    this.OverrideChildrenCollectionAccess();
                    this.Children.Add(cell);

                    this.RadRowItem.Cells.Add(cell);

                    this.PrepareCell(cell, column);
                }
                this.CellsInViewPort.Add(column, cell);
            }

            return cell;
        }

        /// <summary>
        /// Looks up an existing cell by display index and never creates one. Out-of-range indices
        /// and columns without a cell give null.
        /// </summary>
        internal GridViewCellBase CellFromColumnIndex(int index)
        {
            GridViewCellBase cell = null;
            if (index >= 0 && index < this.ParentDataGrid.InternalColumns.Count)
            {
                var columnElement = this.ParentDataGrid.InternalColumns.ColumnFromDisplayIndex(index);
                if (this.CellsInViewPort.ContainsKey(columnElement))
                {
                    cell = this.CellsInViewPort[columnElement];
                }
            }
            return cell;
        }

        private void MarkFrozenCellsForRecycle(int startIndex, int endIndex)
        {
            // Every cell in the range is eligible, whatever the column's state.
            this.MarkCellsForRecycle(startIndex, endIndex, c => true);
        }

        protected void MarkForRecycleCellsOfHiddenColumns(int effectiveLeftMostIndex, int effectiveRightMostIndex)
        {
            // Only cells whose column is hidden are eligible.
            this.MarkCellsForRecycle(effectiveLeftMostIndex, effectiveRightMostIndex, c => !c.IsVisible);
        }

        protected void MarkForRecycleRightCellsNotInViewPort(int rightMostColumnIndex)
        {
            // Needed only when the right end moved left. The range includes both ends.
            if (rightMostColumnIndex < this.GetPreviousRightMostIndex())
            {
                this.MarkCellsForRecycle(rightMostColumnIndex, this.GetPreviousRightMostIndex(), c => true);
            }
        }

        protected void MarkForRecycleLeftCellsNotInViewPort(int frozenColumnAwareLeftMostIndex)
        {
            // Needed only when the scrolled start moved right. Frozen columns are excluded,
            // because their cells stay in place.
            if (frozenColumnAwareLeftMostIndex > this.GetPreviousFrozenColumnAwareLeftMostIndex())
            {
                this.MarkCellsForRecycle(this.GetPreviousFrozenColumnAwareLeftMostIndex(), frozenColumnAwareLeftMostIndex, c => !c.IsFrozen);
            }
        }

        private void MarkCellsForRecycle(int startIndex, int endIndex, Predicate<IColumnElement> canRecycleCell)
        {
            // Both ends are inclusive. Indices outside the column range are ignored.
            for (int i = startIndex; i <= endIndex; i++)
            {
                if (i >= 0 && i < this.ParentDataGrid.InternalColumns.Count)
                {
                    var columnElement = this.RadRowItem.ColumnFromDisplayIndex(i);
                    if (canRecycleCell(columnElement))
                    {
                        var cell = this.GetVirtualizedCell(columnElement, false);

                        var gridViewCell = cell as GridViewCell;
                        // The current cell is always remembered, even when it is not recycled, so
                        // that UpdateVirtualizedCells can keep measuring and arranging it.
                        if (gridViewCell != null && gridViewCell.IsCurrent)
                        {
                            this.NonRecycledCurrentCell = gridViewCell;
                        }
                        // A data cell is kept only while it is current or in edit mode and its
                        // column is visible and not frozen. Header and footer cells are always
                        // recycled.
                        if (gridViewCell == null || (gridViewCell != null && (!gridViewCell.IsInEditMode && !gridViewCell.IsCurrent || !columnElement.IsVisible || columnElement.IsFrozen)))
                        {
                            this.MarkCellForRecyclе(cell);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears header content, footer state and highlight, then moves the cell from the row and
        /// the viewport map into the pending queue. A null cell is ignored.
        /// </summary>
        private void MarkCellForRecyclе(GridViewCellBase cellBase)
        {
            if (cellBase == null)
            {
                return;
            }

            var headerCell = cellBase as GridViewHeaderCell;
            if (headerCell != null)
            {
                headerCell.ClearValue(ContentControl.ContentProperty);
                headerCell.Clear(cellBase.Column);
            }

            var footerCell = cellBase as GridViewFooterCellBase;
            if (footerCell != null)
            {
                footerCell.Clear(cellBase.Column);
            }
            
            var cell = cellBase as GridViewCell;
            if (cell != null)
            {
                cell.ClearValue(GridViewCell.IsHighlightedProperty);
            }

            var columnElement = cellBase.ColumnElement;
            // Virtualized cells keep their row and column until RecycleCells, so
            // GetVirtualizedCell can still find them as pending cells.
            if (!this.IsVirtualizing)
            {
                cellBase.ParentRow = null;
                cellBase.Column = null;
            }

            this.RadRowItem.Cells.Remove(cellBase);

            // The Contains check stops a cell marked twice in one pass from being queued twice.
            if (!this.RecycledCells.Contains(cellBase))
            {
                this.RecycledCells.Enqueue(cellBase);
            }

            if (columnElement != null)
            {
                // The map entry is removed by the cell's own column element, which may differ from
                // the column it was looked up under.
                this.CellsInViewPort.Remove(columnElement);
            }
        }

        /// <summary>
        /// Detaches each pending cell and then either removes it from Children or collapses it for
        /// reuse. The pending queue is then emptied.
        /// </summary>
        private void RecycleCells()
        {
            foreach (var cell in this.RecycledCells)
            {
                cell.ParentRow = null;
                cell.Column = null;
                // Without virtualization every cell is removed. With it, a cell is removed only
                // when more than two cells are already collapsed and Children outnumber the cells
                // in view by over 20%. Otherwise it is collapsed and queued for reuse.
                if (!IsVirtualizing || this.FullyRecycledCells.Count > MinCellAllowedInqueue && (((double)this.Children.Count / this.CellsInViewPort.Count) - 1) > MaxCellsInqueueRatio)
                {
                    this.Children.Remove(cell);
                }
                else
                {
                    cell.Visibility = Visibility.Collapsed;
                    this.FullyRecycledCells.Enqueue(cell);
                }

                // Removing the cell again is harmless if MarkCellForRecyclе already removed it
                // from the row.
                this.RadRowItem.Cells.Remove(cell);
            }

            this.RecycledCells.Clear();
        }

        /// <summary>
        /// Index snapshot for one measure pass: the realized column range, the frozen area width
        /// and the first scrolled column.
        /// </summary>
        internal class MeasureDataIndices
        {
            public MeasureDataIndices()
            {
                // -1 means no frozen columns, so loops to this index plus one run zero times.
                this.LastFrozenColumnDisplayIndex = -1;
            }

            public int LeftMostIndex { get; set; }

            public int RightMostIndex { get; set; }

            public int LastFrozenColumnDisplayIndex { get; set; }

            public int FrozenColumnAwareLeftMostIndex { get; set; }

            public double LeftFrozenAreaWidth { get; set; }
        }
    }
}
