using System;
using System.Linq;
using System.Windows;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Model;
using RectangleF = Telerik.Windows.Documents.Model.RectangleF;
using SizeF = Telerik.Windows.Documents.Model.SizeF;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// The box of a table row: its cells side by side in the columns of the table grid, with the cell
    /// spacing around them. A row split by a page break goes on in the next box of the row; a slice is a
    /// row box that only carries the rest of row-spanning cells to the next page.
    /// </summary>
    public class TableRowLayoutBox : FlowOrderedLayoutBox
    {
        public TableRowLayoutBox(DocumentElement associatedDocumentElement, DocumentStructureCollection collection, bool isFragment)
            : base(associatedDocumentElement, collection, isFragment)
        {
            this.TreeLevel = 3;
        }

        public TableRowLayoutBox(DocumentElement associatedDocumentElement, DocumentStructureCollection collection)
            : this(associatedDocumentElement, collection, false)
        {
        }

        public TableRow AssociatedTableRow
        {
            get
            {
                return (TableRow)this.AssociatedDocumentElement;
            }
        }

        /// <summary>
        /// Gets whether the box only carries the continuations of row-spanning cells from a previous page.
        /// </summary>
        internal bool IsSlice { get; private set; }

        /// <summary>
        /// The table box whose measure made this slice.
        /// </summary>
        internal TableLayoutBox SliceFromTableLayoutBox { get; private set; }

        /// <summary>
        /// The row whose cells this slice continues (the slices are merged back into it when the pages go).
        /// </summary>
        internal TableRowLayoutBox SliceFromRow { get; private set; }

        internal bool IsAssociatedToRepeatOnEveryPageRow
        {
            get
            {
                return !this.IsSlice && this.AssociatedTableRow.RepeatOnEveryPage;
            }
        }

        public override LayoutElement CreateLayoutElement()
        {
            return new TableRowLayoutBox(this.AssociatedDocumentElement, this.DocumentCollection, true);
        }

        internal TableRowLayoutBox CreateSliceRow()
        {
            TableRowLayoutBox slice = (TableRowLayoutBox)this.CreateLayoutElement();
            slice.IsSlice = true;
            slice.SliceFromTableLayoutBox = this.Parent as TableLayoutBox;
            slice.SliceFromRow = this;
            return slice;
        }

        /// <summary>
        /// Adds after this box a box of the same row with an empty continuation of each cell, to carry the
        /// waiting slices to the next page.
        /// </summary>
        internal TableRowLayoutBox CreateFragmentWithEmptyCells()
        {
            TableRowLayoutBox fragment = (TableRowLayoutBox)this.CreateLayoutElement();
            this.DocumentCollection.AddSiblingAfter(this, fragment);
            foreach (TableCellLayoutBox cell in this.ChildLayoutBoxes)
            {
                TableCellLayoutBox cellFragment = (TableCellLayoutBox)cell.CreateLayoutElement();
                LayoutBox firstCellLayoutBox = cell.AssociatedTableCell.FirstLayoutBox;
                fragment.ChildLayoutBoxes.Add(cellFragment);
                cell.AssociatedTableCell.FirstLayoutBox = firstCellLayoutBox;
                cellFragment.LinkAfter(cell);
            }

            fragment.LinkAfter(this);
            return fragment;
        }

        internal bool IsEmpty()
        {
            return !this.ChildLayoutBoxes.Any(cell => cell.ChildLayoutBoxes.HasChildren);
        }

        /// <summary>
        /// The first row has the whole cell spacing above it, the others half of it (the other half is
        /// below the row before), so two rows are one spacing apart.
        /// </summary>
        internal float CalculateTopCellSpacing()
        {
            Table table = this.AssociatedTableRow.Table;
            if (table == null || !table.HasCellSpacing)
            {
                return 0;
            }

            return this.AssociatedTableRow.GridRowIndex == 0 ? (float)table.CellSpacing : (float)table.CellSpacing / 2;
        }

        internal float CalculateBottomCellSpacing()
        {
            Table table = this.AssociatedTableRow.Table;
            if (table == null || !table.HasCellSpacing)
            {
                return 0;
            }

            return this.AssociatedTableRow.GridRowIndex == table.Rows.Count - 1 ? (float)table.CellSpacing : (float)table.CellSpacing / 2;
        }

        internal void VerifyRowBoxes()
        {
        }

        /// <summary>
        /// Measures each cell in the width of its grid columns. The row is as wide as the grid and as high as
        /// its highest cell that spans no rows, with the spacing above and below; it moves to the next page
        /// when one of its cells does.
        /// </summary>
        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            Table table = this.AssociatedTableRow.Table;
            float top = this.CalculateTopCellSpacing();
            float bottom = this.CalculateBottomCellSpacing();
            float cellsHeight = 0;
            bool hasCellWithoutRowSpan = false;

            this.ShouldMoveToNextPage = false;
            this.DocumentCollection.EnumerationStack.Push(this);

            int index = 0;
            foreach (TableCellLayoutBox cell in this.ChildLayoutBoxes)
            {
                cell.ChildIndex = index++;
                cell.SetParent(this);
                TableCell tableCell = cell.AssociatedTableCell;
                float width = table.CalculateCellWidth(tableCell.GridColumnIndex, tableCell.ColumnSpan);
                cell.Measure(new SizeF(width, Math.Max(availableSize.Height - top - bottom, 0)));
                if (this.IsRemoved)
                {
                    break;
                }

                this.ShouldMoveToNextPage |= cell.ShouldMoveToNextPage;
                if (!tableCell.HasRowSpan)
                {
                    hasCellWithoutRowSpan = true;
                    cellsHeight = Math.Max(cellsHeight, cell.DesiredSize.Height);
                }
            }

            this.DocumentCollection.EnumerationStack.Pop();

            if (!hasCellWithoutRowSpan && table.Grid.Rows != null && this.AssociatedTableRow.GridRowIndex < table.Grid.Rows.Count)
            {
                cellsHeight = table.Grid.Rows[this.AssociatedTableRow.GridRowIndex].Height;
            }

            float rowWidth = table.TotalCellSpacing;
            foreach (TableGridColumn column in table.Grid.Columns)
            {
                rowWidth += column.Width;
            }

            return new SizeF(rowWidth, cellsHeight + top + bottom);
        }

        /// <summary>
        /// Places each cell at the left of its first grid column (from the right in right-to-left tables),
        /// after the spacing of the cells before it.
        /// </summary>
        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            Table table = this.AssociatedTableRow.Table;
            float top = this.CalculateTopCellSpacing();
            float spacing = (float)table.CellSpacing;

            foreach (TableCellLayoutBox cell in this.ChildLayoutBoxes)
            {
                int columnIndex = cell.AssociatedTableCell.GridColumnIndex;
                float left = spacing * (columnIndex + 1);
                for (int i = 0; i < columnIndex && i < table.Grid.Columns.Count; i++)
                {
                    left += table.Grid.Columns[i].Width;
                }

                if (table.FlowDirection == FlowDirection.RightToLeft)
                {
                    left = finalSize.Width - left - cell.DesiredSize.Width;
                }

                cell.Arrange(new RectangleF(left, top, cell.DesiredSize.Width, cell.DesiredSize.Height));
            }

            return finalSize;
        }

        internal override void UnlinkBoxWithoutChildren(LayoutBox newBoxToLink)
        {
            TableRowLayoutBox cloneLayoutBox = (TableRowLayoutBox)newBoxToLink;
            // As with a cell: the new box takes this one's place in the chain of the row's boxes.
            cloneLayoutBox.LinkAfter(this);
            this.Unlink();
            this.ShouldMoveToNextPage = true;
            if (this.IsFirstBox)
            {
                cloneLayoutBox.AssociatedDocumentElement.FirstLayoutBox = cloneLayoutBox;
            }

            cloneLayoutBox.InvalidateMeasure();
        }

        internal override void ClonePropertiesTo(LayoutBox clone, LayoutBoxCloneContext context)
        {
            base.ClonePropertiesTo(clone, context);
            TableRowLayoutBox row = (TableRowLayoutBox)clone;
            row.IsSlice = this.IsSlice;
            row.SliceFromTableLayoutBox = this.SliceFromTableLayoutBox;
            row.SliceFromRow = this.SliceFromRow;
            row.ShouldMoveToNextPage = this.ShouldMoveToNextPage;
        }
    }
}
