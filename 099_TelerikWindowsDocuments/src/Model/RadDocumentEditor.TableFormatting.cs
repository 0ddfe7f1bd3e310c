/*
 * Table, row and cell formatting operations of the document editor, each turning a request into
 * one or more DocumentCommands executions. Most public methods follow the same path: collect the
 * affected tables or cells (usually from the current selection through CommandHelper), return
 * silently if the permission checker refuses editing, then run the command inside an
 * UndoGroupScope so the change undoes as one named step. Private helpers do work that a single
 * command cannot. They rewrite each grid column's preferred width before a layout-mode switch,
 * widen a repeat-header toggle to whole row bands around merged cells, and work out which sides of
 * each cell touch a cleared selection. The private Execute helpers open no undo group and check no
 * permissions, so they rely on their callers to do both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Commands.Styles.Paragraphs;
using Telerik.Windows.Documents.Commands.Styles.TableCells;
using Telerik.Windows.Documents.Commands.Styles.TableRows;
using Telerik.Windows.Documents.Commands.Styles.Tables;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.UI;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Provides a way to programmatically edit documents.
    /// </summary>
    public partial class RadDocumentEditor : IDocumentEditor, ITextInputCommandsHandler
    {
        #region Public Methods

        /// <summary>
        /// Changes table layout mode.
        /// </summary>
        /// <param name="table">The table which layout mode is changed.</param>
        /// <param name="tableLayoutMode">The new <see cref="TableLayoutMode"/>.</param>
        public void ChangeTableLayoutMode(Table table, TableLayoutMode tableLayoutMode)
        {
            // The single table is wrapped in a one-element sequence because both the permission
            // checker and the style command context take a collection of tables.
            IEnumerable<Table> affectedTables = Enumerable.Repeat(table, 1);
            if (!this.permissionChecker.HasEditingPermissionsForTables(affectedTables))
            {
                return;
            }

            // Both the column-width rewrite and the layout-mode change run inside one undo group,
            // so a single undo restores both.
            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_ChangeTableColumnsLayoutModeCommand_Name")))
            {
                // Runs first, so the layout-mode command executes against columns whose preferred
                // widths already have the type that matches the new mode.
                this.ExecuteChangeTableColumnWidths(table, tableLayoutMode);

                var context = new ChangeTableStylePropertyCommandContext<TableLayoutMode>(this.Document, tableLayoutMode, affectedTables);
                DocumentCommands.ChangeTableLayoutMode.Execute(context);
            }
        }

        /// <summary>
        /// Issues one ChangeTableGridColumnWidth command for each grid column whose preferred width
        /// must change, identifying the column by its position i. A column for which
        /// GetColumnWidthForTableWidth returns null is left untouched, so a table already in the
        /// requested mode runs no width commands at all.
        /// </summary>
        private void ExecuteChangeTableColumnWidths(Table table, TableLayoutMode tableLayoutMode)
        {
            for (int i = 0; i < table.Grid.Columns.Count; i++)
            {
                TableGridColumn column = table.Grid.Columns[i];
                TableWidthUnit width = GetColumnWidthForTableWidth(tableLayoutMode, column);
                if (width != null)
                {
                    var context = new ChangeTableGridColumnWidthCommandContext(this.Document, table, i, width);
                    DocumentCommands.ChangeTableGridColumnWidth.Execute(context);
                }
            }
        }

        /// <summary>
        /// Picks the preferred width a column needs for the given mode, or null when its preferred
        /// width already has the right type. AutoFit gives an Auto width. Fixed gives a Fixed width
        /// equal to the column's current Width, so a column now 120 wide with an Auto preference
        /// becomes Fixed 120. Any other mode throws ArgumentException.
        /// </summary>
        private static TableWidthUnit GetColumnWidthForTableWidth(TableLayoutMode tableLayoutMode, TableGridColumn column)
        {
            switch (tableLayoutMode)
            {
                case TableLayoutMode.AutoFit:
                    // A column with no preferred width counts as not yet Auto, so it also gets an
                    // explicit Auto width.
                    if (column.PreferredWidth == null || column.PreferredWidth.Type != TableWidthUnitType.Auto)
                    {
                        return new TableWidthUnit(TableWidthUnitType.Auto);
                    }

                    break;
                case TableLayoutMode.Fixed:
                    if (column.PreferredWidth == null || column.PreferredWidth.Type != TableWidthUnitType.Fixed)
                    {
                        // The current Width is captured so that fixing the layout keeps each
                        // column at the size it has now.
                        return new TableWidthUnit(TableWidthUnitType.Fixed, column.Width);
                    }

                    break;
                default:
                    throw new ArgumentException("Unsupported table layout mode.");
            }

            // Null tells ExecuteChangeTableColumnWidths to skip this column.
            return null;
        }

        /// <summary>
        /// Changes the default padding (between cell borders and cell content) in selected tables.
        /// </summary>
        /// <param name="padding">New default cell padding.</param>
        public void ChangeTableDefaultCellPadding(Padding padding)
        {
            // ToList takes one snapshot of the selected tables, so the permission check and the
            // command context enumerate the same list instead of querying the selection twice.
            IEnumerable<Table> affectedTables = CommandHelper.GetSelectedTables(this.Document).ToList();
            // If the permission check fails, the method returns without opening an undo group or
            // changing anything.
            if (!this.permissionChecker.HasEditingPermissionsForTables(affectedTables))
            {
                return;
            }

            // The undo group labels the step with the localized display text for the command; it
            // ends when the using block exits.
            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_TableDefaultCellPaddingCommand_Name")))
            {
                var context = new ChangeTableStylePropertyCommandContext<Padding>(this.Document, padding, affectedTables);
                DocumentCommands.ChangeTableDefaultCellPadding.Execute(context);
            }
        }

        /// <summary>
        /// Changes the <see cref="Table.FlowDirection"/> in the selected tables.
        /// </summary>
        /// <param name="flowDirection">New <see cref="Table.FlowDirection"/>.</param>
        public void ChangeTableFlowDirection(FlowDirection flowDirection)
        {
            // The selected tables are passed on without ToList here, so the same sequence is
            // handed to both the permission check and the command context.
            IEnumerable<Table> affectedTables = CommandHelper.GetSelectedTables(this.Document);
            if (!this.permissionChecker.HasEditingPermissionsForTables(affectedTables))
            {
                return;
            }

            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_ChangeTableFlowDirectionCommand_Name")))
            {
                var context = new ChangeTableStylePropertyCommandContext<FlowDirection>(this.Document, flowDirection, affectedTables);
                DocumentCommands.ChangeTableFlowDirection.Execute(context);
            }
        }

        /// <summary>
        /// Changes the <see cref="Table.Indent"/> in the selected tables.
        /// </summary>
        /// <param name="indent">New <see cref="Table.Indent"/>.</param>
        public void ChangeTableIndent(double indent)
        {
            // No range check is done on the indent value; it is passed to the command as given.
            IEnumerable<Table> affectedTables = CommandHelper.GetSelectedTables(this.Document);
            if (!this.permissionChecker.HasEditingPermissionsForTables(affectedTables))
            {
                return;
            }

            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_ChangeTableIndentCommand_Name")))
            {
                var context = new ChangeTableStylePropertyCommandContext<double>(this.Document, indent, affectedTables);
                DocumentCommands.ChangeTableTableIndent.Execute(context);
            }
        }

        /// <summary>
        /// Changes the <see cref="Model.Table.Alignment"/> in tables.
        /// </summary>
        /// <param name="alignment">New <see cref="Model.Table.Alignment"/>.</param>
        public void ChangeTableHorizontalAlignment(RadHorizontalAlignment alignment)
        {
            // Same select, check and undo-group path as the other table-level setters, applied to
            // the table's horizontal alignment.
            IEnumerable<Table> affectedTables = CommandHelper.GetSelectedTables(this.Document);
            if (!this.permissionChecker.HasEditingPermissionsForTables(affectedTables))
            {
                return;
            }

            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_ChangeTableHorizontalAlignment")))
            {
                var context = new ChangeTableStylePropertyCommandContext<RadHorizontalAlignment>(this.Document, alignment, affectedTables);
                DocumentCommands.ChangeTableHorizontalAlignment.Execute(context);
            }
        }

        /// <summary>
        /// Changes preferred width of the selected tables.
        /// </summary>
        /// <param name="tableWidth">Value of table width.</param>
        public void ChangeTablePreferredWidth(TableWidthUnit tableWidth)
        {
            // The TableWidthUnit is passed through as given; its type (for example Auto or Fixed)
            // decides how the command interprets it.
            IEnumerable<Table> affectedTables = CommandHelper.GetSelectedTables(this.Document);
            if (!this.permissionChecker.HasEditingPermissionsForTables(affectedTables))
            {
                return;
            }

            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_ChangeTablePreferredWidthCommand_Name")))
            {
                var context = new ChangeTableStylePropertyCommandContext<TableWidthUnit>(this.Document, tableWidth, affectedTables);
                DocumentCommands.ChangeTablePreferredWidth.Execute(context);
            }
        }

        /// <summary>
        /// Changes borders of tables.
        /// </summary>
        /// <param name="tableBorders">New borders.</param>
        public void ChangeTableBorders(TableBorders tableBorders)
        {
            // The whole TableBorders object replaces the table borders of every selected table in
            // a single command.
            IEnumerable<Table> affectedTables = CommandHelper.GetSelectedTables(this.Document);
            if (!this.permissionChecker.HasEditingPermissionsForTables(affectedTables))
            {
                return;
            }

            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_ChangeTableBordersCommand_Name")))
            {
                var context = new ChangeTableStylePropertyCommandContext<TableBorders>(this.Document, tableBorders, affectedTables);
                DocumentCommands.ChangeTableBorders.Execute(context);
            }
        }

        /// <summary>
        /// Changes <see cref="Table.CellSpacing"/> of the selected tables.
        /// </summary>
        /// <param name="cellSpacing">New <see cref="Table.CellSpacing"/> value.</param>
        public void ChangeTableCellSpacing(double cellSpacing)
        {
            // Cell spacing is passed through unchecked, like the indent in ChangeTableIndent.
            IEnumerable<Table> affectedTables = CommandHelper.GetSelectedTables(this.Document);
            if (!this.permissionChecker.HasEditingPermissionsForTables(affectedTables))
            {
                return;
            }

            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_TableCellSpacingCommand_Name")))
            {
                var context = new ChangeTableStylePropertyCommandContext<double>(this.Document, cellSpacing, affectedTables);
                DocumentCommands.ChangeTableCellSpacing.Execute(context);
            }
        }

        /// <summary>
        /// Changes look of the selected tables.
        /// </summary>
        /// <param name="tableLook">New table look.</param>
        public void ChangeTableLook(TableLook tableLook)
        {
            // The undo step is labelled with the composite table-properties display name rather
            // than a look-specific one.
            IEnumerable<Table> affectedTables = CommandHelper.GetSelectedTables(this.Document);
            if (!this.permissionChecker.HasEditingPermissionsForTables(affectedTables))
            {
                return;
            }

            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_TablePropertiesCompositeCommand_Name")))
            {
                var context = new ChangeTableStylePropertyCommandContext<TableLook>(this.Document, tableLook, affectedTables);
                DocumentCommands.ChangeTableTableLook.Execute(context);
            }
        }

        /// <summary>
        /// Changes table row height.
        /// </summary>
        /// <param name="tableRow">TableRow.</param>
        /// <param name="height">New height value.</param>
        public void ChangeTableRowHeight(TableRow tableRow, double height)
        {
            // Only the row's own table is checked for editing permission; the selection plays no
            // part here.
            if (!this.permissionChecker.HasEditingPermissionsForTable(tableRow.Table))
            {
                return;
            }

            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_ChangeTableRowHeightCommand_Name")))
            {
                // The height is applied to this one row only, wrapped in a one-element sequence
                // for the row style context.
                var context = new ChangeTableRowStylePropertyCommandContext<double>(this.Document, height, Enumerable.Repeat(tableRow, 1));
                DocumentCommands.ChangeTableRowHeight.Execute(context);
            }
        }

        /// <summary>
        /// Changes a value indicating whether a <see cref="RadDocumentEditor.Document"/> <see cref="TableRow"/> should be repeated at the upper border of every page on which the row is displayed.
        /// </summary>
        /// <param name="tableRow">The row whose setting is toggled.</param>
        public void ChangeTableRowRepeatOnEveryPage(TableRow tableRow)
        {
            // A null row fails fast, before any permission or grid-index work.
            Guard.ThrowExceptionIfNull(tableRow, "tableRow");

            // Uses the general editing permission check rather than the table-specific one used by
            // the other table methods.
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            Table table = tableRow.Table;
            // Grid indexes and the grid column count are refreshed first because the helper
            // methods below read GridRowIndex and Grid.Columns.Count and need them current.
            table.RecalculateGridIndexes();
            table.EnsureProperTableGridColumnsCount();

            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_ChangeTableRowRepeatOnEveryPageCommand_Name")))
            {
                // The method toggles: a row that already repeats is switched off together with
                // later rows, a row that doesn't is switched on together with its band.
                if (tableRow.RepeatOnEveryPage)
                {
                    // Turning off starts at the first full row at or above this row and clears the
                    // flag on every later repeating row, so no row from that point down repeats
                    // afterwards.
                    int index = FindChangeableTableRowRepeatOnEveryPageFromIndex(tableRow);
                    for (int i = index; i < table.Rows.Count; i++)
                    {
                        TableRow tmpRow = table.Rows.ElementAt(i);
                        if (tmpRow.RepeatOnEveryPage)
                        {
                            var context = new ChangeTableRowStylePropertyCommandContext<bool>(this.Document, false, Enumerable.Repeat(tmpRow, 1));
                            DocumentCommands.ChangeTableRowRepeatOnEveryPage.Execute(context);
                        }
                    }
                }
                else
                {
                    // Turning on is only allowed when every row above this one already repeats,
                    // which keeps repeating rows a contiguous block from the top; the loop stops
                    // at the first row that does not repeat.
                    bool before = true;
                    // Rows are looked up by position with ElementAt, using the row's GridRowIndex
                    // as the bound.
                    for (int i = 0; i < tableRow.GridRowIndex && before != false; i++)
                    {
                        before &= table.Rows.ElementAt(i).RepeatOnEveryPage;
                    }

                    // If some earlier row does not repeat, the undo group opens but no command
                    // runs, so nothing changes.
                    if (before)
                    {
                        // The flag is set on the whole band from the first full row at or above
                        // this row up to, but not including, the next full row after its merged
                        // cells end, so a header never splits a vertically merged cell.
                        int fromRowIndex = FindChangeableTableRowRepeatOnEveryPageFromIndex(tableRow);

                        int toRowIndex = FindChangeableTableRowRepeatOnEveryPageToIndex(tableRow);

                        for (int i = fromRowIndex; i < toRowIndex; i++)
                        {
                            TableRow tmpRow = table.Rows.ElementAt(i);
                            var context = new ChangeTableRowStylePropertyCommandContext<bool>(this.Document, true, Enumerable.Repeat(tmpRow, 1));
                            DocumentCommands.ChangeTableRowRepeatOnEveryPage.Execute(context);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks upward while the current row's cells cover fewer grid columns than the table has
        /// (sum of ColumnSpan), which happens for instance when a cell merged down from an earlier
        /// row crosses it, and stops at the first row that covers every column or at row 0. Example
        /// with 3 columns: row 2 has cells spanning 1 and 1 (sum 2), row 1 sums to 3, so starting
        /// from row 2 the result is 1.
        /// </summary>
        private static int FindChangeableTableRowRepeatOnEveryPageFromIndex(TableRow row)
        {
            Table table = row.Table;
            int index = row.GridRowIndex;

            TableRow tmp = row;
            // The condition is tested on the row itself first, so a row that already covers every
            // column returns its own index.
            while (index > 0 && tmp.Cells.Sum(cell => cell.ColumnSpan) < table.Grid.Columns.Count)
            {
                tmp = table.Rows.ElementAt(--index);
            }

            return index;
        }

        /// <summary>
        /// Returns the exclusive end of the band. It starts just past the tallest cell that begins
        /// in this row (GridRowIndex plus the largest RowSpan), then moves down past rows that
        /// don't cover every column, stopping at a full row or at the row count. Example: 4 rows, 3
        /// columns, row 0 holds a cell with RowSpan 2 and row 2 is full; the index is 0 + 2 = 2,
        /// row 2 is full, so rows 0 and 1 get the flag.
        /// </summary>
        private static int FindChangeableTableRowRepeatOnEveryPageToIndex(TableRow row)
        {
            Table table = row.Table;
            int index = row.GridRowIndex + row.Cells.Max(c => c.RowSpan);
            int count = table.Rows.Count;
            // When the merged cells already reach the last row, the else branch returns the row
            // count, so the band runs to the end of the table.
            if (index < count)
            {
                TableRow tmp = table.Rows.ElementAt(index);
                while (tmp.Cells.Sum(cell => cell.ColumnSpan) < table.Grid.Columns.Count)
                {
                    index++;
                    // Breaking at the row count keeps ElementAt from reading past the last row and
                    // makes the band end at the table's end.
                    if (index == count)
                    {
                        break;
                    }

                    tmp = table.Rows.ElementAt(index);
                }
            }
            else
            {
                return count;
            }

            return index;
        }

        /// <summary>
        /// Changes background of selected table cells.
        /// </summary>
        /// <param name="color">New color.</param>
        public void ChangeTableCellBackground(Color color)
        {
            // The selected cells are snapshotted once so the permission check and the command work
            // on the same list.
            List<TableCell> affectedCells = CommandHelper.GetSelectedTableCells(this.Document).ToList();
            if (!this.permissionChecker.HasEditingPermissionsForTableCells(affectedCells))
            {
                return;
            }

            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_TableCellBackgroundCommand_Name")))
            {
                var context = new ChangeTableCellStylePropertyCommandContext<Color>(this.Document, color, affectedCells);
                DocumentCommands.ChangeTableCellBackground.Execute(context);
            }
        }

        /// <summary>
        /// Changes borders of selected table cells.
        /// </summary>
        /// <param name="border">New border.</param>
        public void ChangeTableCellBorders(Border border)
        {
            // Builds a TableCellBorders from the single border and delegates, so the permission
            // check and undo group come from the other overload.
            this.ChangeTableCellBorders(new TableCellBorders(border));
        }

        /// <summary>
        /// Changes borders of selected table cells.
        /// </summary>
        /// <param name="tableCellBorders">New table cell borders.</param>

        public void ChangeTableCellBorders(TableCellBorders tableCellBorders)
        {
            List<TableCell> affectedCells = CommandHelper.GetSelectedTableCells(this.Document).ToList();
            if (!this.permissionChecker.HasEditingPermissionsForTableCells(affectedCells))
            {
                return;
            }

            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_TableCellBordersCommand_Name")))
            {
                var context = new ChangeTableCellStylePropertyCommandContext<TableCellBorders>(this.Document, tableCellBorders, affectedCells);
                DocumentCommands.ChangeTableCellBorders.Execute(context);
            }
        }

        /// <summary>
        /// Changes content alignment of table cells.
        /// </summary>
        /// <param name="textAlignment">New <see cref="RadTextAlignment"/>.</param>
        /// <param name="verticalAlignment">New <see cref="RadVerticalAlignment"/>.</param>
        public void ChangeTableCellContentAlignment(RadTextAlignment textAlignment, RadVerticalAlignment verticalAlignment)
        {
            // One snapshot of the selection serves both the vertical and the horizontal helper.
            IEnumerable<TableCell> affectedCells = CommandHelper.GetSelectedTableCells(this.Document).ToList();

            if (!this.permissionChecker.HasEditingPermissionsForTableCells(affectedCells))
            {
                return;
            }

            // Vertical alignment is applied first, then horizontal, inside one undo group so both
            // changes undo together.
            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_TableCellContentAlignmentCommand_Name")))
            {
                ExecuteChangeTableVerticalContentAlignemntCommands(verticalAlignment, affectedCells);
                ExecuteChangeTableHorizontalContentAlignmentCommands(textAlignment, affectedCells);
            }
        }

        /// <summary>
        /// Changes vertical content alignment of selected table cells.
        /// </summary>
        /// <param name="verticalAlignment">New <see cref="RadVerticalAlignment"/>.</param>
        public void ChangeTableCellVerticalContentAlignment(RadVerticalAlignment verticalAlignment)
        {
            IEnumerable<TableCell> affectedCells = CommandHelper.GetSelectedTableCells(this.Document).ToList();

            if (!this.permissionChecker.HasEditingPermissionsForTableCells(affectedCells))
            {
                return;
            }

            // Shares the content-alignment undo label with the combined method, so both kinds of
            // change show the same name in the undo history.
            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_TableCellContentAlignmentCommand_Name")))
            {
                ExecuteChangeTableVerticalContentAlignemntCommands(verticalAlignment, affectedCells);
            }
        }

        /// <summary>
        /// Changes horizontal content alignment of selected table cells.
        /// </summary>
        /// <param name="textAlignment">New <see cref="RadTextAlignment"/>.</param>
        public void ChangeTableCellHorizontalContentAlignment(RadTextAlignment textAlignment)
        {
            IEnumerable<TableCell> affectedCells = CommandHelper.GetSelectedTableCells(this.Document).ToList();

            if (!this.permissionChecker.HasEditingPermissionsForTableCells(affectedCells))
            {
                return;
            }

            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_TableCellContentAlignmentCommand_Name")))
            {
                this.ExecuteChangeTableHorizontalContentAlignmentCommands(textAlignment, affectedCells);
            }
        }

        /// <summary>
        /// Sets the cell-level text alignment on all selected cells with one command, then for each
        /// cell also aligns the paragraphs and nested table cells it contains. For N selected cells
        /// this runs 1 + 2N commands, all inside the caller's undo group, since this helper opens
        /// none and checks no permissions.
        /// </summary>
        private void ExecuteChangeTableHorizontalContentAlignmentCommands(RadTextAlignment textAlignment, IEnumerable<TableCell> selectedTableCells)
        {
            var verticalAndHorizontalAlignment = new ChangeTableCellStylePropertyCommandContext<RadTextAlignment>(this.Document, textAlignment, selectedTableCells);
            DocumentCommands.ChangeTableCellTextAlignment.Execute(verticalAndHorizontalAlignment);

            foreach (TableCell cell in selectedTableCells)
            {
                // Besides the cell property, every paragraph enumerated inside the cell gets the
                // same text alignment directly.
                IEnumerable<Paragraph> paragraphs = cell.EnumerateChildrenOfType<Paragraph>();
                var paragraphAlignment = new ChangeParagraphStylePropertyCommandContext<RadTextAlignment>(this.Document, textAlignment, paragraphs);
                DocumentCommands.ChangeParagraphTextAlignment.Execute(paragraphAlignment);

                // Cells of tables nested inside this cell receive the cell-level alignment as
                // well.
                IEnumerable<TableCell> innerCells = cell.EnumerateChildrenOfType<TableCell>();
                var innerVerticalAndHorizontalAlignment = new ChangeTableCellStylePropertyCommandContext<RadTextAlignment>(this.Document, textAlignment, innerCells);
                DocumentCommands.ChangeTableCellTextAlignment.Execute(innerVerticalAndHorizontalAlignment);
            }
        }

        /// <summary>
        /// Vertical alignment is set only on the selected cells themselves, with one command;
        /// paragraphs and nested cells are not touched, unlike the horizontal case.
        /// </summary>
        private void ExecuteChangeTableVerticalContentAlignemntCommands(RadVerticalAlignment verticalAlignment, IEnumerable<TableCell> selectedTableCells)
        {
            var cellVerticalAlignment = new ChangeTableCellStylePropertyCommandContext<RadVerticalAlignment>(this.Document, verticalAlignment, selectedTableCells);
            DocumentCommands.ChangeTableCellVerticalAlignment.Execute(cellVerticalAlignment);
        }

        /// <summary>
        /// Changes padding (distance between cell contents and cell borders) of selected table cells.
        /// </summary>
        /// <param name="padding">New <see cref="Padding"/>.</param>
        public void ChangeTableCellPadding(Padding padding)
        {
            IEnumerable<TableCell> affectedCells = CommandHelper.GetSelectedTableCells(this.Document).ToList();
            if (!this.permissionChecker.HasEditingPermissionsForTableCells(affectedCells))
            {
                return;
            }

            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_TableCellPaddingCommand_Name")))
            {
                var context = new ChangeTableCellStylePropertyCommandContext<Padding>(this.Document, padding, affectedCells);
                DocumentCommands.ChangeTableCellPadding.Execute(context);
            }
        }

        /// <summary>
        /// Resets every cell of the given table, selected or not, to
        /// TableCellBorders.DefaultTableCellBorders with one command in one undo step.
        /// </summary>
        internal void ClearAllCellBorders(Table table)
        {
            IEnumerable<Table> affectedTables = Enumerable.Repeat(table, 1);
            if (!this.permissionChecker.HasEditingPermissionsForTables(affectedTables))
            {
                return;
            }
            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_ClearAllCellBordersInTableCommand_Name")))
            {
                // SelectMany flattens the rows into their cells lazily, and the sequence is handed
                // to the context as-is.
                IEnumerable<TableCell> cellsInTable = table.Rows.SelectMany(r => r.Cells);
                var context = new ChangeTableCellStylePropertyCommandContext<TableCellBorders>(this.Document, TableCellBorders.DefaultTableCellBorders, cellsInTable);
                DocumentCommands.ChangeTableCellBorders.Execute(context);
            }
        }

        /// <summary>
        /// An empty cell sequence returns at once, before the permission check runs.
        /// </summary>
        internal void ClearSelectedCellBorders(Table table, IEnumerable<TableCell> cells)
        {
            if (!cells.Any())
            {
                return;
            }

            if (!this.permissionChecker.HasEditingPermissionsForTable(table))
            {
                return;
            }

            // The context is built before the undo group opens, from the cells' current borders
            // and layout.
            var context = this.PrepareContextForClearSelectedCells(table, cells);
            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_ClearSelectedCellBordersCommand_Name")))
            {
                DocumentCommands.ClearSelectedTableCellsBorders.Execute(context);
            }
        }

        /// <summary>
        /// Computes, for every cell of the table, which of its four borders touch the selected area
        /// and must be reset. A side is cleared when the cell itself is selected or when the
        /// neighbouring grid slot across that side is selected, so a border shared with a selected
        /// cell is cleared on both cells. Only cells with at least one cleared side go into the
        /// result, each keyed by its hierarchical position.
        /// </summary>
        private ClearSelectedTableCellsBordersCommandContext PrepareContextForClearSelectedCells(Table table, IEnumerable<TableCell> cells)
        {
            var resultCells = new List<TableCell>();
            var affectedTableBordersByCellPosition = new Dictionary<HierarchicalIndex, TableCellBorders>();
            // The two extra rows and columns form a frame of slots that stay false, so looking one
            // slot past a cell's edge (left of column 0, above row 0, below the last row) never
            // goes out of range; grid slot (r, c) is stored at [r + 1, c + 1].
            bool[,] bordersGrid = new bool[table.Rows.Count + 2, table.Grid.Columns.Count + 2];
            foreach (TableCell cell in cells)
            {
                // Cells that belong to another table, such as a nested one, are ignored.
                if (cell.Row.Table == table)
                {
                    // Marks every grid slot the selected cell covers, including slots spanned by
                    // row and column merging.
                    for (int row = cell.GridRowIndex; row < cell.GridRowIndex + cell.RowSpan; row++)
                    {
                        for (int col = cell.GridColumnIndex; col < cell.GridColumnIndex + cell.ColumnSpan; col++)
                        {
                            bordersGrid[row + 1, col + 1] = true;
                        }
                    }
                }
            }

            foreach (TableRow row in table.Rows)
            {
                foreach (TableCell cell in row.Cells)
                {
                    bool leftAffected = false, rightAffected = false, topAffected = false, bottomAffected = false;
                    // A cell whose top-left slot is marked is selected itself, so all four of its
                    // sides are cleared.
                    if (bordersGrid[cell.GridRowIndex + 1, cell.GridColumnIndex + 1])
                    {
                        rightAffected = topAffected = leftAffected = bottomAffected = true;
                    }
                    else
                    {
                        // Otherwise the left side is cleared if any slot just left of the cell in
                        // its rows is marked (index GridColumnIndex, which is the previous column
                        // shifted by the frame), and the right side if any slot just past its last
                        // column is marked.
                        for (int r = cell.GridRowIndex; r < cell.GridRowIndex + cell.RowSpan; r++)
                        {
                            if (bordersGrid[r + 1, cell.GridColumnIndex])
                            {
                                leftAffected = true;
                            }
                            if (bordersGrid[r + 1, cell.GridColumnIndex + cell.ColumnSpan + 1])
                            {
                                rightAffected = true;
                            }
                        }
                        // The same test along the cell's columns checks the row just above it for
                        // the top side and the row just below its last row for the bottom side.
                        for (int c = cell.GridColumnIndex; c < cell.GridColumnIndex + cell.ColumnSpan; c++)
                        {
                            if (bordersGrid[cell.GridRowIndex, c + 1])
                            {
                                topAffected = true;
                            }
                            if (bordersGrid[cell.GridRowIndex + cell.RowSpan + 1, c + 1])
                            {
                                bottomAffected = true;
                            }
                        }
                    }
                    // Example with a 2x2 table and only cell (0,0) selected: (0,0) clears all
                    // sides, (0,1) clears only its left side, (1,0) only its top side, and (1,1)
                    // touches nothing and is left out.
                    if (leftAffected || rightAffected || topAffected || bottomAffected)
                    {
                        // Cleared sides become Inherit borders; untouched sides get copies of the
                        // cell's current borders so they keep their look.
                        Border newLeft = leftAffected ? new Border(BorderStyle.Inherit) : new Border(cell.Borders.Left);
                        Border newRight = rightAffected ? new Border(BorderStyle.Inherit) : new Border(cell.Borders.Right);
                        Border newTop = topAffected ? new Border(BorderStyle.Inherit) : new Border(cell.Borders.Top);
                        Border newBottom = bottomAffected ? new Border(BorderStyle.Inherit) : new Border(cell.Borders.Bottom);
                        TableCellBorders borders = new TableCellBorders(newLeft, newTop, newRight, newBottom);
                        // The key comes from the cell's first layout box, so the cell needs a
                        // layout. The indexer assignment means a later cell with the same index
                        // would overwrite an earlier entry.
                        HierarchicalIndex index = HierarchicalIndex.GetHierarchicalIndexByBox(cell.FirstLayoutBox, 0);
                        affectedTableBordersByCellPosition[index] = borders;
                        resultCells.Add(cell);
                    }
                }
            }

            // The context carries both the list of affected cells and their new borders keyed by
            // position.
            var context = new ClearSelectedTableCellsBordersCommandContext(this.Document, resultCells, affectedTableBordersByCellPosition);
            return context;
        }

        /// <summary>
        /// Changes SectionActualPageMargin of selected sections.
        /// </summary>
        /// <param name="sectionMargin">New <see cref="Padding"/>.</param>
        public void ChangeSectionActualPageMargin(Padding sectionMargin)
        {
            // Delegates to the two-parameter overload, passing null as its second argument.
            this.ChangeSectionActualPageMargin(sectionMargin, null);
        }

        #endregion
    }
}
