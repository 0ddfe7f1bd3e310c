/*
 * Splits a span of grid rows into full-width cell regions, each a maximal run of consecutive rows
 * whose item selection state equals isSelected. The span runs from the first to the last of the
 * given items. Their indices come from the owner's SelectedIndicesHolder when it has one, or else
 * from the positions of the list's first and last items in Items; the two are then ordered and
 * clamped to the item range. Rows are walked in index order, visiting only the loaded indexes when
 * the view is a VirtualQueryableCollectionView. The result is computed on the first call to
 * GetAffectedSelectionRegions, and the same list is returned afterwards.
 */
namespace Telerik.Windows.Controls.GridView.Selection
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.Windows.Data;

    internal class CellRegionsPartitioner
    {
        /// <summary>
        /// Items whose first and last positions bound the rows that are examined.
        /// </summary>
        private readonly IList<object> items;
        /// <summary>
        /// Selection state a row must have to join a run.
        /// </summary>
        private readonly bool isSelected;
        /// <summary>
        /// Null until first computed; later changes to the grid are not reflected in it.
        /// </summary>
        private List<CellRegion> affectedRegions;

        public CellRegionsPartitioner(GridViewDataControl owner, IList<object> items, bool isSelected)
        {
            this.Owner = owner;
            this.items = items;
            this.isSelected = isSelected;
        }

        public GridViewDataControl Owner { get; private set; }

        public List<CellRegion> GetAffectedSelectionRegions()
        {
            if (this.affectedRegions == null)
            {
                this.CalculateAffectedRegions();
            }

            return this.affectedRegions;
        }

        /// <summary>
        /// Returns the two indices smallest first. Either may still be -1 when an index is unknown,
        /// which CalculateAffectedRegions treats as nothing to do.
        /// </summary>
        private Pair<int, int> GetFirstAndLastIndices(IList<object> list)
        {
            int firstIndex;
            int lastIndex;

            if (this.Owner.SelectedIndicesHolder != null)
            {
                firstIndex = this.GetFirstIndex(list);
                lastIndex = this.GetLastIndex(list);
            }
            else
            {
                firstIndex = this.GetFirstSelectedIndexFromList(list);
                lastIndex = this.GetLastSelectedIndexFromList(list);
            }
            
            if (firstIndex <= lastIndex)
            {
                return new Pair<int, int>(firstIndex, lastIndex);
            }

            return new Pair<int, int>(lastIndex, firstIndex);
        }

        /// <summary>
        /// A holder value of -1 means no index is recorded, so the list's first item is looked up
        /// instead.
        /// </summary>
        private int GetFirstIndex(IList<object> list)
        {
            if (this.Owner.SelectedIndicesHolder.FirstSelectedIndex == -1)
            {
                return this.GetFirstSelectedIndexFromList(list);
            }

            return this.Owner.SelectedIndicesHolder.FirstSelectedIndex;
        }

        /// <summary>
        /// Position of the list's first item in Items. When the grid has no items, the result is -1
        /// without a lookup.
        /// </summary>
        private int GetFirstSelectedIndexFromList(IList<object> list)
        {
            var firstSelectedElement = list.FirstOrDefault();
            int index = this.Owner.Items.Count > 0 ? this.Owner.Items.IndexOf(firstSelectedElement) : -1;
            return index;
        }

        private int GetLastIndex(IList<object> list)
        {
            if (this.Owner.SelectedIndicesHolder.LastSelectedIndex == -1)
            {
                return this.GetLastSelectedIndexFromList(list);
            }

            return this.Owner.SelectedIndicesHolder.LastSelectedIndex;
        }

        private int GetLastSelectedIndexFromList(IList<object> list)
        {
            var lastSelectedElement = list.LastOrDefault();
            int index = this.Owner.Items.Count > 0 ? this.Owner.Items.IndexOf(lastSelectedElement) : -1;
            return index;
        }

        /// <summary>
        /// Starts a fresh list, so an unresolved bound still leaves an empty, cached result.
        /// </summary>
        private void CalculateAffectedRegions()
        {
            int columnCount = this.Owner.Columns.Count;
            Pair<int, int> firstAndLastSelectedIndices = this.GetFirstAndLastIndices(this.items);

            this.affectedRegions = new List<CellRegion>();

            if (firstAndLastSelectedIndices.First == -1 || firstAndLastSelectedIndices.Second == -1)
            {
                return;
            }

            this.CalculateAffectedRegions(firstAndLastSelectedIndices, columnCount);
        }

        private void CalculateAffectedRegions(Pair<int, int> firstAndLastSelectedIndices, int columnCount)
        {
            // The run starts with height 0 at the first index and grows by one row for each
            // matching consecutive row.
            CellRegion currentRegion = new CellRegion(left: 0, top: firstAndLastSelectedIndices.First, width: columnCount, height: 0);

            var vqoCollectionView = this.Owner.Items.CollectionView as VirtualQueryableCollectionView;
            // Clamps both bounds to valid item indexes. If the last bound then falls below the
            // first, the non-virtual path skips the walk entirely.
            int coercedFirstSelectedIndex = Math.Max(0, firstAndLastSelectedIndices.First);
            int coercedLastSelectedIndex = Math.Min(this.Owner.Items.Count - 1, firstAndLastSelectedIndices.Second);

            if (vqoCollectionView != null)
            {
                var indexesList = vqoCollectionView.LoadedIndexes;
                // Relies on LoadedIndexes being in ascending order: SkipWhile drops indexes before
                // the range, and TakeWhile stops at the first one past it. Unloaded rows are never
                // visited, so a gap in the loaded indexes splits a run.
                var loadedIndicesFromUIFirstIndex = indexesList.SkipWhile(i => i < coercedFirstSelectedIndex);
                var affectedIndices = loadedIndicesFromUIFirstIndex.TakeWhile(i => i <= coercedLastSelectedIndex);
                this.CalculateAffectedRegionsForIndexRange(affectedIndices, columnCount, currentRegion);
            }
            else
            {
                if (coercedLastSelectedIndex - coercedFirstSelectedIndex > -1)
                {
                    var indexRange = Enumerable.Range(coercedFirstSelectedIndex, coercedLastSelectedIndex - coercedFirstSelectedIndex + 1);
                    this.CalculateAffectedRegionsForIndexRange(indexRange, columnCount, currentRegion);
                }
            }
        }

        /// <summary>
        /// Example with isSelected true, range 3..6 and rows 3, 4 and 6 selected. Rows 3 and 4
        /// extend the first run to height 2. Row 5 closes that run and opens an empty run at row 6,
        /// which row 6 grows to height 1. The final add yields two regions: rows 3..4 and row 6.
        /// </summary>
        private void CalculateAffectedRegionsForIndexRange(IEnumerable<int> indexList, int columnCount, CellRegion currentRegion)
        {
            foreach (var index in indexList)
            {
                var columnItem = this.Owner.Items[index];

                if (this.Owner.ItemSelection.GetIsItemSelected(columnItem) == this.isSelected)
                {
                    // A matching row directly below the current run extends it downward by one row;
                    // a matching row after a gap starts a new run at that row.
                    if (index != currentRegion.Top + currentRegion.Height)
                    {
                        this.AddToAffectedRegionsIsNotEmpty(currentRegion);
                        currentRegion = new CellRegion(left: 0, top: index, width: columnCount, height: 0);
                    }

                    currentRegion.UpdateBounds(currentRegion.Left, currentRegion.Top, currentRegion.Width, currentRegion.Height + 1);
                }
                else
                {
                    this.AddToAffectedRegionsIsNotEmpty(currentRegion);
                    // The next run opens at the following row, so a matching row right after this
                    // one continues it without a gap.
                    currentRegion = new CellRegion(left: 0, top: index + 1, width: columnCount, height: 0);
                }
            }

            this.AddToAffectedRegionsIsNotEmpty(currentRegion);
        }

        /// <summary>
        /// Drops zero-height runs, such as one opened after a non-matching row and never grown.
        /// </summary>
        private void AddToAffectedRegionsIsNotEmpty(CellRegion region)
        {
            if (region.Size > 0)
            {
                this.affectedRegions.Add(region);
            }
        }
    }
}
