/*
 * Works out which visible grid cells are drawn as merged and returns merged-cell objects for them.
 * CalculateMergedCells first caches the collection index of any pending add item.
 * UpdateVisibleRows then splits the realized containers into zones of rows that are neither
 * expanded nor showing details. The horizontal or vertical pass finds runs of equal cell values
 * inside each zone and emits MergedCellInfo records, clearing FocusVisualStyle on cells inside a
 * run and restoring the first cell's style elsewhere. InitializeMergedCells turns the records into
 * GridViewMergedCell objects, reusing ones pooled by earlier calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Keeps state between CalculateMergedCells calls: the cached add-item index and the pool of
    /// merged-cell objects.
    /// </summary>
    internal class MergedCellsLogicalCoordinatesManager
    {
        private readonly IContainerGeneratorInternal containerGenerator;
        /// <summary>
        /// Runs of consecutive plain rows, rebuilt by UpdateVisibleRows on every pass; a merge
        /// never reaches from one zone into the next.
        /// </summary>
        private readonly List<List<GridViewRow>> zones;
        /// <summary>
        /// Pool of merged-cell objects keyed through MergedCellEqualityComparer, which looks only
        /// at height, width and value, so an object can be reused for an info at another position;
        /// nothing here removes entries.
        /// </summary>
        private readonly Dictionary<MergedCellInfo, List<GridViewMergedCell>> mergedCells = new Dictionary<MergedCellInfo, List<GridViewMergedCell>>(new MergedCellEqualityComparer());

        public MergedCellsLogicalCoordinatesManager(IContainerGeneratorInternal containerGenerator)
        {
            this.containerGenerator = containerGenerator;
            this.zones = new List<List<GridViewRow>>();
            // -1 means no add item is pending; every row-index adjustment below tests for it.
            this.CurrentAddItemIndex = -1;
        }

        public int CurrentAddItemIndex { get; set; }

        public object CurrentAddItem { get; set; }

        internal IEnumerable<GridViewMergedCell> CalculateMergedCells(IEnumerable<IVirtualizedContainer> containers, MergedCellsDirection direction)
        {
            // All grid lookups in this method go through the first row container found.
            GridViewRow firstRow = containers.FirstOrDefault(c => c is GridViewRow) as GridViewRow;
            object currentAddItem = firstRow.GridViewDataControl.Items.CurrentAddItem;
            if (currentAddItem != null)
            {
                // IndexOf is rerun only when the add item changes; while the same item stays
                // pending, the cached index is reused.
                if (!currentAddItem.Equals(this.CurrentAddItem))
                {
                    this.CurrentAddItem = currentAddItem;
                    this.CurrentAddItemIndex = firstRow.GridViewDataControl.Items.CollectionView.IndexOf(this.CurrentAddItem);
                }
            }
            else
            {
                this.CurrentAddItemIndex = -1;
            }

            // Zones must be rebuilt before either pass, since both read this.zones.
            this.UpdateVisibleRows(containers);

            IEnumerable<MergedCellInfo> cellInfos;
            if (direction == MergedCellsDirection.Horizontal)
            {
                cellInfos = this.CalculateHorizontalMergedCells();
            }
            else
            {
                cellInfos = this.CalculateVerticalMergedCells();
            }

            return this.InitializeMergedCells(cellInfos);
        }

        private void UpdateVisibleRows(IEnumerable<IVirtualizedContainer> containers)
        {
            this.zones.Clear();
            List<GridViewRow> zone = new List<GridViewRow>();
            GridViewRow row;

            bool isDetailsVisible;
            foreach (var container in containers)
            {
                row = container as GridViewRow;
                isDetailsVisible = false;
                // Details count as visible when the row's own DetailsVisibility is Visible, when
                // the grid shows details for selected rows and this row is selected, or when the
                // grid always shows them.
                if (row != null && row.GridViewDataControl != null)
                {
                    Visibility? value = row.DetailsVisibility;
                    isDetailsVisible = (value.GetValueOrDefault() == Visibility.Visible && value.HasValue) ||
                                       (row.GridViewDataControl.RowDetailsVisibilityMode == GridViewRowDetailsVisibilityMode.VisibleWhenSelected && row.IsSelected) ||
                                       (row.GridViewDataControl.RowDetailsVisibilityMode == GridViewRowDetailsVisibilityMode.Visible);
                }

                // The new-item row is skipped outright, neither joining nor splitting a zone;
                // non-row containers fail the is test and fall through to close the current zone.
                if (!(row is GridViewNewRow))
                {
                    if (row != null && !row.IsExpanded && !isDetailsVisible)
                    {
                        zone.Add(row);
                    }
                    else
                    {
                        // Expanded rows, rows with details and non-row containers close the
                        // current zone; back-to-back splitters leave empty zones, which both
                        // passes skip.
                        this.zones.Add(zone);
                        zone = new List<GridViewRow>();
                    }
                }
            }

            // Adds the trailing zone, which may be empty.
            this.zones.Add(zone);
        }

        private IEnumerable<MergedCellInfo> CalculateHorizontalMergedCells()
        {
            var cellInfos = new List<MergedCellInfo>();
            foreach (var zone in this.zones)
            {
                if (zone.Count == 0)
                {
                    continue;
                }

                this.CaluclateHorizontalMergedCellsByZone(cellInfos, zone);
            }

            return cellInfos;
        }

        /// <summary>
        /// Each row is handled on its own: cells are walked in display order, and a run begins when
        /// a cell's value equals its left neighbour's. Example: values A, A, A, B at display
        /// indices 0 to 3 set start to 0 at index 1, and at B record a span of 3 - 0 = 3 columns
        /// with value A.
        /// </summary>
        private void CaluclateHorizontalMergedCellsByZone(List<MergedCellInfo> cellInfos, List<GridViewRow> zone)
        {
            for (int row = 0; row < zone.Count; row++)
            {
                int start = -1;
                // A fresh object equals nothing, so the first cell can never start a run.
                object previousValue = new object();
                IEnumerable<GridViewCell> cells = zone[row].Cells.OrderBy(c => c.Column.DisplayIndex).Select(c => c as GridViewCell);
                // The first cell's focus style is kept so it can be restored on cells outside a
                // run, while cells inside a run get none.
                Style focusVisualStyle = cells.FirstOrDefault() != null ? cells.FirstOrDefault().FocusVisualStyle : null;
                GridViewCell oldCell = null;
                foreach (var cell in cells)
                {
                    // Null values become the empty string, so two empty cells merge and Equals is
                    // never called on null.
                    object currentValue = cell != null && cell.Value != null ? cell.Value : string.Empty;
                    var column = cell.Column as GridViewDataColumn;
                    if (start == -1 && previousValue.Equals(currentValue))
                    {
                        // First cell with same value
                        if (oldCell != null)
                        {
                            oldCell.FocusVisualStyle = null;
                        }

                        // The run begins at the left neighbour, hence the minus one; this takes
                        // display indices to be consecutive.
                        start = cell.Column.DisplayIndex - 1;
                        cell.FocusVisualStyle = null;
                    }
                    else if (start != -1 && (!previousValue.Equals(currentValue) || column == null || !column.IsCellMergingEnabled))
                    {
                        // Last cell with same value
                        int rowIndex = this.containerGenerator.IndexFromContainer(zone[row]);
                        // A run closes at a differing value or at a column with merging off. Rows
                        // past the pending add item are moved one index lower: with the add item
                        // at 3, row 5 is recorded as 4.
                        if (zone[row].GridViewDataControl != null && zone[row].GridViewDataControl.NewRowPosition != GridViewNewRowPosition.None && this.CurrentAddItemIndex != -1 && rowIndex > this.CurrentAddItemIndex)
                        {
                            rowIndex--;
                        }

                        // The span covers display indices start up to the previous cell and leaves
                        // out the current one, giving DisplayIndex - start columns.
                        var cellInfo = new MergedCellInfo(start, rowIndex, 1, cell.Column.DisplayIndex - start, previousValue);
                        cellInfos.Add(cellInfo);
                        start = -1;
                        cell.FocusVisualStyle = focusVisualStyle;
                    }
                    else if (cell != null)
                    {
                        // No merging in this cell
                        if (previousValue.Equals(currentValue))
                        {
                            cell.FocusVisualStyle = null;
                        }
                        else
                        {
                            cell.FocusVisualStyle = focusVisualStyle;
                        }
                    }

                    // A column with merging off resets both the comparison value and any open run,
                    // so it can neither join nor bridge a run.
                    if (column == null || !column.IsCellMergingEnabled)
                    {
                        previousValue = new object();
                        start = -1;
                    }
                    else
                    {
                        previousValue = cell != null && cell.Value != null ? cell.Value : string.Empty;
                    }
                    oldCell = cell;
                }

                // In case there is no MergedCell for the last cell
                if (start >= 0)
                {
                    // A run still open at the end of the row reaches the last cell, hence the plus
                    // one: A, A at indices 0 and 1 give a span of 1 - 0 + 1 = 2.
                    int rowIndex = this.containerGenerator.IndexFromContainer(zone[row]);
                    if (zone[row].GridViewDataControl != null && zone[row].GridViewDataControl.NewRowPosition != GridViewNewRowPosition.None && this.CurrentAddItemIndex != -1 && rowIndex > this.CurrentAddItemIndex)
                    {
                        rowIndex--;
                    }

                    var cellInfo = new MergedCellInfo(start, rowIndex, 1, cells.Last().Column.DisplayIndex - start + 1, previousValue);
                    cellInfos.Add(cellInfo);
                    start = -1;
                }
            }
        }

        private IEnumerable<MergedCellInfo> CalculateVerticalMergedCells()
        {
            var cellInfos = new List<MergedCellInfo>();
            foreach (var zone in this.zones)
            {
                if (zone.Count == 0)
                {
                    continue;
                }

                // Rows are sorted by generator index so the walk goes top to bottom; the column
                // list comes from the zone's last row and the focus style from its first row, both
                // taken in the unsorted order.
                var orderedZone = zone.OrderBy(r => this.containerGenerator.IndexFromContainer(r)).ToList();
                var visibleColumnIndices =
                    zone[zone.Count - 1].Cells
                        .Select(c => c.Column.DisplayIndex)
                        .OrderBy(x => x).ToList();
                Style focusVisualStyle = zone[0].Cells.FirstOrDefault() != null ? zone[0].Cells.FirstOrDefault().FocusVisualStyle : null;
                this.CaluclateVerticalMergedCellsByZone(
                    cellInfos,
                    orderedZone,
                    visibleColumnIndices,
                    focusVisualStyle);
            }

            return cellInfos;
        }

        /// <summary>
        /// For each visible display index, walks the zone's rows downward and records runs of equal
        /// values as one-column infos whose height is the run's row count. Example: values A, A, B
        /// at zone positions 0, 1, 2 start a run at position 1 with range 0, and at B range becomes
        /// 2 - 0 = 2.
        /// </summary>
        private void CaluclateVerticalMergedCellsByZone(List<MergedCellInfo> cellInfos, List<GridViewRow> zone, List<int> visibleColumnIndices, Style focusVisualStyle)
        {
            for (int column = 0; column < visibleColumnIndices.Count; column++)
            {
                int horizontalStartIndex = visibleColumnIndices[column];
                var cell = zone[0].Cells.FirstOrDefault(c => c.Column.DisplayIndex == horizontalStartIndex);
                // The whole column is skipped when its first-row cell exists and has merging off;
                // if the first row has no cell there, the column is still walked.
                if (cell == null || (cell.Column is GridViewDataColumn && (cell.Column as GridViewDataColumn).IsCellMergingEnabled))
                {
                    int start = -1;
                    int range = -1;
                    object previousValue = new object();
                    GridViewCell oldCell = null;
                    GridViewCell currentCell = null;
                    for (int i = 0; i < zone.Count; i++)
                    {
                        // Rows with fewer cells than this column's position in the list are passed
                        // over without resetting the comparison value.
                        if (zone[i].Cells.Count <= column)
                        {
                            continue;
                        }

                        oldCell = currentCell;
                        currentCell = zone[i].Cells.FirstOrDefault(c => c.Column.DisplayIndex == horizontalStartIndex) as GridViewCell;
                        object currentValue = currentCell != null && currentCell.Value != null ? currentCell.Value : string.Empty;
                        if (start == -1 && previousValue.Equals(currentValue))
                        {
                            // First cell with same value
                            if (oldCell != null)
                            {
                                oldCell.FocusVisualStyle = null;
                            }

                            // As in the horizontal pass, the run starts at the row above; here the
                            // add-item adjustment uses >= and tests the already decremented index.
                            start = this.containerGenerator.IndexFromContainer(zone[i]) - 1;
                            if (zone[i].GridViewDataControl != null && zone[i].GridViewDataControl.NewRowPosition != GridViewNewRowPosition.None && this.CurrentAddItemIndex != -1 && start >= this.CurrentAddItemIndex)
                            {
                                start--;
                            }

                            // Until the run ends, range holds the zone position just before the
                            // run's second row; at the end it is turned into the row count.
                            range = i - 1;
                            if (currentCell != null)
                            {
                                currentCell.FocusVisualStyle = null;
                            }
                        }
                        else if (start != -1 && !previousValue.Equals(currentValue))
                        {
                            // Last cell with same value
                            range = i - range;
                            if (range > 1)
                            {
                                cellInfos.Add(
                                    new MergedCellInfo(
                                        horizontalStartIndex,
                                        start,
                                        range,
                                        1,
                                        previousValue));
                            }

                            start = -1;
                            if (currentCell != null)
                            {
                                currentCell.FocusVisualStyle = focusVisualStyle;
                            }
                        }
                        else if (currentCell != null)
                        {
                            // No merging in this cell
                            if (previousValue.Equals(currentValue))
                            {
                                currentCell.FocusVisualStyle = null;
                            }
                            else
                            {
                                currentCell.FocusVisualStyle = focusVisualStyle;
                            }
                        }

                        // Unlike the horizontal pass, the value is always carried forward, since
                        // merging was already checked for the whole column.
                        previousValue = currentCell != null && currentCell.Value != null ? currentCell.Value : string.Empty;
                    }

                    // In case there is no MergedCell for the last cell
                    if (start >= 0)
                    {
                        // A run still open at the end reaches the last row: A, A in a two-row zone
                        // give range 2 - 0 = 2.
                        range = zone.Count - range;
                        cellInfos.Add(
                            new MergedCellInfo(
                                horizontalStartIndex,
                                start,
                                range,
                                1,
                                previousValue));
                    }
                }
            }
        }

        /// <summary>
        /// Returns one merged-cell object per info, reusing pooled objects whose key matches. The
        /// cells set keeps one object from being handed out twice in a pass; when every pooled
        /// object for a key is taken, a new one is created and pooled. The result follows HashSet
        /// enumeration, which has no guaranteed order.
        /// </summary>
        private List<GridViewMergedCell> InitializeMergedCells(IEnumerable<MergedCellInfo> cellInfos)
        {
            HashSet<GridViewMergedCell> cells = new HashSet<GridViewMergedCell>();
            foreach (MergedCellInfo cellInfo in cellInfos)
            {
                if (this.mergedCells.ContainsKey(cellInfo))
                {
                    List<GridViewMergedCell> availableCells = this.mergedCells[cellInfo];
                    GridViewMergedCell cell =
                        availableCells.FirstOrDefault(c => !cells.Contains(c));
                    if (cell != null)
                    {
                        // A reused object takes the new info, since its pool key ignores row and
                        // column.
                        cell.CellInfo = cellInfo;
                        cells.Add(cell);
                    }
                    else
                    {
                        GridViewMergedCell newCell = new GridViewMergedCell(cellInfo);
                        this.mergedCells[cellInfo].Add(newCell);
                        cells.Add(newCell);
                    }
                }
                else
                {
                    GridViewMergedCell newCell = new GridViewMergedCell(cellInfo);
                    this.mergedCells.Add(cellInfo, new List<GridViewMergedCell>());
                    this.mergedCells[cellInfo].Add(newCell);
                    cells.Add(newCell);
                }
            }

            return cells.ToList();
        }

        internal bool ShouldUpdateMergedCells
        {
            get;
            set;
        }

        internal bool ShouldInvalidateMergedCells
        {
            get;
            set;
        }

        public bool ShouldResetContent
        {
            get;
            set;
        }

        private class MergedCellEqualityComparer : IEqualityComparer<MergedCellInfo>
        {
            #region IEqualityComparer<MergedCellInfo> Members

            /// <summary>
            /// Equality is decided by hash codes alone, built from height, value, width and the
            /// value's type; row and column are not part of the key.
            /// </summary>
            public bool Equals(MergedCellInfo x, MergedCellInfo y)
            {
                return GetHashCode(x) == GetHashCode(y);
            }

            public int GetHashCode(MergedCellInfo obj)
            {
                int hashCode = 19;
                hashCode = hashCode * 3100 + obj.Height.GetHashCode();
                hashCode = hashCode * 33 + obj.Value.GetHashCode();
                hashCode = hashCode * 370 + obj.Width.GetHashCode();
                hashCode = hashCode * 39000 + (obj.Value != null ? obj.Value.GetType().GetHashCode() : 1);
                return hashCode;
            }

            #endregion IEqualityComparer<MergedCellInfo> Members
        }
    }
}
