/*
 * Navigates the cells of a table row, with table cell layout boxes as children. Moves between
 * cells follow the cell boxes' NextBox and PreviousBox links and then run a valid-position search.
 * UpdateChildPosition also sets Box to the new cell's valid parent, so the handler's box follows
 * the row box holding the current cell. MoveToFirst and MoveToLast start from the row's TableRow
 * cells rather than from layout siblings.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents
{
    public class TableRowPositionHandler : ContainerPositionHandler
    {
        public TableRowPositionHandler(LayoutBox box) 
            : base(box)
        {
        }

        public TableRowPositionHandler(LayoutBox box, LayoutBox childBox)
            : this(box)
        {
            // Sets the child after the base constructor, which leaves it null.
            this.childPosition = childBox;
        }

        public override bool CanMoveToNext
        {
            get
            {
                // A next cell box can exist only when a child is set; this property does not check
                // whether that box is a valid position.
                return this.GetNextCellLayoutBox() != null;
            }
        }

        public override bool CanMoveToPrevious
        {
            get
            {
                return this.GetPreviousCellLayoutBox() != null;
            }
        }

        private void UpdateChildPosition(LayoutBox newPosition)
        {
            this.childPosition = newPosition;
            // newPosition must be non-null because its ValidParent is read; Box then becomes the
            // box that holds the new cell.
            this.Box = newPosition.ValidParent;
        }

        public override PositionHandler Clone()
        {
            // Keeps the row-specific type, so the clone still moves along cell links.
            TableRowPositionHandler handler = new TableRowPositionHandler(this.Box, this.childPosition);
            return handler;
        }

        public override void MoveToNext()
        {
            LayoutBox boxToMove = this.GetNextCellLayoutBox();
            this.UpdateChildPosition(DocumentPosition.GetNextValidPosition(boxToMove));
        }

        public override void MoveToPrevious()
        {
            LayoutBox boxToMove = this.GetPreviousCellLayoutBox();
            // Uses the previous valid position, so the previous cell's box is kept when it is
            // itself valid.
            this.UpdateChildPosition(DocumentPosition.GetPreviousValidPosition(boxToMove));
        }

        private LayoutBox GetNextCellLayoutBox()
        {
            if (this.childPosition == null)
            {
                return null;
            }

            // The cast requires the child to be a table cell layout box.
            TableCellLayoutBox currentCell = (TableCellLayoutBox)this.childPosition;
            return currentCell.NextBox;
        }

        private LayoutBox GetPreviousCellLayoutBox()
        {
            if (this.childPosition == null)
            {
                return null;
            }

            TableCellLayoutBox currentCell = (TableCellLayoutBox)this.childPosition;
            return currentCell.PreviousBox;
        }

        public override void MoveToFirst()
        {
            TableRow containerRow = (TableRow)this.Box.AssociatedDocumentElement;
            // A row with no cells leaves the position unchanged.
            if (containerRow.Cells.First != null)
            {
                this.UpdateChildPosition(containerRow.Cells.First.FirstLayoutBox);
            }
        }

        public override void MoveToLast()
        {
            TableRow containerRow = (TableRow)this.Box.AssociatedDocumentElement;
            TableCell lastCell = containerRow.Cells.Last;
            if (lastCell != null)
            {
                TableCellLayoutBox lastBox = (TableCellLayoutBox)containerRow.Cells.Last.FirstLayoutBox;

                // Follows the last cell's associated boxes while they are valid and stops on the
                // last valid box in that chain.
                TableCellLayoutBox currentBox = (TableCellLayoutBox)lastBox.NextAssociatedBox;
                while (currentBox != null && currentBox.IsValidPosition)
                {
                    lastBox = currentBox;
                    currentBox = (TableCellLayoutBox)lastBox.NextAssociatedBox;
                }

                this.UpdateChildPosition(lastBox);
            }
        }
    } 
}
