/*
 * Records where a row insertion starts: before the first execution it finds the table cell holding
 * the caret and stores the hierarchical index of that cell's row. NewRowIndex and
 * CellsWithChangedRowSpan are public settable and are not filled here.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Tables
{
    class InsertTableRowCommandContext : DocumentCommandContextBase
    {
        public HierarchicalIndex NewRowIndex { get; set; }

        public HierarchicalIndex CurrentRowIndex { get; private set; }

        public List<HierarchicalIndex> CellsWithChangedRowSpan { get; set; }

        public InsertTableRowCommandContext(RadDocument document)
            : base(document)
        {
        }

        protected override void InitializeContextBeforeFirstExecute()
        {
            TableCellLayoutBox currentCell = this.Document.CaretPosition.GetCurrentTableCellBox();
            // Row insertion has no anchor outside a table, so this fails early.
            if (currentCell == null)
            {
                throw new InvalidOperationException("Cannot insert row if not in table");
            }

            TableCell tableCell = currentCell.AssociatedTableCell;
            // Has a private setter, so only this initialization assigns it.
            this.CurrentRowIndex = HierarchicalIndex.GetHierarchicalIndexByBox(tableCell.Row.FirstLayoutBox, 0);
        }
    }
}
