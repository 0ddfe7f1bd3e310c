using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Tables
{
    /// <summary>
    /// The cells whose borders on the edges a selection shares with its neighbours go back to the table's, and the
    /// borders each of them gets, keyed by the hierarchical index of the cell.
    /// </summary>
    internal class ClearSelectedTableCellsBordersCommandContext : DocumentCommandContextBase
    {
        public ClearSelectedTableCellsBordersCommandContext(RadDocument document, IEnumerable<TableCell> cells, Dictionary<HierarchicalIndex, TableCellBorders> newBordersByCellPosition)
            : base(document)
        {
            this.Cells = cells.ToList();
            this.NewBordersByCellPosition = newBordersByCellPosition;
        }

        public IList<TableCell> Cells { get; private set; }

        public Dictionary<HierarchicalIndex, TableCellBorders> NewBordersByCellPosition { get; private set; }

        public Dictionary<HierarchicalIndex, TableCellBorders> OldBordersByCellPosition { get; set; }
    }

    /// <summary>
    /// Gives the cells the borders of the context; undo gives them their old ones.
    /// </summary>
    internal class ClearSelectedTableCellsBordersCommand : UndoableDocumentCommandBase<ClearSelectedTableCellsBordersCommandContext>
    {
        protected override void PreserveStateBeforeExecute(ClearSelectedTableCellsBordersCommandContext context)
        {
            if (context.OldBordersByCellPosition == null)
            {
                context.OldBordersByCellPosition = context.NewBordersByCellPosition.Keys.ToDictionary(index => index, index => index.GetElement<TableCell>(context.Document).Borders);
            }
        }

        protected override void ExecuteOverride(ClearSelectedTableCellsBordersCommandContext context)
        {
            SetBorders(context, context.NewBordersByCellPosition);
        }

        protected override void UndoOverride(ClearSelectedTableCellsBordersCommandContext context)
        {
            SetBorders(context, context.OldBordersByCellPosition);
        }

        private static void SetBorders(ClearSelectedTableCellsBordersCommandContext context, Dictionary<HierarchicalIndex, TableCellBorders> borders)
        {
            context.Document.BeginStructureChange();
            foreach (KeyValuePair<HierarchicalIndex, TableCellBorders> pair in borders)
            {
                TableCell cell = pair.Key.GetElement<TableCell>(context.Document);
                cell.Borders = pair.Value;
                cell.Row.Table.InvalidateTableBorderGrid();
            }

            context.Document.EndStructureChange(false);
        }
    }
}
