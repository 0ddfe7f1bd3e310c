/*
 * Lays out one fragment of a table by measuring its row boxes from top to bottom, deciding where
 * the table must break, and passing the remaining rows to a new fragment through
 * CreateNewFragment. Row slices left over from a previous page wait in the table's
 * TableRowSlicesFromPreviousPage list. MeasureOverride inserts them at the front of this fragment
 * before measuring, and RecalculateBoxSizes queues new slices when a row-spanning cell is taller
 * than the height left for it. Rows marked RepeatOnEveryPage are measured in the first fragment;
 * later fragments reserve StartYOffset for them, and GetRepeatOnEveryPageTableRowLayoutBoxesCloned
 * builds arranged copies of those rows. ArrangeOverride then stacks rows downward from
 * StartYOffset, and slices do not advance the Y position.
 */
namespace Telerik.Windows.Documents.Layout
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.Model.Styles;

    /// <summary>
    /// A layout box whose children are TableRowLayoutBox instances; one Table may be laid out as
    /// several linked TableLayoutBox fragments.
    /// </summary>
    public class TableLayoutBox : LayoutBox
    {
        /// <summary>
        /// Invalidated at the end of every arrange pass so grid coordinates are recomputed against
        /// the new row positions.
        /// </summary>
        private readonly TableGridCoordinatesCache gridCoordinatesCache;

        /// <summary>
        /// Invalidated whenever measure is invalidated; it supplies the note start marker boxes
        /// returned by GetChildNoteBoxes.
        /// </summary>
        private readonly Telerik.Windows.Documents.Cache.TableBoxChildrenCache cache;

        public TableLayoutBox(
            DocumentElement associatedDocumentElement,
            DocumentStructure.DocumentStructureCollection collection,
            bool isFragment)
            : base(associatedDocumentElement, collection, isFragment)
        {
            this.TreeLevel = 2;
            // Both caches are built with this box as owner, so each fragment keeps its own caches.
            this.cache = new Telerik.Windows.Documents.Cache.TableBoxChildrenCache(this);
            this.gridCoordinatesCache = new TableGridCoordinatesCache(this);
        }

        /// <summary>
        /// Builds a box that is not a fragment.
        /// </summary>
        public TableLayoutBox(DocumentElement associatedDocumentElement, DocumentStructure.DocumentStructureCollection collection)
            : this(associatedDocumentElement, collection, false)
        {
        }

        /// <summary>
        /// Reset to false at the start of each measure, then OR'ed with each measured row's
        /// IsAssociatedToRepeatOnEveryPageRow. Later fragments read this flag from the table's
        /// first layout box to decide whether to reserve space for repeated rows.
        /// </summary>
        internal bool ShouldRenderRepeatOnEveryPageChildRowBoxes { get; set; }

        public override bool HasVisualRepresentation
        {
            get
            {
                // Only a table background with nonzero alpha counts as visual; a fully transparent
                // background means nothing is drawn for the table box itself.
                return this.AssociatedTable.Background.A != 0;
            }
        }

        protected override bool CanCreateLayoutBoxesFromContent
        {
            get
            {
                return true;
            }
        }

        public Telerik.Windows.Documents.Model.Table AssociatedTable
        {
            get
            {
                return (Telerik.Windows.Documents.Model.Table)this.AssociatedDocumentElement;
            }
        }

        /// <summary>
        /// Gets the last size that this TableLayoutBox was measured with.
        /// </summary>
        internal SizeF LastMeasuredSize { get; private set; }

        internal TableGridCoordinatesCache GridCoordinatesCache
        {
            get
            {
                return this.gridCoordinatesCache;
            }
        }

        public override RectangleF ControlBoundingRectangle
        {
            get
            {
                // Shifted down by StartYOffset so the band reserved for repeated header rows is
                // excluded. For example, a base Y of 100 with an offset of 30 gives 130.
                RectangleF boundingRectangle = base.ControlBoundingRectangle;
                boundingRectangle.Y += this.StartYOffset;
                return boundingRectangle;
            }
        }

        /// <summary>
        /// Set only on the detached root made by InitializeRoot; it points at the first fragment
        /// whose repeated rows were cloned.
        /// </summary>
        internal TableLayoutBox RepeatOnEveryPageRowsSourceTableLayoutBox
        {
            get;
            set;
        }

        /// <summary>
        /// Height reserved at the top of a continuation fragment for repeated rows. It is zero on
        /// the first fragment, and also when the repeated rows would not fit together with the
        /// first ordinary row.
        /// </summary>
        internal float StartYOffset { get; set; }

        public override LayoutElement CreateLayoutElement()
        {
            // Produces a new fragment for the same table and collection; this is the box that
            // receives rows moved by CreateNewFragment.
            return new TableLayoutBox(this.AssociatedDocumentElement, this.DocumentCollection, true);
        }

        /// <summary>
        /// If the first row is merged with a previous one then merge it with the previous row after the slice is inserted.
        /// </summary>
        private void EnsureFirstRowIsProperlyMerged()
        {
            // Merging happens only when the second row is the direct continuation
            // (NextAssociatedBox) of the first. Both are reparented to this fragment, and the
            // first row is invalidated so its merged content is measured again.
            TableRowLayoutBox firstRow = (TableRowLayoutBox)this.ChildLayoutBoxes.First;

            // An empty fragment has nothing to merge.
            if (firstRow == null)
            {
                return;
            }

            TableRowLayoutBox secondRow = (TableRowLayoutBox)DocumentStructure.DocumentStructureCollection.GetNextSibling(firstRow);

            if (secondRow != null && firstRow.NextAssociatedBox == secondRow)
            {
                firstRow.SetParent(this);
                secondRow.SetParent(this);
                this.DocumentCollection.MergeTableRowBoxes(firstRow, secondRow);
                firstRow.InvalidateMeasure();
            }
        }

        private void ValidateTableContainsNotOnlySlices()
        {
        }

        private void ValidateSlicesAreFromPreviousTableLayoutBox()
        {
        }

        /// <summary>
        /// Removes a continuation row from this fragment when neither it nor any pending slice
        /// holds content, and unlinks the pending slices of the same table row.
        /// </summary>
        private void CheckTableRowBoxIsNotEmpty(TableRowLayoutBox row)
        {
            if (row == null)
            {
                return;
            }

            // A null row, a slice, or a row with any non-empty cell returns without changes.
            if (row.IsSlice)
            {
                // do not check slices since these will be overwritten
                return;
            }

            if (row.ChildLayoutBoxes.Any(c => c.ChildLayoutBoxes.HasChildren))
            {
                return;
            }

            // Any pending slice that holds content keeps the row and every slice in place.
            if (AssociatedTable.TableRowSlicesFromPreviousPage.Any(sliceFromPreviousLayoutBox => sliceFromPreviousLayoutBox.ChildLayoutBoxes.Any(c => c.ChildLayoutBoxes.HasChildren)))
            {
                return;
            }

            // Walks backward so removing an item does not skip the next one.
            for (int i = AssociatedTable.TableRowSlicesFromPreviousPage.Count - 1; i >= 0; i--)
            {
                TableRowLayoutBox tableRowLayoutBox = this.AssociatedTable.TableRowSlicesFromPreviousPage[i];
                if (tableRowLayoutBox.AssociatedDocumentElement == row.AssociatedDocumentElement)
                {
                    this.AssociatedTable.TableRowSlicesFromPreviousPage.Remove(tableRowLayoutBox);
                    tableRowLayoutBox.Unlink();
                }
            }

            // The row is removed only after its matching slices have been dropped from the table's
            // list.
            this.ChildLayoutBoxes.Remove(row);
        }

        internal void ValidatePreviousNextLinks()
        {
        }

        private int GetSlicesCount()
        {
            // Counts only the leading slices, because InsertTableRowSlices places slices at the
            // front. For example, [slice, slice, row, slice] gives 2.
            int slicesCount = 0;
            foreach (TableRowLayoutBox item in this.ChildLayoutBoxes)
            {
                if (!item.IsSlice)
                {
                    break;
                }

                slicesCount++;
            }

            return slicesCount;
        }

        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            // This table stays on the enumeration stack for the whole measure and is popped just
            // before the single return.
            this.DocumentCollection.EnumerationStack.Push(this);

            // Offsets are reset so a repeated measure starts from the top of the fragment.
            this.StartYOffset = 0;
            this.currentY = 0;

            SizeF size = new SizeF();
            
            this.ShouldRenderRepeatOnEveryPageChildRowBoxes = false;
            // The grid is recalculated against the available width, and rows and cells are linked,
            // only when the table fits in one fragment (it is both the first and the last box).
            if (this.IsFirstBox && this.IsLastBox)
            {
                this.AssociatedTable.RecalculateTableGrid(availableSize.Width);
                this.LinkPreviousNextRowsAndCells();
            }

            // Rows get the maximum document width but this box's available height; the grid sets
            // the real column widths.
            SizeF rowAvailableSize = new SizeF(RadDocument.MAX_DOCUMENT_SIZE.Width, availableSize.Height);

            // Called both before and after the slices are inserted, because inserting slices at
            // the front changes which row comes first.
            this.EnsureFirstRowIsProperlyMerged();
            this.InsertTableRowSlices();
            this.EnsureFirstRowIsProperlyMerged();
            int slicesCount = this.GetSlicesCount();
            
            this.ValidateTableContainsNotOnlySlices();
            // Rows covered by any row-spanning cell are invalidated so they are measured again
            // with the spanning cell.
            this.InvalidateAffectedByRowSpanRows();

            SectionLayoutBox currentSectionLayoutBox = this.GetCurrentSectionBox();

            // Footnote registration is paused only around the row height recalculation and resumed
            // right after it.
            currentSectionLayoutBox.SuspendFootnoteRegistration();
            this.AssociatedTable.RecalculateRowHeights(this, this.IsFirstBox && this.IsLastBox);
            currentSectionLayoutBox.ResumeFootnoteRegistration();

            int rowIndex = 0;
            foreach (TableRowLayoutBox tableRowBox in this.ChildLayoutBoxes)
            {
                // On the first row of a continuation fragment of a non-nested table, space is
                // reserved for the repeated header rows measured in the first fragment.
                if (!this.IsFirstBox && !this.AssociatedTable.IsNestedTable && rowIndex == 0)
                {
                    TableLayoutBox table = (TableLayoutBox)this.AssociatedTable.FirstLayoutBox;
                    if (table != null && table.ShouldRenderRepeatOnEveryPageChildRowBoxes)
                    {
                        this.StartYOffset = table.CalculateRepeatOnEveryPageRowsHeight();
                    }

                    // The reservation is dropped, and the first fragment's flag cleared, when the
                    // first ordinary row plus the header cannot grow vertically. The test is true
                    // both for false and for null.
                    TableRow tableRow = this.AssociatedTable.EnumerateChildrenOfType<TableRow>().Where(row => row.RepeatOnEveryPage == false).FirstOrDefault();
                    if (tableRow != null)
                    {
                        SizeF tableRowDesiredSize = tableRow.FirstLayoutBox.DesiredSize;
                        bool? canGrowVertically = this.CanGrowVertically(tableRowDesiredSize.Height + this.StartYOffset);
                        if (!canGrowVertically.GetValueOrDefault() || !canGrowVertically.HasValue)
                        {
                            this.StartYOffset = 0;
                            table.ShouldRenderRepeatOnEveryPageChildRowBoxes = false;
                        }
                    }

                    size.Height += this.StartYOffset;
                    this.currentY += this.StartYOffset; // This row may be inserted on a separate page. Set correct Y coordinate
                }

                // ChildIndex follows enumeration order. The break logic below compares it with
                // slicesCount.
                tableRowBox.ChildIndex = rowIndex++;
                tableRowBox.SetParent(this);
                this.ShouldRenderRepeatOnEveryPageChildRowBoxes |= tableRowBox.IsAssociatedToRepeatOnEveryPageRow;

                // A row whose measure is still valid is invalidated, so every row is measured
                // again.
                if (tableRowBox.IsMeasureValid)
                {
                    tableRowBox.InvalidateMeasure();
                }

                tableRowBox.Measure(rowAvailableSize);

                // A row that stays here may have an empty continuation in the next fragment;
                // CheckTableRowBoxIsNotEmpty removes it.
                if (!tableRowBox.ShouldMoveToNextPage)
                {
                    this.CheckTableRowBoxIsNotEmpty((TableRowLayoutBox)tableRowBox.NextAssociatedBox);
                }

                SizeF tableRowBoxDesiredSize = tableRowBox.DesiredSize;

                bool? canGrowVerticallyResult = this.CanGrowVertically(tableRowBoxDesiredSize.Height);

                // For a nested table that is not the first child of its parent, an undecided fit
                // becomes a definite no.
                if (!canGrowVerticallyResult.HasValue && this.AssociatedTable.IsNestedTable && this.ChildIndex > 0)
                {
                    canGrowVerticallyResult = false;
                }

                // If the row is the first one in the header and `repeatOnEveryPage`,
                // it's possible that it couldn't fit in the old fragment.
                // If there wasn't any more rows in the new fragment, 'rowBox.ShouldMoveToNextPage' won't be true
                // and we won't create a new fragment.
                // That's why we create new fragment!
                if (canGrowVerticallyResult == true && this.IsFirstBox && tableRowBox.ChildIndex == 0 && this.ShouldRenderRepeatOnEveryPageChildRowBoxes)
                {
                    // The test uses the height of the first ordinary row plus the total height of
                    // the repeated rows, which must fit together.
                    TableRow firstTableRowOnHeader = this.AssociatedTable.EnumerateChildrenOfType<TableRow>().Where(row => row.RepeatOnEveryPage == false).FirstOrDefault();
                    if (firstTableRowOnHeader != null)
                    {
                        // It might be the first row or it may be a slice - it always reports the correct desired height.
                        canGrowVerticallyResult = this.CanGrowVertically(firstTableRowOnHeader.FirstLayoutBox.DesiredSize.Height + this.CalculateRepeatOnEveryPageRowsHeight());
                    }
                }

                // Only non-slice rows can start a break; slices are carried as they are.
                if (!tableRowBox.IsSlice)
                {
                    // Breaks when the row is not definitely known to fit, or when the row itself
                    // asks to move.
                    bool shouldCreateNewFragment = canGrowVerticallyResult != true || tableRowBox.ShouldMoveToNextPage;

                    if (shouldCreateNewFragment)
                    {
                        // Breaks at this row when the fit answer is definite or at least one real
                        // row precedes it. For example, slicesCount 2 and ChildIndex 2 give 0, so
                        // a null answer on the first real row takes the else branch.
                        if (canGrowVerticallyResult.HasValue || (tableRowBox.ChildIndex - slicesCount > 0))
                        {
                            // A continuation of this row is merged back into it first. If the
                            // continuation is a pending slice, it is taken off the list and placed
                            // before this row so the merge has siblings in order.
                            if (tableRowBox.NextAssociatedBox != null)
                            {
                                TableRowLayoutBox nextRowBox = (TableRowLayoutBox)tableRowBox.NextAssociatedBox;
                                if (nextRowBox.IsSlice)
                                {
                                    this.AssociatedTable.TableRowSlicesFromPreviousPage.Remove(nextRowBox);
                                    this.DocumentCollection.AddSiblingBefore(tableRowBox, nextRowBox);
                                }

                                this.DocumentCollection.MergeTableRowBoxes(tableRowBox, nextRowBox);
                            }

                            // This row and the rows after it go to a new fragment, and measuring
                            // of this fragment stops.
                            this.CreateNewFragment(tableRowBox);
                            this.ValidateTableContainsNotOnlySlices();
                            break;
                        }
                        else
                        {
                            // The row stays here. The next fragment starts at its next sibling; if
                            // there is none and slices are pending, they are either dropped when
                            // all are empty or given a host row of empty cells.
                            LayoutBox nextSibling = DocumentStructure.DocumentStructureCollection.GetNextSibling(tableRowBox);

                            if (nextSibling != null)
                            {
                                this.CreateNewFragment(nextSibling);
                            }
                            else if (this.AssociatedTable.TableRowSlicesFromPreviousPage.Count > 0)
                            {
                                if (this.AllSlicesAreEmpty())
                                {
                                    // the last slice is always empty and should not be rendered again, since no need to move to the next page
                                    AssociatedTable.TableRowSlicesFromPreviousPage.Clear();
                                }
                                else
                                {
                                    TableRowLayoutBox tableRowLayoutBox = tableRowBox.CreateFragmentWithEmptyCells();
                                    this.CreateNewFragment(tableRowLayoutBox);
                                }
                            }
                        }
                    }
                }

                // Width is the widest row; height and currentY accumulate row by row, slices
                // included, until RecalculateBoxSizes settles the total.
                size.Width = Math.Max(tableRowBox.DesiredSize.Width, size.Width);
                size.Height = size.Height + tableRowBox.DesiredSize.Height;
                this.currentY = size.Height;

                TableRowLayoutBox nextSibling_ = (TableRowLayoutBox)DocumentStructure.DocumentStructureCollection.GetNextSibling(tableRowBox);
                // A next sibling tied to the same TableRow means the row already split within this
                // fragment, so the split part starts a new fragment.
                if (nextSibling_ != null && tableRowBox.AssociatedDocumentElement == nextSibling_.AssociatedDocumentElement)
                {
                    this.ValidateTableContainsNotOnlySlices();
                    this.CreateNewFragment(nextSibling_);
                    this.ValidateTableContainsNotOnlySlices();
                    break;
                }

                if (tableRowBox.ShouldMoveToNextPage)
                {
                    // The row is invalidated so it is measured again in the fragment it moves to.
                    tableRowBox.InvalidateMeasure();
                    this.CreateNewFragment(tableRowBox);
                    break;
                }
            }

            if (!this.IsRemoved)
            {
                // Heights are settled only when the box is not removed. StartYOffset is added back
                // because RecalculateBoxSizes sums row heights only.
                size.Height = this.RecalculateBoxSizes(size.Width);
                size.Height += this.StartYOffset;
            }

            this.DocumentCollection.EnumerationStack.Pop();

            this.LastMeasuredSize = size;
            return size;
        }

        private bool AllSlicesAreEmpty()
        {
            // An empty list also counts as all empty.
            foreach (TableRowLayoutBox row in AssociatedTable.TableRowSlicesFromPreviousPage)
            {
                if (!row.IsEmpty())
                {
                    return false;
                }
            }

            return true;
        }

        private float RecalculateBoxSizes(float tableDesiredWidth)
        {
            // Runs in three passes: cell heights from the grid, row heights and total, then
            // splitting of row-spanning cells.
            this.AssociatedTable.RecalculateRowHeights(this, true);

            foreach (TableRowLayoutBox rowBox in this.ChildLayoutBoxes)
            {
                foreach (TableCellLayoutBox cellBox in rowBox.ChildLayoutBoxes)
                {
                    int rowIndex = cellBox.AssociatedTableCell.GridRowIndex;
                    int rowSpan = cellBox.AssociatedTableCell.RowSpan;
                    // Each cell gets the grid height of the rows it spans, starting at its
                    // GridRowIndex.
                    cellBox.SetDesiredSize(new SizeF(cellBox.DesiredSize.Width, this.AssociatedTable.CalculateCellHeight(rowIndex, rowSpan)), false);
                }
            }

            float totalHeight = 0;
            foreach (TableRowLayoutBox row in this.ChildLayoutBoxes)
            {
                if (!row.IsSlice)
                {
                    // The row height comes from the tallest cell without a row span, plus spacing.
                    // For example, cells of 20 and 35 with spacings 2 and 3 give 40. If every cell
                    // spans rows, or there are no cells, the grid row height is used instead.
                    float maxCellHeight = 0;
                    bool isUsingSpecifiedRowHeight = false;
                    foreach (TableCellLayoutBox cell in row.ChildLayoutBoxes)
                    {
                        if (!cell.AssociatedTableCell.HasRowSpan)
                        {
                            maxCellHeight = Math.Max(cell.DesiredSize.Height, maxCellHeight);
                            isUsingSpecifiedRowHeight = true;
                        }
                    }

                    float topSpacing = row.CalculateTopCellSpacing();
                    float bottomSpacing = row.CalculateBottomCellSpacing();

                    float rowHeight = maxCellHeight + topSpacing + bottomSpacing;

                    if (!isUsingSpecifiedRowHeight)
                    {
                        rowHeight = this.AssociatedTable.Grid.Rows[row.AssociatedTableRow.GridRowIndex].Height + topSpacing + bottomSpacing;
                    }

                    if (row.DesiredSize.Height != rowHeight)
                    {
                        row.SetDesiredSize(new SizeF(row.DesiredSize.Width, rowHeight), false);
                    }

                    // The total counts only non-slice rows, which matches the arrange pass.
                    totalHeight += row.DesiredSize.Height;
                }
            }

            float currentHeight = 0;
            foreach (TableRowLayoutBox row in this.ChildLayoutBoxes)
            {
                // Height from the top of this row to the bottom of the table. For example, a total
                // of 300 after rows of 120 gives 180.
                float wholeTableHeight = totalHeight - currentHeight;
                SizeF rowSize = row.DesiredSize;

                this.DocumentCollection.EnumerationStack.Push(row);
                TableRowLayoutBox sliceRow = null;

                foreach (TableCellLayoutBox cell in row.ChildLayoutBoxes)
                {
                    if (!cell.AssociatedTableCell.HasRowSpan)
                    {
                        continue;
                    }

                    // Room for a spanning cell: the remaining height minus this row's top spacing
                    // and the last row's bottom spacing.
                    float cellHeight = wholeTableHeight - row.CalculateTopCellSpacing() - ((TableRowLayoutBox)this.ChildLayoutBoxes.Last).CalculateBottomCellSpacing();

                    // Both heights are rounded to two decimals so tiny float differences do not
                    // cause a split.
                    if (Math.Round(cell.DesiredSize.Height, 2) > Math.Round(cellHeight, 2))
                    {
                        // A cell without a continuation gets a new cell fragment linked after it.
                        // All such fragments of this row share one slice row, and the table cell's
                        // FirstLayoutBox is restored after the add.
                        if (cell.NextAssociatedBox == null)
                        {
                            TableCellLayoutBox cellFragmentBox = (TableCellLayoutBox)cell.CreateLayoutElement();
                            cellFragmentBox.LinkAfter(cell);

                            if (sliceRow == null)
                            {
                                sliceRow = row.CreateSliceRow();
                                this.DocumentCollection.AddSiblingAfter(row, sliceRow);
                            }

                            LayoutBox firstCellLayoutBox = cell.AssociatedTableCell.FirstLayoutBox;
                            sliceRow.ChildLayoutBoxes.Add(cellFragmentBox);
                            cell.AssociatedTableCell.FirstLayoutBox = firstCellLayoutBox;
                        }

                        // move the content which goes after the page break to the next part of the cell
                        this.DocumentCollection.MoveBoxContent(cell.NextAssociatedBox, cell);
                        // The continuation no longer counts as merged with another box.
                        cell.NextAssociatedBox.MergedWithBox = null;
                        cell.InvalidateMeasure();

                        // The cell is measured as a top container capped at the available height,
                        // then its desired size is forced to exactly that height.
                        float maximumHeight = cellHeight;
                        cell.SetIsTopContainer(true, maximumHeight);
                        SizeF size = new SizeF(cell.DesiredSize.Width, maximumHeight);
                        cell.Measure(size);
                        cell.SetIsTopContainer(false);
                        cell.SetDesiredSize(size, false);

                        // A slice of the same cell sitting next in this row has its content moved
                        // to the continuation and is then removed.
                        TableCellLayoutBox nextSiblingThatIsSlice = (TableCellLayoutBox)DocumentStructure.DocumentStructureCollection.GetNextSibling(cell);
                        if (nextSiblingThatIsSlice != null && cell.AssociatedTableCell == nextSiblingThatIsSlice.AssociatedTableCell)
                        {
                            this.DocumentCollection.MoveBoxContent(nextSiblingThatIsSlice, cell.NextAssociatedBox);
                            this.DocumentCollection.RemoveChild(nextSiblingThatIsSlice);
                        }
                    }
                }

                if (sliceRow != null)
                {
                    // The slice row is linked after its row, queued for the next fragment, and
                    // detached from this fragment.
                    sliceRow.LinkAfter(row);
                    this.AssociatedTable.TableRowSlicesFromPreviousPage.Add(sliceRow);

                    this.DocumentCollection.DetachTableRowBox(sliceRow);
                }

                this.DocumentCollection.EnumerationStack.Pop();
                if (!row.IsSlice)
                {
                    // Non-slice rows narrower than the table are widened to its width and
                    // invalidated.
                    if (row.DesiredSize.Width < tableDesiredWidth)
                    {
                        rowSize.Width = tableDesiredWidth;
                        row.InvalidateMeasure();
                    }
                }

                // Rows invalidated above receive their final size here.
                if (!row.IsMeasureValid)
                {
                    row.SetDesiredSize(rowSize, true);
                }

                if (!row.IsSlice)
                {
                    currentHeight += row.DesiredSize.Height;
                }
            }

            return totalHeight;
        }

        private void InsertTableRowSlices()
        {
            List<TableRowLayoutBox> slices = this.AssociatedTable.TableRowSlicesFromPreviousPage;

            if (slices.Count == 0)
            {
                return;
            }

            this.ValidateSlicesAreFromPreviousTableLayoutBox();

            while (slices.Count > 0)
            {
                // Stops when the first pending slice came from this fragment itself.
                if (this == slices[0].SliceFromTableLayoutBox)
                {
                    break; //// no need to insert slices from it-self
                }

                // Takes slices from the end and inserts each one at the front, so list order is
                // kept. For example, [A,B,C] inserts C, then B, then A, giving A,B,C.
                int last = slices.Count - 1;
                TableRowLayoutBox slice = slices[last];
                slices.RemoveAt(last);
                this.DocumentCollection.AddSiblingBefore(this.ChildLayoutBoxes.First, slice);
            }
        }

        private void InvalidateAffectedByRowSpanRows()
        {
            // Gathers every grid row index covered by a spanning cell. A cell at index 3 with
            // RowSpan 2 adds 3 and 4.
            HashSet<int> involvedIndices = new HashSet<int>();

            foreach (TableRowLayoutBox row in this.ChildLayoutBoxes)
            {
                foreach (TableCellLayoutBox cell in row.ChildLayoutBoxes)
                {
                    if (cell.AssociatedTableCell.HasRowSpan)
                    {
                        int startIndex = cell.AssociatedTableCell.GridRowIndex;
                        int rowSpan = cell.AssociatedTableCell.RowSpan;

                        for (int rowIndex = startIndex; rowIndex < startIndex + rowSpan; rowIndex++)
                        {
                            involvedIndices.Add(rowIndex);
                        }
                    }
                }
            }

            foreach (TableRowLayoutBox row in this.ChildLayoutBoxes)
            {
                if (involvedIndices.Contains(row.AssociatedTableRow.GridRowIndex))
                {
                    row.InvalidateMeasure();
                }
            }
        }

        private void LinkPreviousNextRowsAndCells()
        {
            // Pairs consecutive cells across row boundaries in flow order, and consecutive rows;
            // the first pair call receives null.
            TableRowLayoutBox prevRow = null;
            TableCellLayoutBox prevCell = null;

            foreach (TableRowLayoutBox row in this.ChildLayoutBoxes)
            {
                foreach (TableCellLayoutBox cell in row.ChildLayoutBoxes)
                {
                    FlowOrderedLayoutBox.Pair(prevCell, cell);
                    prevCell = cell;
                }

                FlowOrderedLayoutBox.Pair(prevRow, row);
                prevRow = row;
            }
        }

        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            // Rows are stacked below the space reserved for repeated rows. A slice shares its
            // position with the next row because it does not advance startY.
            float startY = this.StartYOffset;

            foreach (TableRowLayoutBox rowBox in this.ChildLayoutBoxes)
            {
                rowBox.Arrange(new RectangleF(0, startY, rowBox.DesiredSize.Width, rowBox.DesiredSize.Height));
                if (!rowBox.IsSlice)
                {
                    startY += rowBox.DesiredSize.Height;
                }
            }

            // Row positions changed, so the grid coordinates must be recomputed.
            this.GridCoordinatesCache.Invalidate();

            return finalSize;
        }

        internal IEnumerable<TableRowLayoutBox> GetRepeatOnEveryPageTableRowLayoutBoxesCloned()
        {
            // The repeated rows always come from the table's first layout box; nothing is yielded
            // unless that box flagged them.
            TableLayoutBox repeatOnEveryPageTableLayoutBox = (TableLayoutBox)this.AssociatedTable.FirstLayoutBox;
            if (!repeatOnEveryPageTableLayoutBox.ShouldRenderRepeatOnEveryPageChildRowBoxes)
            {
                yield break;
            }

            // Clones hang under a detached root built with a null collection, so they never join
            // the live layout tree.
            TableLayoutBox root = this.InitializeRoot(repeatOnEveryPageTableLayoutBox);
            float startYOffset = this.StartYOffset;

            foreach (TableRowLayoutBox item in repeatOnEveryPageTableLayoutBox.EnumerateRepeatOnEveryPageTableRowLayoutBoxes())
            {
                LayoutBoxCloneContext context = new LayoutBoxCloneContext();
                TableRowLayoutBox clonedItem = (TableRowLayoutBox)item.Clone(context);
                root.ChildLayoutBoxes.Add(clonedItem);
                clonedItem.CloneChildLayoutBoxesFrom(item, context);
                // Each clone is placed above this box's top. With an offset of 50 and rows of 30
                // and 20, the Y values are top-50 and then top-20.
                clonedItem.Arrange(new RectangleF(this.BoundingRectangle.X, this.BoundingRectangle.Y - startYOffset, item.DesiredSize.Width, item.DesiredSize.Height));
                startYOffset -= item.BoundingRectangle.Height;

                yield return clonedItem;
            }
        }

        private TableLayoutBox InitializeRoot(TableLayoutBox firstLayoutBox)
        {
            // A new box, not a fragment, that only records which fragment supplied the cloned
            // rows.
            return new TableLayoutBox(this.AssociatedDocumentElement, null)
            {
                RepeatOnEveryPageRowsSourceTableLayoutBox = firstLayoutBox
            };
        }

        private float CalculateRepeatOnEveryPageRowsHeight()
        {
            // Sums the desired heights of the repeated rows' first layout boxes.
            float result = 0;

            foreach (TableRowLayoutBox item in this.EnumerateRepeatOnEveryPageTableRowLayoutBoxes())
            {
                result += item.DesiredSize.Height;
            }

            return result;
        }

        internal IEnumerable<TableRowLayoutBox> EnumerateRepeatOnEveryPageTableRowLayoutBoxes()
        {
            // Yields the first layout box of each RepeatOnEveryPage row, in the table's child
            // order.
            return this.AssociatedTable.EnumerateChildrenOfType<TableRow>()
                .Where(tableRow => tableRow.RepeatOnEveryPage)
                .Select(tableRow => (TableRowLayoutBox)tableRow.FirstLayoutBox);
        }

        internal override void ClonePropertiesTo(LayoutBox clone, LayoutBoxCloneContext context)
        {
            base.ClonePropertiesTo(clone, context);
            TableLayoutBox cloned = (TableLayoutBox)clone;
            // The last measured size travels with clones so they report the same size as the
            // source.
            cloned.LastMeasuredSize = this.LastMeasuredSize;
        }

        protected override void OnInvalidateMeasure()
        {
            base.OnInvalidateMeasure();

            // The note box cache is cleared together with measure.
            this.cache.Invalidate();
        }

        internal IEnumerable<NoteStartMarkerLayoutBox> GetChildNoteBoxes()
        {
            return this.cache.GetNoteLayoutBoxes();
        }
    }
}
