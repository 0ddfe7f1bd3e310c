/*
 * Handles text insertion from typing and from code, prepares the caret for IME composition, and
 * runs table edits such as inserting and deleting rows and columns, resizing columns and merging
 * cells. Typed text goes from InsertFromUI to InsertTextInternal, which calls ExecuteInsertText to
 * run the InsertText command and then ExecuteCommandsAfterInsert, which wraps the new text in an
 * insert revision range when track changes is on. Most public operations first check editing
 * permissions through permissionChecker and run their commands inside an UndoGroupScope, so each
 * one undoes as a single history step. Table edits are handed to DocumentCommands. Cell merging
 * and column deletion first call ExtendRowHeight, which can give a surviving row the combined
 * height of the rows below it whose cells are all being removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Commands.Annotations;
using Telerik.Windows.Documents.Commands.Annotations.Revisions;
using Telerik.Windows.Documents.Commands.Styles.Tables;
using Telerik.Windows.Documents.Commands.Styles.TableRows;
using Telerik.Windows.Documents.Commands.Tables;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.UI;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Provides a simple way to modify the document as a whole through Insert/Delete operations.
    /// </summary>
    public partial class RadDocumentEditor : IDocumentEditor, ITextInputCommandsHandler
    {
        /// <summary>
        /// Runs only when track changes is on: it wraps the text between startPosition and
        /// endPosition in a new insert revision range. It then merges that range with a range that
        /// ends right before it or starts right after it, when RevisionInfo.ShouldMerge accepts
        /// that neighbour against a freshly created revision info. With track changes off it does
        /// nothing.
        /// </summary>
        private void ExecuteCommandsAfterInsert(DocumentPosition startPosition, DocumentPosition endPosition)
        {
            // This instance is used only for the ShouldMerge comparisons; the new range itself
            // gets another revision info created below.
            RevisionInfo currentRevisionInfo = this.Document.CreateRevisionInfo();

            if (this.IsTrackChangesEnabled)
            {
                DocumentPosition previousRangePosition = null;
                // Only when the inserted text begins at offset 0 of its span can the inline just
                // before it be the end marker of an earlier insert range that touches the new
                // text, for example when typing continues right after earlier tracked text.
                if (startPosition.GetCurrentPositionInSpan() == 0)
                {
                    InsertRangeEnd insertRangeEnd = startPosition.GetPreviousInline() as InsertRangeEnd;
                    if (insertRangeEnd != null)
                    {
                        if (RevisionInfo.ShouldMerge(insertRangeEnd.RevisionInfo, currentRevisionInfo))
                        {
                            previousRangePosition = new DocumentPosition(this.Document);
                            previousRangePosition.MoveToInline(insertRangeEnd);
                        }
                    }
                }

                DocumentPosition nextRangePosition = null;
                // The inline at the end position is the start marker of a range that directly
                // follows the inserted text, if there is one.
                InsertRangeStart insertRangeStart = endPosition.GetCurrentInline() as InsertRangeStart;
                if (insertRangeStart != null)
                {
                    if (RevisionInfo.ShouldMerge(insertRangeStart.RevisionInfo, currentRevisionInfo))
                    {
                        nextRangePosition = new DocumentPosition(this.Document);
                        nextRangePosition.MoveToInline(insertRangeStart);
                    }
                }

                // New position objects are built from startPosition and endPosition for the
                // command, and the range gets its own revision info.
                InsertRevisionRangeCommandContext context = new InsertRevisionRangeCommandContext(this.Document, new DocumentPosition(startPosition, true), new DocumentPosition(endPosition, true), this.Document.CreateRevisionInfo());
                DocumentCommands.InsertInsertRevisionRange.Execute(context);

                // previousRangePosition was placed on the old range's end marker before the new
                // range existed. It is advanced one step before the merge. The caret is saved and
                // put back around the merge, and the position and selection are then saved again.
                if (previousRangePosition != null)
                {
                    DocumentPosition initialCaretPosition = new DocumentPosition(this.Document.CaretPosition);
                    previousRangePosition.MoveToNext();
                    DocumentCommands.MergeRevisionRanges.Execute(new MergeRevisionRangesCommandContext(this.Document, previousRangePosition));
                    this.Document.CaretPosition.MoveToPosition(initialCaretPosition);
                    DocumentCommands.SavePositionAndSelection.Execute(new SavePositionAndSelectionCommandContext(this.Document));
                }

                // The merge with the following range uses its start marker as found before the
                // insertion, and it does not save or restore the caret.
                if (nextRangePosition != null)
                {
                    DocumentCommands.MergeRevisionRanges.Execute(new MergeRevisionRangesCommandContext(this.Document, nextRangePosition));
                }
            }
        }

        /// <summary>
        /// Returns false when editing is not permitted. Two Enter cases are handled here and return
        /// true: Enter in an empty list paragraph, and Enter at the very start of a table that has
        /// no paragraph before it. Every other input goes to InsertTextInternal.
        /// </summary>
        internal bool InsertFromUI(string text, Span currentSpanStyle, bool acceptsReturn)
        {
            if (!this.permissionChecker.HasEditingPermissions(true))
            {
                return false;
            }

            // The checks below compare against "\r\n", so they rely on the text as it is after
            // this newline cleanup.
            text = TelerikHelper.CleanUpNewLines(text);
            if (acceptsReturn)
            {
                Paragraph currentParagraph = this.Document.CaretPosition.GetCurrentParagraphBox().AssociatedParagraph;
                // Enter in a list paragraph that is empty apart from annotation markers removes
                // the list formatting instead of adding a new list item.
                if (currentParagraph.IsInList && text == "\r\n" && currentParagraph.IsEmptyIgnoringAnnnotations)
                {
                    this.ChangeParagraphListStyle(null);
                    return true;
                }
            }

            if (text == "\r\n" && acceptsReturn)
            {
                // Enter with no selection at the start of a cell adds a paragraph before the table
                // only when the caret is at the table's first position. The table must also not
                // already follow a paragraph, for example when it is first in its container or
                // comes right after another table.
                if (this.Document.Selection.IsEmpty && DocumentPosition.IsAtCellStart(this.Document.CaretPosition))
                {
                    DocumentPosition position = new DocumentPosition(this.Document.CaretPosition, false);
                    // The cell box's Parent.Parent is cast straight to Table, so the cast throws
                    // if that element is not a table.
                    Table positionTable = (Table)position.GetCurrentTableCellBox().Parent.Parent.AssociatedDocumentElement;
                    DocumentPosition tableStartPosition = new DocumentPosition(this.Document);
                    tableStartPosition.MoveToStartOfDocumentElement(positionTable);
                    if (tableStartPosition == position && !(positionTable.PreviousSibling is Paragraph))
                    {
                        // The undo step uses the insert-text name, so this Enter shows in history
                        // like a normal text insertion.
                        using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertTextCommand_Name")))
                        {
                            InsertParagraphBeforeTableCommandContext context = new InsertParagraphBeforeTableCommandContext(this.Document, positionTable);
                            DocumentCommands.InsertParagraphBeforeTable.Execute(context);
                            return true;
                        }
                    }
                }
            }

            return this.InsertTextInternal(text, currentSpanStyle, acceptsReturn);
        }

        /// <summary>
        /// Uses the editor's own AcceptsReturn setting to decide whether paragraph breaks in the
        /// text are kept.
        /// </summary>
        private bool InsertTextInternal(string text, Span currentSpanStyle)
        {
            return this.InsertTextInternal(text, currentSpanStyle, this.AcceptsReturn);
        }
        /// <summary>
        /// Returns false when editing is not permitted or the cleaned text is null or empty.
        /// Otherwise the before-insert commands, the insertion and, if the insertion ran, the
        /// revision tracking all happen inside one undo group.
        /// </summary>
        private bool InsertTextInternal(string text, Span currentSpanStyle, bool explicitAcceptsReturn)
        {
            if (!this.permissionChecker.HasEditingPermissions(true))
            {
                return false;
            }

            text = TelerikHelper.CleanUpNewLines(text);
            if (String.IsNullOrEmpty(text))
            {
                return false;
            }

            // The undo group name includes a shortened preview of the text, built by
            // GetInsertTextDisplayText.
            using (UndoGroupScope scope = new UndoGroupScope(this.Document, this.GetInsertTextDisplayText(text)))
            {
                this.ExecuteCommandsBeforeInsert();

                // The start position is anchored to a box index before inserting and restored from
                // it afterwards, because the insertion changes the layout. After restoring, it
                // marks the start of the inserted text, and the caret marks its end.
                DocumentPosition initialCaretPosition = new DocumentPosition(this.Document.CaretPosition);
                initialCaretPosition.AnchorToCurrentBoxIndex();
                bool commandExecuted = this.ExecuteInsertText(text, currentSpanStyle, explicitAcceptsReturn);
                initialCaretPosition.RestorePositionFromBoxIndex();

                // Revision ranges are added only when the InsertText command reported that it ran,
                // so an insertion that was rejected or cut down to nothing leaves no empty tracked
                // range.
                if (commandExecuted)
                {
                    DocumentPosition endPosition = new DocumentPosition(this.Document.CaretPosition);
                    this.ExecuteCommandsAfterInsert(initialCaretPosition, endPosition);
                }

                return commandExecuted;
            }
        }

        /// <summary>
        /// Builds the undo history name from the command name plus the text in quotes. Text longer
        /// than InsertTextDisplayStringMaxLength is cut to that many characters followed by "...",
        /// and this happens before newlines are removed. For example, "a\tb" gives the name
        /// followed by "a.b" in quotes, while "\r\n" alone gives only the command name.
        /// </summary>
        private string GetInsertTextDisplayText(string text)
        {
            StringBuilder historyDisplayTextBuilder = new StringBuilder();
            historyDisplayTextBuilder.Append(this.GetDisplayText("Documents_Commands_InsertTextCommand_Name"));
            if (text.Length > InsertTextDisplayStringMaxLength)
            {
                text = text.Substring(0, InsertTextDisplayStringMaxLength) + "...";
            }

            //Special characters pollute history name
            text = text.Replace("\t", ".");
            text = text.Replace("\r", String.Empty);
            text = text.Replace("\n", String.Empty);

            // If only newlines were inserted, nothing is left, so the quotes are left out.
            if (!String.IsNullOrEmpty(text))
            {
                historyDisplayTextBuilder.Append(" \"");
                historyDisplayTextBuilder.Append(text);
                historyDisplayTextBuilder.Append("\"");
            }

            return historyDisplayTextBuilder.ToString();
        }

        /// <summary>
        /// When returns are not accepted, only the text before the first "\r\n" is inserted.
        /// "ab\r\ncd" becomes "ab", and "\r\nab" becomes empty, so the method returns false without
        /// running a command.
        /// </summary>
        private bool ExecuteInsertText(string text, Span currentSpanStyle, bool acceptsReturn)
        {
            if (!acceptsReturn)
            {
                int newlineIndex = text.IndexOf("\r\n");
                if (newlineIndex != -1)
                {
                    text = text.Substring(0, newlineIndex);
                }
            }

            if (String.IsNullOrEmpty(text))
            {
                return false;
            }

            // The inserted text takes only the locally set properties of currentSpanStyle, turned
            // into a StyleDefinition.
            StyleDefinition styleDefinition = currentSpanStyle.ExtractStyleFromLocalProperties();
            InsertTextCommandContext context = new InsertTextCommandContext(this.Document, text, styleDefinition);
            return DocumentCommands.InsertText.Execute(context);
        }

        /// <summary>
        /// Gets the caret ready for IME composition. Any selection is deleted first. With track
        /// changes off, the revision range around the caret is split, so the composed text is not
        /// added to it. With track changes on, the caret is left inside or moved into an insert
        /// range that matches the current revision info, either by reusing one next to it or by
        /// creating an empty one.
        /// </summary>
        private void ExecuteCommandsOnIMEInputStart()
        {
            if (!this.Document.Selection.IsEmpty)
            {
                this.DeleteSelection(false);
            }

            Inline currentInline = this.Document.CaretPosition.GetCurrentInline();
            // The result is the start marker of the revision range that contains the current
            // inline in its block container, or null when there is none.
            RevisionRangeStart revisionRange = this.Document.GetCurrentRevisionRangeInBlockContainer<RevisionRangeStart>(currentInline, false);
            if (!this.IsTrackChangesEnabled)
            {
                if (revisionRange != null)
                {
                    DocumentCommands.SplitRevisionRange.Execute(new SplitAnnotationRangeCommandContext<RevisionRangeStart>(this.Document, revisionRange));
                }
            }
            else
            {
                RevisionInfo revisionInfo = this.Document.CreateRevisionInfo();
                DocumentPosition return2originalPositionContext = new DocumentPosition(this.Document.CaretPosition);
                // The caret is already inside an insert range that can be merged with, so the
                // composed text will extend that range.
                if (revisionRange is InsertRangeStart && RevisionInfo.ShouldMerge(revisionRange.RevisionInfo, revisionInfo))
                {
                    return;
                }

                // The caret is inside some other revision range, such as a deletion or an insert
                // that cannot be merged. That range is split, an empty insert range is placed at
                // the caret, and the caret then moves one position back across the new markers.
                if (revisionRange != null)
                {
                    DocumentCommands.SplitRevisionRange.Execute(new SplitAnnotationRangeCommandContext<RevisionRangeStart>(this.Document, revisionRange));
                    DocumentCommands.InsertInsertRevisionRange.Execute(new InsertRevisionRangeCommandContext(this.Document, new DocumentPosition(this.Document.CaretPosition, true), new DocumentPosition(this.Document.CaretPosition, true), this.Document.CreateRevisionInfo()));
                    this.Document.CaretPosition.MoveToPrevious();
                    return;
                }

                // At offset 0 of a span that comes right after the end marker of a mergeable
                // insert range, the caret moves back one position across that marker, into the
                // earlier range.
                if (return2originalPositionContext.GetCurrentPositionInSpan() == 0)
                {
                    InsertRangeEnd insertRangeEnd = return2originalPositionContext.GetPreviousInline() as InsertRangeEnd;
                    if (insertRangeEnd != null)
                    {
                        if (RevisionInfo.ShouldMerge(insertRangeEnd.RevisionInfo, revisionInfo))
                        {
                            this.Document.CaretPosition.MoveToPrevious();
                            return;
                        }
                    }
                }

                // This checks whether the inline at the original caret position is the start
                // marker of a mergeable insert range that comes right after the caret.
                InsertRangeStart nextRangePosition = return2originalPositionContext.GetCurrentInline() as InsertRangeStart;
                if (nextRangePosition != null)
                {
                    if (RevisionInfo.ShouldMerge(nextRangePosition.RevisionInfo, revisionInfo))
                    {
                        // Moves the caret forward past the next range's start marker, with the
                        // same effect as the branch above.
                        this.Document.CaretPosition.MoveToNext();
                        return;
                    }
                }

                // No range next to the caret can be reused, so an empty insert range is created at
                // the original position and the caret moves one position back.
                InsertRevisionRangeCommandContext context = new InsertRevisionRangeCommandContext(this.Document, new DocumentPosition(return2originalPositionContext, true), new DocumentPosition(return2originalPositionContext, true), this.Document.CreateRevisionInfo());
                DocumentCommands.InsertInsertRevisionRange.Execute(context);
                this.Document.CaretPosition.MoveToPrevious();
            }
        }

        /// <summary>
        /// Throws when an insertion targets a position other than the caret while a selection
        /// exists. Inserting at the caret is allowed even with a selection.
        /// </summary>
        private void ValidateInsertPositionAndSelection(DocumentPosition insertPosition)
        {
            if (insertPosition != this.CaretPosition && !this.Selection.IsEmpty)
            {
                throw new InvalidOperationException("Cannot insert at position different from CaretPosition when selection is not empty.");
            }
        }

        /// <summary>
        /// Inserts new table with fixed gridlines (through style) and autosize content window.
        /// </summary>
        /// <param name="rows">The row count.</param>
        /// <param name="columns">The column count.</param>
        public void InsertTable(int rows, int columns)
        {
            // By default a paragraph is inserted before the table when the caret is at the start
            // of a block container.
            this.InsertTable(rows, columns, true);
        }

        /// <summary>
        /// Inserts new table with fixed gridlines (through style) and autosize content window.
        /// </summary>
        /// <param name="rows">The row count.</param>
        /// <param name="columns">The column count.</param>
        /// <param name="shouldInsertParagraphBeforeTable">indicating whether to insert a paragraph before the new table if the current caret position is at the beginning of the block container.</param>
        public void InsertTable(int rows, int columns, bool shouldInsertParagraphBeforeTable)
        {
            // Layout is brought up to date first because the section width below is read from the
            // caret's current section layout box.
            this.Document.EnsureDocumentMeasuredAndArranged();
            Table table = new Table(rows, columns);
            IEnumerable<TableCell> tableCells = table.EnumerateChildrenOfType<TableCell>();

            // Each new cell gets a paragraph that copies the properties of the paragraph at the
            // caret, so text typed in the new table matches the formatting at the caret.
            Paragraph currentParagraphStyle = this.Document.GetCurrentParagraphStyle();
            foreach (TableCell cell in tableCells)
            {
                Paragraph paragraph = new Paragraph();
                paragraph.ParagraphProperties.CopyPropertiesFrom(currentParagraphStyle.ParagraphProperties);
                cell.Blocks.Add(paragraph);
            }

            table.StyleName = RadDocumentDefaultStyles.DefaultTableGridStyleName;

            // In paged layout the table's preferred width is the page width minus the section's
            // horizontal margin. For example, a page width of 816 and a margin value of 192 give
            // 624.
            if (this.Document.LayoutMode == DocumentLayoutMode.Paged)
            {
                Section section = this.Document.CaretPosition.GetCurrentSectionBox().AssociatedSection;
                float sectionWidth = section.ActualPageSize.Width - section.ActualPageMargin.Horizontal;
                table.PreferredWidth = new TableWidthUnit(sectionWidth);
            }

            this.InsertTable(table, shouldInsertParagraphBeforeTable);
        }

        /// <summary>
        /// Inserts a new table.
        /// </summary>
        /// <param name="table">The table to insert.</param>
        public void InsertTable(Table table)
        {
            // The parameterless overload asks for a paragraph before the table when the caret is
            // at the start of a block container.
            this.InsertTable(table, true);
        }

        /// <summary>
        /// Inserts a new table.
        /// </summary>
        /// <param name="table">The table to insert.</param>
        /// <param name="shouldInsertParagraphBeforeTable">indicating whether to insert a paragraph before the new table if the current caret position is at the beginning of the block container.</param>
        public void InsertTable(Table table, bool shouldInsertParagraphBeforeTable)
        {
            // Returns without doing anything when there is a selection or editing is not
            // permitted; it does not throw.
            if (!this.Document.Selection.IsEmpty)
            {
                return;
            }

            if (!this.permissionChecker.HasEditingPermissions(false))
            {
                return;
            }

            this.Document.EnsureDocumentMeasuredAndArranged();

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertTableCommand_Name")))
            {
                InsertTableCommandContext context = new InsertTableCommandContext(this.Document, table);
                // The table goes before the current paragraph only when the caret is at the start
                // of a block container and the caller turned off the leading paragraph.
                context.ShouldAddTableBeforeCurrentParagraph = DocumentPosition.IsAtBlockContainerStart(this.CaretPosition) && !shouldInsertParagraphBeforeTable;

                bool insertParagraph = true;

                // At the start of a paragraph that has a previous paragraph in the same parent,
                // the caret moves to the end of that previous paragraph. The table is then
                // inserted there, and no paragraph split is needed. The position is saved before
                // the caret moves. When there is no usable previous paragraph, the lookup gives
                // back the current paragraph or one in a different parent, and the check rejects
                // it.
                if (DocumentPosition.IsAtParagraphStart(this.CaretPosition))
                {
                    DocumentPosition previousPositionInPreviousParagraph = new DocumentPosition(this.CaretPosition);
                    previousPositionInPreviousParagraph.MoveToLastPositionInPreviousParagraph();
                    Paragraph previousParagraph = previousPositionInPreviousParagraph.GetCurrentParagraphBox().AssociatedParagraph;
                    Paragraph currentParagraph = this.CaretPosition.GetCurrentParagraphBox().AssociatedParagraph;

                    if (previousParagraph != currentParagraph && previousParagraph.Parent == currentParagraph.Parent)
                    {
                        DocumentCommands.SavePositionAndSelection.Execute(new SavePositionAndSelectionCommandContext(this.Document));

                        this.CaretPosition.MoveToPosition(previousPositionInPreviousParagraph);
                        insertParagraph = false;
                    }
                }

                bool valid = true;
                // Otherwise the current paragraph is split with a paragraph break and the caret
                // moves back to the end of the first part, so the table lands between the two
                // parts. If that insertion returns false, the table is not inserted.
                if (insertParagraph && !context.ShouldAddTableBeforeCurrentParagraph)
                {
                    Span currentSpanStyle = this.document.GetCurrentSpanStyle();
                    valid = InsertTextInternal("\r\n", currentSpanStyle, true);
                    this.Document.CaretPosition.MoveToLastPositionInPreviousParagraph();
                }

                if (valid)
                {
                    DocumentCommands.InsertTable.Execute(context);
                }
            }
        }

        /// <summary>
        /// Inserts the column in the table at the current caret position.
        /// </summary>
        public void InsertTableColumn()
        {
            // The row and column insert methods below all follow the same pattern: check table
            // editing permission, then run a single command inside a named undo group. The command
            // decides where the new column or row goes, based on the caret's cell.
            if (!this.permissionChecker.HasEditingPermissionsForTable(false))
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertTableColumnCommand_Name")))
            {
                DocumentCommands.InsertTableColumn.Execute(new InsertTableColumnCommandContext(this.Document));
            }
        }

        /// <summary>
        /// Inserts the column in the table to the left of the cell at the current caret position.
        /// </summary>
        public void InsertTableColumnToTheLeft()
        {
            if (!this.permissionChecker.HasEditingPermissionsForTable(false))
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertTableColumnToTheLeftCommand_Name")))
            {
                DocumentCommands.InsertTableColumnToTheLeft.Execute(new InsertTableColumnCommandContext(this.Document));
            }
        }

        /// <summary>
        /// Inserts the column in the table to the right of the cell at the current caret position.
        /// </summary>
        public void InsertTableColumnToTheRight()
        {
            if (!this.permissionChecker.HasEditingPermissionsForTable(false))
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertTableColumnToTheRightCommand_Name")))
            {
                DocumentCommands.InsertTableColumnToTheRight.Execute(new InsertTableColumnCommandContext(this.Document));
            }
        }

        /// <summary>
        /// Deletes the column with the current cell in the table at the current caret position.
        /// </summary>
        public void DeleteTableColumn()
        {
            // Does nothing outside a table. A table with only one grid column is removed
            // completely with DeleteTable instead of having its last column removed.
            TableCellLayoutBox currentCellBox = this.Document.CaretPosition.GetCurrentTableCellBox();
            if (currentCellBox == null)
            {
                return;
            }

            TableCell currentCell = currentCellBox.AssociatedTableCell;
            Table parentTable = currentCell.Row.Table;

            if (parentTable.Grid.Columns.Count == 1)
            {
                this.DeleteTable(parentTable);
                return;
            }

            this.DeleteTableColumnInternal(currentCell);
        }

        /// <summary>
        /// Checks permission for this column, then does the whole deletion as one undo step. Rows
        /// whose only cell is a non-spanning cell in the deleted grid column are deleted first as
        /// whole rows. Before that, and only when no cell in the column spans several columns, row
        /// heights are extended. Then the column itself is deleted.
        /// </summary>
        private void DeleteTableColumnInternal(TableCell currentCell)
        {
            if (!this.permissionChecker.HasEditingPermissionsForTableColumn(currentCell, true))
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_DeleteTableColumnCommand_Name")))
            {
                int gridColumnIndex = currentCell.GridColumnIndex;
                Table currentTable = currentCell.Row.Table;

                List<TableRow> rowsToDelete = new List<TableRow>();
                foreach (TableRow row in currentTable.Rows.Where(r => r.Cells.Count == 1))
                {
                    // A row whose single cell spans more than one column is kept, because that
                    // cell still covers other columns.
                    if (row.Cells.First.ColumnSpan <= 1
                        && row.Cells.First.GridColumnIndex == gridColumnIndex)
                    {
                        rowsToDelete.Add(row);
                    }
                }

                List<TableCell> cellsToDelete = TableGrid.GetCellsInColumn(currentTable, gridColumnIndex);
                // Height extension is skipped as soon as any cell in the column spans columns.
                if (cellsToDelete.Where(c => c.HasColumnSpan).FirstOrDefault() == null)
                {
                    this.ExtendRowHeight(cellsToDelete);
                }

                foreach (TableRow rowToDelete in rowsToDelete)
                {
                    this.ExecuteDeleteRowOrTableCommand(rowToDelete);
                }

                // The column is found by its grid column index, which was read before any rows
                // were deleted.
                DeleteTableColumnCommandContext context = new DeleteTableColumnCommandContext(Document, currentTable, gridColumnIndex);
                DocumentCommands.DeleteTableColumn.Execute(context);
            }
        }

        /// <summary>
        /// Resizes the table column on position <see param="columnIndex"/> to the specified <see param="columnWidth"/>.
        /// </summary>
        /// <param name="table">The table to resize.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="columnWidth">The new column width.</param>
        public void ResizeTableColumn(Table table, int columnIndex, double columnWidth)
        {
            // Wraps the number in a TableWidthUnit with its single-value constructor and forwards
            // it, with the same permission check and undo group.
            TableWidthUnit widthUnit = new TableWidthUnit(columnWidth);
            this.ChangeTableGridColumnWidth(table, columnIndex, widthUnit);
        }

        /// <summary>
        /// Changes the width on the table grid column on position <see param="columnIndex"/> to the specified <see param="width"/>.
        /// </summary>
        /// <param name="table">The table to change the grid column width for.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="width">The new column width.</param>
        public void ChangeTableGridColumnWidth(Table table, int columnIndex, TableWidthUnit width)
        {
            // Before the new width is applied, the table may be switched to fixed layout and every
            // column pinned to its current width. This happens when the column is narrowed below
            // its largest content width, or when the change would push the table's minimum width
            // past its laid-out width. For example, with a minimum width of 400, a column going
            // from 100 to 250, and a desired width of 500, 400 + 150 = 550 > 500, so fixed layout
            // is used.
            if (!this.permissionChecker.HasEditingPermissionsForTable(table, false))
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ChangeTableGridColumnWidthCommand_Name")))
            {
                bool decreaseWidth = width.Value < table.Grid.Columns[columnIndex].Width;
                bool canDecreaseWidth = width.Value < table.Grid.Columns[columnIndex].MaxContentWidth;
                if ((decreaseWidth && canDecreaseWidth)
                    || ((table.Grid.TableMinMaxWidths.MinWidth + (width.Value - table.Grid.Columns[columnIndex].Width)) > table.FirstLayoutBox.DesiredSize.Width))
                {
                    this.ExecuteSetFixedWidthToTableColumns(table);

                    // The layout mode command runs only when the table is not already fixed, to
                    // avoid an extra step in the undo history.
                    if (table.LayoutMode != TableLayoutMode.Fixed)
                    {
                        DocumentCommands.ChangeTableLayoutMode.Execute(new ChangeTableStylePropertyCommandContext<TableLayoutMode>(this.Document, TableLayoutMode.Fixed, Enumerable.Repeat(table, 1)));
                    }
                }

                DocumentCommands.ChangeTableGridColumnWidth.Execute(new ChangeTableGridColumnWidthCommandContext(this.Document, table, columnIndex, width));
            }
        }

        /// <summary>
        /// Gives every column that lacks a fixed preferred width a fixed width equal to its current
        /// measured Width. Columns that are already fixed are left alone, so the existing layout is
        /// kept when one column changes.
        /// </summary>
        private void ExecuteSetFixedWidthToTableColumns(Table table)
        {
            for (int columnIndex = 0; columnIndex < table.Grid.Columns.Count; ++columnIndex)
            {
                TableGridColumn column = table.Grid.Columns[columnIndex];
                TableWidthUnit columnWidth = new TableWidthUnit(TableWidthUnitType.Fixed, column.Width);

                if (column.PreferredWidth == null || column.PreferredWidth.Type != TableWidthUnitType.Fixed)
                {
                    ChangeTableGridColumnWidthCommandContext context = new ChangeTableGridColumnWidthCommandContext(this.Document, table, columnIndex, columnWidth);
                    DocumentCommands.ChangeTableGridColumnWidth.Execute(context);
                }
            }
        }

        /// <summary>
        /// Inserts new row in the table at the current caret position.
        /// </summary>
        public void InsertTableRow()
        {
            if (!this.permissionChecker.HasEditingPermissionsForTable(false))
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertTableRowCommand_Name")))
            {
                DocumentCommands.InsertTableRow.Execute(new InsertTableRowCommandContext(this.Document));
            }
        }

        /// <summary>
        /// Inserts new row above the current row in table at the current caret position.
        /// </summary>
        public void InsertTableRowAbove()
        {
            if (!this.permissionChecker.HasEditingPermissionsForTable(false))
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertTableRowAboveCommand_Name")))
            {
                DocumentCommands.InsertTableRowAbove.Execute(new InsertTableRowCommandContext(this.Document));
            }
        }

        /// <summary>
        /// Inserts new row below the current row in table at the current caret position.
        /// </summary>
        public void InsertTableRowBelow()
        {
            if (!this.permissionChecker.HasEditingPermissionsForTable(false))
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertTableRowBelowCommand_Name")))
            {
                DocumentCommands.InsertTableRowBelow.Execute(new InsertTableRowCommandContext(this.Document));
            }
        }

        /// <summary>
        /// Deletes the table row at the current caret position.
        /// </summary>
        public void DeleteTableRow()
        {
            // Does nothing when the caret is not in a table cell. Otherwise it deletes the row
            // that owns the caret's cell through the row overload.
            TableCellLayoutBox currentCell = this.Document.CaretPosition.GetCurrentTableCellBox();
            if (currentCell != null)
            {
                this.DeleteTableRow(currentCell.AssociatedTableCell.Row);
            }
        }

        /// <summary>
        /// Merges all selected table cells in the table containing the current caret position.
        /// </summary>
        public void MergeTableCells()
        {
            // Returns when CommandHelper rejects the selection. The document is put into update
            // and structure-change mode with pagination suspended, and these are ended after the
            // undo group closes.
            if (!CommandHelper.CanExecuteMergeCells(this.Document.Selection))
            {
                return;
            }

            this.Document.BeginUpdate();
            this.Document.BeginStructureChange();
            this.Document.IsPaginationSuspended = true;

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_MergeTableCellsCommand_Name")))
            {
                int rowSpan;
                int columnSpan;
                // Gets the selected cells together with the row and column span that the merged
                // cell must cover.
                List<TableCell> selectedCells = GetSelectionCellsAndSpan(this.Document.Selection, out rowSpan, out columnSpan);

                // Marking the cells for deletion runs through a delegate command, so it is part of
                // the undo group.
                DocumentCommands.DelegateCommand.Execute(new DelegateCommandContext(this.Document, new Action<RadDocument>(this.MarkSelectedCellsForDeletion), null));
                DocumentCommands.SavePositionAndSelection.Execute(new SavePositionAndSelectionCommandContext(this.Document));
                DocumentCommands.UpdateDocumentLayout.Execute(new UpdateDocumentLayoutCommandContext(this.Document, false, true));
                this.Document.Selection.Clear();

                TableCell mergedCell = CommandHelper.CreateMergedCell(rowSpan, columnSpan, selectedCells);
                TableCell referenceCell = selectedCells[0];
                // The reference cell's place is stored as a hierarchical index taken from its
                // layout box. The merged cell is found again through this index after the cell
                // objects are replaced.
                HierarchicalIndex referenceCellIndex = HierarchicalIndex.GetHierarchicalIndexByBox(referenceCell.FirstLayoutBox, 0);

                // Heights are extended before the cells are removed, while the grid heights of the
                // rows that will disappear can still be read.
                this.ExtendRowHeight(selectedCells);
                DocumentCommands.UpdateDocumentLayout.Execute(new UpdateDocumentLayoutCommandContext(this.Document, false, true));

                // The merged cell is inserted at the reference cell's child index in that cell's
                // row, so it takes the reference cell's place once the selected cells are removed.
                InsertTableCellCommandContext insertContext = new InsertTableCellCommandContext(this.Document, mergedCell, referenceCell.Row, referenceCell.ChildIndex);
                DocumentCommands.InsertTableCell.Execute(insertContext);

                using (UndoGroupScope subScope = new UndoGroupScope(this.Document, String.Empty))
                {
                    // Cells are deleted from last to first inside a nested undo group with no
                    // name. A cell that is the only cell in its row has the whole row deleted
                    // instead, so no empty row is left behind.
                    for (int i = (selectedCells.Count - 1); i >= 0; i--)
                    {
                        TableCell cellToDelete = selectedCells[i];
                        if (cellToDelete.Row.Cells.Count == 1)
                        {
                            DocumentCommands.DeleteTableRow.Execute(new DeleteTableRowCommandContext(this.Document, cellToDelete.Row, true));
                        }
                        else
                        {
                            DocumentCommands.DeleteTableCell.Execute(new DeleteTableCellCommandContext(this.Document, cellToDelete));
                        }
                    }
                }

                // Layout is updated before the index lookup so that the lookup sees the new
                // structure. The merged cell then becomes both the caret position and the only
                // selected cell.
                DocumentCommands.UpdateDocumentLayout.Execute(new UpdateDocumentLayoutCommandContext(this.Document, true, true));
                TableCell mergeTableCell = referenceCellIndex.GetElement<TableCell>(this.Document);
                this.Document.CaretPosition.MoveToStartOfDocumentElement(mergeTableCell);
                this.Document.Selection.Clear();
                this.Document.Selection.AddTableCellToSelection(mergeTableCell);
                DocumentCommands.SavePositionAndSelection.Execute(new SavePositionAndSelectionCommandContext(this.Document));
            }

            this.Document.IsPaginationSuspended = false;
            this.Document.EndStructureChange(false);
            this.Document.EndUpdate();
        }

        /// <summary>
        /// Needs at least one cell, since it reads element 0. It finds the lowest and highest grid
        /// row index among the cells. For each grid row in that range, it takes the first table row
        /// that has a cell starting in its own grid row and a cell at that grid row index. That
        /// row's height is then set to the value from TryExtendRowHeight, when that method
        /// succeeds.
        /// </summary>
        private void ExtendRowHeight(List<TableCell> cellCollection)
        {
            int first = cellCollection[0].GridRowIndex;
            int last = cellCollection[0].GridRowIndex;
            int gridColumnIndex = cellCollection[0].GridColumnIndex;
            Table currentTable = cellCollection[0].Row.Table;

            for (int i = 0; i < cellCollection.Count; i++)
            {
                TableCell cell = cellCollection[i];
                if (first > cell.GridRowIndex)
                {
                    first = cell.GridRowIndex;
                }

                if (last < cell.GridRowIndex)
                {
                    last = cell.GridRowIndex;
                }
            }

            for (int gridRowIndex = first; gridRowIndex <= last; gridRowIndex++)
            {
                TableRow rowToExtend = currentTable.Rows.Where(
                    (row) =>
                    {
                        if (row.Cells.Any((cell) => { if (cell.GridRowIndex == row.GridRowIndex) return true; return false; }))
                        {
                            if (row.Cells.Any((cell) => { if (cell.GridRowIndex == gridRowIndex) return true; return false; }))
                            {
                                return true;
                            }
                        }
                        return false;
                    }).FirstOrDefault();

                if (rowToExtend != null)
                {
                    double height;
                    if (this.TryExtendRowHeight(rowToExtend, cellCollection, out height))
                    {
                        ChangeTableRowStylePropertyCommandContext<double> context = new ChangeTableRowStylePropertyCommandContext<double>(Document, height, Enumerable.Repeat(rowToExtend, 1));
                        DocumentCommands.ChangeTableRowHeight.Execute(context);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false, with height 0, when the row keeps a cell that is not row-spanning and not
        /// in the collection. Otherwise height is this row's grid height plus the grid heights of
        /// the rows that follow it directly and whose cells are all in the collection. For example,
        /// with heights 20, 30 and 25 and only the third row keeping a cell, the result is 20 + 30
        /// = 50.
        /// </summary>
        private bool TryExtendRowHeight(TableRow row, List<TableCell> cellCollection, out double height)
        {
            bool hasMergings = row.Cells.Any((cell) => { return !cell.HasRowSpan && !cellCollection.Contains(cell); });

            bool hasNoMergings = !hasMergings;
            height = 0;

            if (hasNoMergings)
            {
                height = row.Table.Grid.Rows[row.GridRowIndex].Height;

                TableRow next = row.NextSibling as TableRow;
                while (next != null && !next.Cells.Any((cell) => { return !cellCollection.Contains(cell); }))
                {
                    height += next.Table.Grid.Rows[next.GridRowIndex].Height;
                    next = next.NextSibling as TableRow;
                }
            }

            return hasNoMergings;
        }
    }
}
