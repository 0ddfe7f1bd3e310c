using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Tables
{
    /// <summary>
    /// The table (kept by hierarchical index after the first execution), the grid column and its new preferred width.
    /// </summary>
    internal class ChangeTableGridColumnWidthCommandContext : DocumentCommandContextBase
    {
        private Table table;
        private HierarchicalIndex indexOfTable;

        public ChangeTableGridColumnWidthCommandContext(RadDocument document, Table table, int columnIndex, TableWidthUnit width)
            : base(document)
        {
            Utils.Guard.ThrowExceptionIfNull(table, "table");

            this.table = table;
            this.ColumnIndex = columnIndex;
            this.Width = width;
        }

        public int ColumnIndex { get; private set; }

        public TableWidthUnit Width { get; private set; }

        public TableWidthUnit OldWidth { get; set; }

        public Table GetTable()
        {
            return this.table ?? this.indexOfTable.GetElement<Table>(this.Document);
        }

        protected override void InitializeContextBeforeFirstExecute()
        {
            this.indexOfTable = HierarchicalIndex.GetHierarchicalIndexByBox(this.table.FirstLayoutBox, 0);
            this.table = null;
        }
    }

    /// <summary>
    /// Sets the preferred width of a table's grid column; undo puts the old one back. The table is laid out again.
    /// </summary>
    internal class ChangeTableGridColumnWidthCommand : UndoableDocumentCommandBase<ChangeTableGridColumnWidthCommandContext>
    {
        protected override void PreserveStateBeforeExecute(ChangeTableGridColumnWidthCommandContext context)
        {
            context.OldWidth = context.GetTable().Grid.Columns[context.ColumnIndex].PreferredWidth;
        }

        protected override void ExecuteOverride(ChangeTableGridColumnWidthCommandContext context)
        {
            this.SetWidth(context, context.Width);
        }

        protected override void UndoOverride(ChangeTableGridColumnWidthCommandContext context)
        {
            this.SetWidth(context, context.OldWidth);
        }

        private void SetWidth(ChangeTableGridColumnWidthCommandContext context, TableWidthUnit width)
        {
            context.Document.BeginStructureChange();
            Table table = context.GetTable();
            table.Grid.Columns[context.ColumnIndex].PreferredWidth = width;
            table.InvalidateAssociatedBoxesLayout();
            context.Document.EndStructureChange(false);
        }
    }
}
