using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Tables
{
    /// <summary>
    /// The table whose rows, columns or cells a command changes. Before the first change the table's place and a copy
    /// of it are kept: undo puts the copy back in place of the changed table.
    /// </summary>
    internal abstract class TableStructureCommandContextBase : DocumentCommandContextBase
    {
        protected TableStructureCommandContextBase(RadDocument document)
            : base(document)
        {
        }

        public BlockPlace TablePlace { get; set; }

        public Table TableBefore { get; set; }

        /// <summary>
        /// Gets the table the command changes, before the first execution.
        /// </summary>
        public abstract Table GetInitialTable();
    }

    internal abstract class TableStructureCommandBase<T> : UndoableDocumentCommandBase<T>
        where T : TableStructureCommandContextBase
    {
        protected override void PreserveStateBeforeExecute(T context)
        {
            if (context.TablePlace == null)
            {
                Table table = context.GetInitialTable();
                context.TablePlace = new BlockPlace(table);
                context.TableBefore = (Table)table.CreateDeepCopy();
            }
        }

        protected override void ExecuteOverride(T context)
        {
            context.Document.BeginStructureChange();
            this.ChangeTable(context, (Table)context.TablePlace.GetBlock(context.Document));
            context.Document.EndStructureChange(true);
        }

        protected abstract void ChangeTable(T context, Table table);

        protected override void UndoOverride(T context)
        {
            context.Document.BeginStructureChange();
            Block changed = context.TablePlace.GetBlock(context.Document);
            BlockContainerBase container = (BlockContainerBase)changed.Parent;
            container.Blocks.AddBefore(changed, (Table)context.TableBefore.CreateDeepCopy());
            container.Blocks.Remove(changed);
            context.Document.EndStructureChange(true);
        }

        /// <summary>
        /// The cell at the caret, found again in the table by its row and index.
        /// </summary>
        protected static TableCell FindCell(Table table, int rowIndex, int cellIndex)
        {
            return table.Rows.ElementAt(rowIndex).Cells.ElementAt(cellIndex);
        }
    }

    /// <summary>
    /// A command that works where the caret's cell is: its row and its index in the row are taken before the first
    /// execution.
    /// </summary>
    internal class InsertTableColumnCommandContext : TableStructureCommandContextBase
    {
        public InsertTableColumnCommandContext(RadDocument document)
            : base(document)
        {
            TableCell cell = document.CaretPosition.GetCurrentTableCellBox().AssociatedTableCell;
            this.RowIndex = cell.Row.ChildIndex;
            this.CellIndex = cell.ChildIndex;
            this.Table = cell.Row.Table;
        }

        public int RowIndex { get; private set; }

        public int CellIndex { get; private set; }

        private Table Table { get; set; }

        public override Table GetInitialTable()
        {
            return this.Table;
        }
    }

    internal class InsertTableColumnCommand : TableStructureCommandBase<InsertTableColumnCommandContext>
    {
        protected override void ChangeTable(InsertTableColumnCommandContext context, Table table)
        {
            table.AddColumn();
        }
    }

    internal class InsertTableColumnToTheLeftCommand : TableStructureCommandBase<InsertTableColumnCommandContext>
    {
        protected override void ChangeTable(InsertTableColumnCommandContext context, Table table)
        {
            table.AddColumnToTheLeft(FindCell(table, context.RowIndex, context.CellIndex));
        }
    }

    internal class InsertTableColumnToTheRightCommand : TableStructureCommandBase<InsertTableColumnCommandContext>
    {
        protected override void ChangeTable(InsertTableColumnCommandContext context, Table table)
        {
            table.AddColumnToTheRight(FindCell(table, context.RowIndex, context.CellIndex));
        }
    }

    internal class DeleteTableColumnCommandContext : TableStructureCommandContextBase
    {
        private readonly Table table;

        public DeleteTableColumnCommandContext(RadDocument document, Table table, int gridColumnIndex)
            : base(document)
        {
            this.table = table;
            this.GridColumnIndex = gridColumnIndex;
        }

        public int GridColumnIndex { get; private set; }

        public override Table GetInitialTable()
        {
            return this.table;
        }
    }

    /// <summary>
    /// Takes a grid column out of the table: a cell that spans it gets one column less, a cell in it alone goes.
    /// </summary>
    internal class DeleteTableColumnCommand : TableStructureCommandBase<DeleteTableColumnCommandContext>
    {
        protected override void ChangeTable(DeleteTableColumnCommandContext context, Table table)
        {
            foreach (TableCell cell in TableGrid.GetCellsInColumn(table, context.GridColumnIndex))
            {
                if (cell.ColumnSpan > 1)
                {
                    cell.ColumnSpan--;
                }
                else
                {
                    cell.Row.Cells.Remove(cell);
                }
            }
        }
    }

    internal class DeleteTableRowCommandContext : TableStructureCommandContextBase
    {
        private readonly TableRow row;

        public DeleteTableRowCommandContext(RadDocument document, TableRow row)
            : this(document, row, false)
        {
        }

        /// <param name="isFromCellDeletion">Whether the row goes because its last cell was deleted.</param>
        public DeleteTableRowCommandContext(RadDocument document, TableRow row, bool isFromCellDeletion)
            : base(document)
        {
            this.row = row;
            this.RowIndex = row.ChildIndex;
            this.IsFromCellDeletion = isFromCellDeletion;
        }

        public int RowIndex { get; private set; }

        public bool IsFromCellDeletion { get; private set; }

        public override Table GetInitialTable()
        {
            return this.row.Table;
        }
    }

    internal class DeleteTableRowCommand : TableStructureCommandBase<DeleteTableRowCommandContext>
    {
        protected override void ChangeTable(DeleteTableRowCommandContext context, Table table)
        {
            table.DeleteRow(table.Rows.ElementAt(context.RowIndex));
        }
    }

    internal class DeleteTableCellCommandContext : TableStructureCommandContextBase
    {
        private readonly TableCell cell;

        public DeleteTableCellCommandContext(RadDocument document, TableCell cell)
            : base(document)
        {
            this.cell = cell;
            this.RowIndex = cell.Row.ChildIndex;
            this.CellIndex = cell.ChildIndex;
        }

        public int RowIndex { get; private set; }

        public int CellIndex { get; private set; }

        public override Table GetInitialTable()
        {
            return this.cell.Row.Table;
        }
    }

    internal class DeleteTableCellCommand : TableStructureCommandBase<DeleteTableCellCommandContext>
    {
        protected override void ChangeTable(DeleteTableCellCommandContext context, Table table)
        {
            TableCell cell = FindCell(table, context.RowIndex, context.CellIndex);
            cell.Row.Cells.Remove(cell);
        }
    }

    internal class InsertTableCellCommandContext : TableStructureCommandContextBase
    {
        private readonly TableRow row;

        public InsertTableCellCommandContext(RadDocument document, TableCell cell, TableRow row, int cellIndex)
            : base(document)
        {
            this.Cell = cell;
            this.row = row;
            this.RowIndex = row.ChildIndex;
            this.CellIndex = cellIndex;
        }

        /// <summary>
        /// Gets the cell to insert (a copy goes into the table).
        /// </summary>
        public TableCell Cell { get; private set; }

        public int RowIndex { get; private set; }

        public int CellIndex { get; private set; }

        public override Table GetInitialTable()
        {
            return this.row.Table;
        }
    }

    /// <summary>
    /// Puts a copy of the cell into the row at the index (last when the index is past the row's cells).
    /// </summary>
    internal class InsertTableCellCommand : TableStructureCommandBase<InsertTableCellCommandContext>
    {
        protected override void ChangeTable(InsertTableCellCommandContext context, Table table)
        {
            TableRow row = table.Rows.ElementAt(context.RowIndex);
            TableCell cell = (TableCell)context.Cell.CreateDeepCopy();
            if (context.CellIndex < row.Cells.Count)
            {
                row.Cells.AddBefore(row.Cells.ElementAt(context.CellIndex), cell);
            }
            else
            {
                row.Cells.Add(cell);
            }
        }
    }

    /// <summary>
    /// Inserts a row at the caret's row (the row context of the first commit): below it, above it, or below it for
    /// the plain insert; undo deletes the new row.
    /// </summary>
    internal abstract class InsertTableRowCommandBase : UndoableDocumentCommandBase<InsertTableRowCommandContext>
    {
        protected abstract TableRow AddRow(Table table, TableRow currentRow);

        protected override void PreserveStateBeforeExecute(InsertTableRowCommandContext context)
        {
        }

        protected override void ExecuteOverride(InsertTableRowCommandContext context)
        {
            context.Document.BeginStructureChange();
            TableRow currentRow = context.CurrentRowIndex.GetElement<TableRow>(context.Document);
            TableRow newRow = this.AddRow(currentRow.Table, currentRow);
            context.Document.EndStructureChange(true);
            context.NewRowIndex = HierarchicalIndex.GetHierarchicalIndexByBox(newRow.FirstLayoutBox, 0);
        }

        protected override void UndoOverride(InsertTableRowCommandContext context)
        {
            context.Document.BeginStructureChange();
            TableRow newRow = context.NewRowIndex.GetElement<TableRow>(context.Document);
            newRow.Table.DeleteRow(newRow);
            context.Document.EndStructureChange(true);
        }
    }

    internal class InsertTableRowCommand : InsertTableRowCommandBase
    {
        protected override TableRow AddRow(Table table, TableRow currentRow)
        {
            return table.AddRowBelow(currentRow);
        }
    }

    internal class InsertTableRowAboveCommand : InsertTableRowCommandBase
    {
        protected override TableRow AddRow(Table table, TableRow currentRow)
        {
            return table.AddRowAbove(currentRow);
        }
    }

    internal class InsertTableRowBelowCommand : InsertTableRowCommandBase
    {
        protected override TableRow AddRow(Table table, TableRow currentRow)
        {
            return table.AddRowBelow(currentRow);
        }
    }
}
