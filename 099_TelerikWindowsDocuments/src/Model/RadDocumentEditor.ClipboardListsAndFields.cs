using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Documents.Base;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Commands.HeadersFooters;
using Telerik.Windows.Documents.Commands.Lists;
using Telerik.Windows.Documents.Commands.Styles;
using Telerik.Windows.Documents.Commands.Tables;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Model.BibliographicReferences;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.Utils;
using Telerik.Windows.Documents.UI;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents a document editor that provides all editing operations.
    /// </summary>
    public partial class RadDocumentEditor : IDocumentEditor, ITextInputCommandsHandler
    {
        #region Public methods

        /// <summary>
        /// Splits the selected table cell into cells that span a single row and a single column.
        /// </summary>
        public void UnmergeTableCells()
        {
            if (!CommandHelper.CanExecuteUnmergeTableCells(this.Document))
            {
                return;
            }

            this.Document.BeginUpdate();

            this.Document.BeginStructureChange();
            this.Document.IsPaginationSuspended = true;

            using (UndoGroupScope undoGroup = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_UnmergeTableCellsCommand_Name")))
            {
                // Layout containers are merged before the structure edit, so the cell and row
                // boxes read below match the current model.
                this.Document.DocumentLayoutBox.DocumentCollection.MergeContainers(this.Document.DocumentLayoutBox.ChildLayoutBoxes.First);

                TableCell cellToUnmerge = null;
                if (!this.Document.Selection.IsEmpty)
                {
                    cellToUnmerge = this.Document.Selection.Ranges.First.SelectedElement as TableCell;
                }
                else
                {
                    cellToUnmerge = this.Document.CaretPosition.GetCurrentTableCellBox().AssociatedTableCell;
                }

                // Spans are read before the cell is deleted, because the loop below needs them
                // afterward.
                int rowSpan = cellToUnmerge.RowSpan;
                int columnSpan = cellToUnmerge.ColumnSpan;

                SavePositionAndSelectionCommandContext saveSelectionContext = new SavePositionAndSelectionCommandContext(this.Document);
                DocumentCommands.SavePositionAndSelection.Execute(saveSelectionContext);

                // Layout is refreshed before the selection is cleared and the cell deleted, so the
                // saved position and the grid indexes read below refer to an up-to-date layout.
                UpdateDocumentLayoutCommandContext updateLayoutContext = new UpdateDocumentLayoutCommandContext(this.Document, true, true);
                DocumentCommands.UpdateDocumentLayout.Execute(updateLayoutContext);

                this.Document.Selection.Clear();

                TableRow currentRow = cellToUnmerge.Row;
                int cellGridStart = cellToUnmerge.GridColumnIndex;
                // The deep copy keeps content and formatting while the original cell is removed.
                // Its spans are reset to the default single row and column, so it becomes one of
                // the split cells.
                TableCell mergedCell = cellToUnmerge.CreateDeepCopy() as TableCell;
                mergedCell.RowSpan = DocumentDefaultSettings.CELL_ROW_SPAN;
                mergedCell.ColumnSpan = DocumentDefaultSettings.CELL_COLUMN_SPAN;

                DeleteTableCellCommandContext deleteContext = new DeleteTableCellCommandContext(this.Document, cellToUnmerge);
                DocumentCommands.DeleteTableCell.Execute(deleteContext);

                // Nested scope with an empty name, so the many insert commands join the outer
                // unmerge group as one undo step.
                using (UndoGroupScope emptyUndoGroupScope = new UndoGroupScope(this.Document, string.Empty))
                {
                    // Splits the merged cell back into a rowSpan x columnSpan block of single
                    // cells. Example: a cell with RowSpan 2 and ColumnSpan 3 gives 6 inserts, 3 in
                    // each of two rows. It stops early if the table has fewer rows below than the
                    // span claims.
                    for (int i = 0; i < rowSpan; i++)
                    {
                        if (currentRow == null)
                        {
                            break;
                        }

                        for (int j = 0; j < columnSpan; j++)
                        {
                            int columnIndex = cellGridStart + j;

                            int? childIndex = null;
                            if (currentRow.Cells.Count > 0)
                            {
                                TableCell[] cells = currentRow.Cells.ToArray();
                                // Scans the row's current cells from the right for the last one
                                // whose grid column lies left of the target. Its child index plus
                                // one is where the new cell goes in the row's Cells collection. If
                                // no such cell exists, the new cell goes first.
                                for (int k = cells.Length - 1; k >= 0; k--)
                                {
                                    if (cells[k].GridColumnIndex < columnIndex)
                                    {
                                        childIndex = cells[k].ChildIndex + 1;
                                        break;
                                    }
                                }
                            }

                            if (!childIndex.HasValue)
                            {
                                childIndex = 0;
                            }
                            // From here on columnIndex holds a position in the row's Cells list,
                            // not a grid column. InsertTableCell takes a child index, so passing
                            // the grid column would misplace cells in rows that hold spanned
                            // cells.
                            columnIndex = childIndex.Value;

                            TableCell insertedTableCell;

                            // The first slot reuses the deep copy, so the original content stays
                            // in the top-left cell. Every other slot gets the copied properties
                            // and one empty paragraph, since a cell with no block is not valid
                            // content.
                            if (i == 0 && j == 0)
                            {
                                insertedTableCell = mergedCell;
                            }
                            else
                            {
                                insertedTableCell = new TableCell();
                                insertedTableCell.CopyPropertiesFrom(mergedCell);
                                insertedTableCell.Blocks.Add(new Paragraph());
                                insertedTableCell.CleanEmptyFormattingSpan();
                            }

                            InsertTableCellCommandContext insertContext = new InsertTableCellCommandContext(
                                this.Document, insertedTableCell, currentRow, columnIndex);
                            DocumentCommands.InsertTableCell.Execute(insertContext);
                        }

                        currentRow = currentRow.NextSibling as TableRow;
                    }
                }

                // Layout is rebuilt after all inserts, and the saved caret and selection are
                // applied again on the new cells.
                updateLayoutContext = new UpdateDocumentLayoutCommandContext(this.Document, true, true);
                DocumentCommands.UpdateDocumentLayout.Execute(updateLayoutContext);
                DocumentCommands.SavePositionAndSelection.Execute(saveSelectionContext);
            }


            // These calls undo the suspensions made before the undo group in reverse order. Any
            // early exit between them would leave pagination and updates suspended.
            this.Document.IsPaginationSuspended = false;
            this.Document.EndStructureChange(false);

            this.Document.EndUpdate();
        }

        private void MarkSelectedCellsForDeletion(RadDocument doc)
        {
            foreach (var cell in GetSelectionCellsAndSpan(doc.Selection, out int rowSpan, out int columnSpan))
            {
                cell.IsMarkedForDeletion = true;
            }
        }

        /// <summary>
        /// Returns the selected cells sorted by grid row, then by column, plus the bounding span
        /// they cover. Table or row selections are first turned into per-cell ranges. Example:
        /// cells at (1,1) with RowSpan 2 and (2,3) give rowSpan 2 and columnSpan 3. With no ranges,
        /// the min and max seeds give a rowSpan that is not meaningful.
        /// </summary>
        private static List<TableCell> GetSelectionCellsAndSpan(DocumentSelection selection, out int rowSpan, out int columnSpan)
        {
            List<TableCell> cells = new List<TableCell>();

            int startRow = int.MaxValue;
            int endRow = 0;
            int startColumn = int.MaxValue;
            int endColumn = 0;

            SelectionRangeCollection transformedRanges = SelectionRangeCollection.GetTransfromedSelectionElementsFromTableOrTableRowToTableCell(selection.Ranges);
            foreach (SelectionRange selectionRange in transformedRanges)
            {
                TableCell selectedCell = selectionRange.SelectedElement as TableCell;
                cells.Add(selectedCell);

                startRow = Math.Min(startRow, selectedCell.GridRowIndex);
                // The end index counts the spanned rows, so a cell at row 1 with RowSpan 2 reaches
                // row 2.
                endRow = Math.Max(endRow, selectedCell.GridRowIndex + selectedCell.RowSpan - 1);
                startColumn = Math.Min(startColumn, selectedCell.GridColumnIndex);
                endColumn = Math.Max(endColumn, selectedCell.GridColumnIndex + selectedCell.ColumnSpan - 1);
            }

            rowSpan = endRow - startRow + 1;
            columnSpan = endColumn - startColumn + 1;

            // sort the cells in ascending order
            cells.Sort((c1, c2) =>
            {
                if (c1.GridRowIndex == c2.GridRowIndex)
                {
                    return c1.GridColumnIndex.CompareTo(c2.GridColumnIndex);
                }
                return c1.GridRowIndex.CompareTo(c2.GridRowIndex);
            });

            return cells;
        }

        #endregion

        void ITextInputCommandsHandler.InsertHyperlink(HyperlinkInfo info)
        {
            this.InsertHyperlink(info);
        }

        bool ITextInputCommandsHandler.InsertText(string text)
        {
            return this.InsertFromUI(text, this.document.GetCurrentSpanStyle(), this.AcceptsReturn);
        }

        bool ITextInputCommandsHandler.InsertIMEText(InsertIMETextCommandContext context)
        {
            if (!this.permissionChecker.HasEditingPermissions(true))
            {
                return false;
            }

            using (new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_InsertTextCommand_Name")))
            {
                using (new CommandExecutionScope(this.Document))
                {
                    if (context.CurrentInputEvent == InputEvents.OnTextInputStart)
                    {
                        this.ExecuteCommandsOnIMEInputStart();
                    }

                    DocumentCommands.InsertIMEText.Execute(context);
                }
            }

            return true;
        }

        /// <summary>
        /// Copies the current document selection to the clipboard.
        /// </summary>
        public void Copy()
        {
            this.Copy(null);
        }

        /// <summary>
        /// Copies the current document selection to the clipboard.
        /// </summary>
        internal bool Copy(KeyEventArgs originalEventArgs)
        {
            // Copying reads text and elements from layout, so measure and arrange are forced
            // first.
            this.document.EnsureDocumentMeasuredAndArranged();
            if (this.Selection.IsEmpty)
            {
                return false;
            }

            string text = this.Selection.GetSelectedText();

            DocumentFragment fragemnt = this.Selection.CopySelectedDocumentElements(true);
            try
            {
                DataObject dataObject = new DataObject();
                // Plain text and the document fragment go into one data object, so targets that
                // only take text can still paste.
                ClipboardEx.SetText(originalEventArgs, text, dataObject);
                ClipboardEx.SetDocument(fragemnt, dataObject);
                ClipboardEx.SetDataObject(dataObject);
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pastes the previously copied document fragment into the document.
        /// </summary>
        public void Paste()
        {
            Span currentSpanStyle = this.document.GetCurrentSpanStyle();
            this.Paste(currentSpanStyle, null);
        }

        /// <summary>
        /// Pastes the previously copied document fragment into the document.
        /// </summary>
        internal bool Paste(Span currentSpanStyle, KeyEventArgs originalEventArgs)
        {
            DocumentFragment documentFragment = null;
            string text = null;

            bool shouldProceed = false;
            try
            {
                // The native document format takes precedence over plain text when both are
                // present.
                if (ClipboardEx.ContainsDocument(originalEventArgs))
                {
                    documentFragment = ClipboardEx.GetDocument();
                    if (documentFragment != null)
                    {
                        shouldProceed = true;
                    }
                }
                else if (ClipboardEx.ContainsText(originalEventArgs))
                {
                    text = ClipboardEx.GetText(originalEventArgs);
                    if (!string.IsNullOrEmpty(text))
                    {
                        shouldProceed = true;
                    }
                }
            }
            catch (System.Security.SecurityException)
            {
                // Do nothing - just fail silently.
            }

            if (!shouldProceed)
            {
                return false;
            }

            if (documentFragment != null)
            {
                // With track changes on, the fragment is rebuilt as insert revisions. If nothing
                // is left after that, the paste counts as done with no change.
                if (this.document.IsTrackChangesEnabled)
                {
                    documentFragment = documentFragment.CreateFragmentForInsert(this.document.CreateRevisionInfo());
                    if (documentFragment.IsEmpty)
                    {
                        return true;
                    }
                }

                // A single-line editor rejects fragments with a closed last paragraph, any
                // section, or more than one paragraph. A partial paste is never performed.
                if (!this.AcceptsReturn)
                {
                    if (documentFragment.IsLastParagraphClosed)
                    {
                        return false;
                    }

                    int paragraphsCount = 0;
                    foreach (DocumentElement element in documentFragment.DocumentElementsList)
                    {
                        if (element is Paragraph)
                        {
                            paragraphsCount++;
                        }
                        else if (element is Section)
                        {
                            return false;
                        }

                        if (paragraphsCount > 1)
                        {
                            return false;
                        }
                    }
                }

                return this.InsertFragmentInternal(documentFragment);
            }
            else if (!string.IsNullOrEmpty(text))
            {
                return this.InsertTextInternal(text, currentSpanStyle);
            }

            return true;
        }

        /// <summary>
        /// Moves the current document selection to the clipboard and removes it from the document.
        /// </summary>
        public void Cut()
        {
            // The public overload deletes only after a successful copy. A denied clipboard
            // therefore also skips the delete, so no content is lost.
            if (!this.Document.Selection.IsEmpty)
            {
                try
                {
                    if (this.Copy(null))
                    {
                        this.Delete(false);
                    }
                }
                catch (System.Security.SecurityException)
                {
                    // Avoids handling the exception right away and throwing it back to the user.
                }
            }
        }

        /// <summary>
        /// Moves the current document selection to the clipboard and removes it from the document.
        /// </summary>
        internal void Cut(KeyEventArgs originalEventArgs)
        {
            // Deletion only happens after a successful copy, so a failed clipboard write never
            // loses content.
            bool copied = this.Copy(originalEventArgs);
            if (copied)
            {
                this.Delete(true);
            }
        }

        /// <summary>
        /// Moves the selected document elements to another location.
        /// </summary>
        /// <param name="movePosition">The position where to move to.</param>
        /// <param name="deleteSelection">Determines whether to delete the selected document elements from their current position.</param>
        public void MoveSelection(DocumentPosition movePosition, bool deleteSelection)
        {
            if (!CommandHelper.CanExecuteMoveSelection(this.Document, movePosition))
            {
                return;
            }

            if (deleteSelection && !this.permissionChecker.HasEditingPermissions(true))
            {
                return;
            }

            // The target position is checked for insert permission apart from the delete check
            // above. A move needs both.
            if (!this.permissionChecker.HasEditingPermissions(false, new DocumentSelection(this.Document), movePosition))
            {
                return;
            }

            using (UndoGroupScope undoGroup = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_MoveSelectionCommand_Name")))
            {
                // A copy of the target is worked on, so the caller's position is only updated once
                // at the end.
                DocumentPosition unfrozenMoveToPosition = new DocumentPosition(movePosition);

                // The fragment is taken before the delete, since the delete removes the source.
                DocumentFragment movedSelection = this.Document.Selection.CopySelectedDocumentElements(true);

                if (deleteSelection)
                {
                    SelectionRange selectionRange = this.Document.Selection.Ranges.First;

                    bool transformParagraphPosition = false;
                    // Deleting the selection shifts content. A target before the selection is
                    // anchored to its box index, which stays valid. A target after it is anchored
                    // to the following formatting symbol, which moves with the remaining text.
                    if (movePosition < selectionRange.StartPosition)
                    {
                        unfrozenMoveToPosition.AnchorToCurrentBoxIndex();
                    }
                    else
                    {
                        unfrozenMoveToPosition.AnchorToNextFormattingSymbol();
                        transformParagraphPosition = true;
                    }

                    this.Delete(true);

                    if (transformParagraphPosition)
                    {
                        unfrozenMoveToPosition.RemoveAnchorFromNextFormattingSymbol();
                    }
                    else
                    {
                        unfrozenMoveToPosition.RestorePositionFromBoxIndex();
                    }
                }

                this.Document.Selection.Clear();
                this.Document.CaretPosition.MoveToPosition(unfrozenMoveToPosition);
                // The target is anchored again before inserting, so afterward it can be restored
                // to the start of the inserted content and used as the selection start.
                unfrozenMoveToPosition.AnchorToCurrentBoxIndex();

                if (this.IsTrackChangesEnabled)
                {
                    movedSelection = movedSelection.CreateFragmentForInsert(this.Document.CreateRevisionInfo());
                }

                if (!movedSelection.IsEmpty)
                {
                    this.InsertFragment(movedSelection);
                }

                unfrozenMoveToPosition.RestorePositionFromBoxIndex();
                this.Document.Selection.AddSelectionStart(unfrozenMoveToPosition);
                this.Document.Selection.AddSelectionEnd(this.Document.CaretPosition);
                // The caller's position is moved to the end of the inserted content.
                movePosition.MoveToPosition(this.Document.CaretPosition);
                SavePositionAndSelectionCommandContext commandContext = new SavePositionAndSelectionCommandContext(this.Document);
                DocumentCommands.SavePositionAndSelection.Execute(commandContext);
            }
        }

        /// <summary>
        /// Changes the content of the desired <see cref="Header"/> from the given <see cref="Section"/>.
        /// </summary>
        /// <param name="section">The <see cref="Section"/> for which to change the content of the given <see cref="HeaderFooterType"/> <see cref="Header"/>.</param>
        /// <param name="headerType">The <see cref="HeaderFooterType"/> <see cref="Header"/> which content to change.</param>
        /// <param name="header">The <see cref="Header"/> whose content to use.</param>
        public void ChangeSectionHeader(Section section, HeaderFooterType headerType, Header header)
        {
            using (UndoGroupScope undoGroup = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ChangeHeaderCommand_Name")))
            {
                ChangeSectionHeaderFooterCommandContext<Header> commandContext =
                    new ChangeSectionHeaderFooterCommandContext<Header>(this.Document, section, headerType, header);

                DocumentCommands.ChangeSectionHeader.Execute(commandContext);
            }
        }

        /// <summary>
        /// Changes the content of the desired <see cref="Footer"/> from the given <see cref="Section"/>.
        /// </summary>
        /// <param name="section">The <see cref="Section"/> for which to change the content of the given <see cref="HeaderFooterType"/> <see cref="Footer"/>.</param>
        /// <param name="footerType">The <see cref="HeaderFooterType"/> <see cref="Footer"/> which content to change.</param>
        /// <param name="footer">The <see cref="Footer"/> whose content to use.</param>
        public void ChangeSectionFooter(Section section, HeaderFooterType footerType, Footer footer)
        {
            using (UndoGroupScope undoGroup = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ChangeFooterCommand_Name")))
            {
                ChangeSectionHeaderFooterCommandContext<Footer> commandContext =
                    new ChangeSectionHeaderFooterCommandContext<Footer>(this.Document, section, footerType, footer);

                DocumentCommands.ChangeSectionFooter.Execute(commandContext);
            }
        }

        /// <summary>
        /// Changes the linked to previous status for the header which correponds to the given <see cref="HeaderFooterType"/>.
        /// </summary>
        /// <param name="section">The <see cref="Section"/> for which to modify the given <see cref="Header"/>.</param>
        /// <param name="headerType">The <see cref="HeaderFooterType"/> <see cref="Header"/> for which to modify the status.</param>
        /// <param name="value">The new linked to previous status.</param>
        public void ChangeSectionHeaderLinkToPrevious(Section section, HeaderFooterType headerType, bool value)
        {
            // The first section has nothing to link to. If the status is already the requested
            // value, no undo entry is created.
            if (section.PreviousSibling == null)
            {
                return;
            }

            if (section.IsHeaderLinkedToPrevious(headerType) == value)
            {
                return;
            }

            using (UndoGroupScope undoGroup = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_LinkHeaderCommand_Name")))
            {
                ChangeSectionHeaderFooterLinkToPreviousCommandContext<Header> commandContext =
                    new ChangeSectionHeaderFooterLinkToPreviousCommandContext<Header>(this.Document, section, headerType, value);

                DocumentCommands.ChangeSectionHeaderLinkToPrevious.Execute(commandContext);
            }
        }

        /// <summary>
        /// Changes the linked to previous status for the footer which correponds to the given <see cref="HeaderFooterType"/>.
        /// </summary>
        /// <param name="section">The <see cref="Section"/> for which to modify the given <see cref="Footer"/>.</param>
        /// <param name="footerType">The <see cref="HeaderFooterType"/> <see cref="Footer"/> for which to modify the status.</param>
        /// <param name="value">The new linked to previous status.</param>
        public void ChangeSectionFooterLinkToPrevious(Section section, HeaderFooterType footerType, bool value)
        {
            if (section.PreviousSibling == null)
            {
                return;
            }

            if (section.IsFooterLinkedToPrevious(footerType) == value)
            {
                return;
            }

            using (UndoGroupScope undoGroup = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_LinkFooterCommand_Name")))
            {
                ChangeSectionHeaderFooterLinkToPreviousCommandContext<Footer> commandContext =
                    new ChangeSectionHeaderFooterLinkToPreviousCommandContext<Footer>(this.Document, section, footerType, value);

                DocumentCommands.ChangeSectionFooterLinkToPrevious.Execute(commandContext);
            }
        }

        /// <summary>
        /// Changes the start indexes for the current list on all of its levels.
        /// </summary>
        /// <param name="indexesOnAllLevels">The starting indexes for the list levels.</param>
        internal bool ChangeListStyleStartingIndexes(int[] indexesOnAllLevels)
        {
            if (!this.permissionChecker.HasEditingPermissions(false))
            {
                return false;
            }

            bool canExecute;
            // An empty undo name merges this change into whichever group encloses it.
            using (UndoGroupScope undoGroup = new UndoGroupScope(this.Document, string.Empty))
            {
                ChangeListStyleStartingIndexesCommandContext commandContext =
                    new ChangeListStyleStartingIndexesCommandContext(this.Document, indexesOnAllLevels);
                canExecute = DocumentCommands.ChangeListStyleStartingIndexes.Execute(commandContext);
            }

            return canExecute;
        }

        /// <summary>
        /// Inserts a simple restart field.
        /// </summary>
        /// <returns>True if the operation was successful and false otherwise.</returns>
        public bool RestartListNumbering()
        {
            if (!this.permissionChecker.HasEditingPermissions(false))
            {
                return false;
            }

            bool canExecute;
            using (UndoGroupScope undoGroup = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_RestartNumberingCommand_Name")))
            {
                ListNumberingCommandContext commandContext =
                    new ListNumberingCommandContext(this.Document);
                canExecute = DocumentCommands.RestartListNumbering.Execute(commandContext);
            }

            return canExecute;
        }

        /// <summary>
        /// Inserts a simple continue field.
        /// </summary>
        /// <returns>True if the operation was successful and false otherwise.</returns>
        public bool ContinueListNumbering()
        {
            if (!this.permissionChecker.HasEditingPermissions(false))
            {
                return false;
            }

            bool canExecute;
            using (UndoGroupScope undoGroup = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ContinueNumberingCommand_Name")))
            {
                ListNumberingCommandContext commandContext =
                    new ListNumberingCommandContext(this.Document);
                canExecute = DocumentCommands.ContinueListNumbering.Execute(commandContext);
            }

            return canExecute;
        }

        /// <summary>
        /// Inserts a simple set field.
        /// </summary>
        /// <param name="numbersToSkip">The numbers that will be skipped after this field's paragraph.</param>
        /// <returns>True if the operation was successful and false otherwise.</returns>
        public bool SetListNumbering(int numbersToSkip)
        {
            if (!this.permissionChecker.HasEditingPermissions(false))
            {
                return false;
            }

            bool canExecute;
            using (UndoGroupScope undoGroup = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_SetNumberingValueCommand_Name")))
            {
                SetListNumberingCommandContext commandContext =
                    new SetListNumberingCommandContext(this.Document, numbersToSkip);
                canExecute = DocumentCommands.SetListNumbering.Execute(commandContext);
            }

            return canExecute;
        }

        /// <summary>
        /// Inserts the specified field.
        /// </summary>
        /// <param name="field">The field to insert.</param>
        /// <returns>True if the operation was successful and false otherwise.</returns>
        public bool InsertField(Field field)
        {
            return this.InsertField(field, this.FieldsDisplayMode);
        }

        /// <summary>
        /// Inserts the specified field.
        /// </summary>
        /// <param name="field">The field to insert.</param>
        /// <param name="displayMode">The display mode of the inserted field.</param>
        /// <returns>True if the operation was successful and false otherwise.</returns>
        public bool InsertField(Field field, FieldDisplayMode displayMode)
        {
            Guard.ThrowExceptionIfNull(field, "field");

            field.DisplayMode = displayMode;

            Span span = this.document.GetCurrentSpanStyle();
            return this.InsertFieldInternal(field, span);
        }

        /// <summary>
        /// Toggles the field's display mode between <see cref="FieldDisplayMode.Code"/> and the document's non-code display mode.
        /// </summary>
        /// <param name="fieldStart">The <see cref="FieldRangeStart"/> for which to toggle the display mode.</param>
        public void ToggleFieldCodes(FieldRangeStart fieldStart)
        {
            FieldDisplayMode displayMode;

            if (fieldStart.Field.DisplayMode == FieldDisplayMode.Code)
            {
                // When leaving code view, the field returns to the document's mode, unless that
                // mode is also Code. In that case DisplayName is used, so the toggle always
                // changes something.
                displayMode = fieldStart.Field.Document.FieldsDisplayMode;

                if (displayMode == FieldDisplayMode.Code)
                {
                    displayMode = FieldDisplayMode.DisplayName;
                }
            }
            else
            {
                displayMode = FieldDisplayMode.Code;
            }

            this.ChangeFieldDisplayMode(fieldStart, displayMode);
        }

        /// <summary>
        /// Changes the specified field display mode for the field that corresponds to a given field range start.
        /// </summary>
        /// <param name="fieldRangeStart">The <see cref="FieldRangeStart"/> for the field for which to change the display mode.</param>
        /// <param name="displayMode">The new display mode.</param>
        public void ChangeFieldDisplayMode(FieldRangeStart fieldRangeStart, FieldDisplayMode displayMode)
        {
            Guard.ThrowExceptionIfNull(fieldRangeStart, "fieldRangeStart");

            this.ChangeFieldDisplayModeInternal(fieldRangeStart, displayMode);
        }

        /// <summary>
        /// Updates the field that is represented by the given <see cref="FieldRangeStart"/>.
        /// </summary>
        /// <param name="fieldStart">The <see cref="FieldRangeStart"/> for the field for which to update the field.</param>
        public void UpdateField(FieldRangeStart fieldStart)
        {
            Guard.ThrowExceptionIfNull(fieldStart, "fieldStart");

            var displayMode = fieldStart.Field.DisplayMode;
            // Updating a field shown as code also switches it out of code view, with the same
            // fallback rule as ToggleFieldCodes.
            if (displayMode == FieldDisplayMode.Code)
            {
                if (this.FieldsDisplayMode != FieldDisplayMode.Code)
                {
                    displayMode = this.FieldsDisplayMode;
                }
                else
                {
                    displayMode = FieldDisplayMode.DisplayName;
                }
            }

            this.UpdateFieldInternal(fieldStart, displayMode);
        }

        /// <summary>
        /// Updates all fields in the document.
        /// </summary>
        public void UpdateAllFields()
        {
            this.UpdateAllFields(true);
        }

        /// <summary>
        /// Updates all fields in the document.
        /// </summary>
        public void UpdateAllFields(FieldDisplayMode displayMode)
        {
            using (UndoGroupScope undoGroup = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_UpdateAllFieldsCommand_Name")))
            {
                if (this.FieldsDisplayMode != displayMode)
                {
                    ChangeDocumentPropertyCommandContext<FieldDisplayMode> commandContext = new ChangeDocumentPropertyCommandContext<FieldDisplayMode>(this.Document, displayMode);

                    DocumentCommands.ChangeDocumentFieldsDisplayMode.Execute(commandContext);
                }

                // The document mode has already been set above, so fields take the document mode
                // rather than keeping their own.
                this.UpdateAllFields(false);
            }
        }

        /// <summary>
        /// Updates all fields in the document's headers and footers that have their update behavior set to OnShowing.
        /// </summary>
        internal void UpdateAllFieldsOnHeaderFooterShowing()
        {
            var fieldStarts = this.document.EnumerateChildrenOfType<FieldRangeStart>()
                .Where(fs => fs.Field.HeaderFooterUpdateBehavior == HeaderFooterFieldUpdateBehavior.OnShowing)
                .ToList();

            this.UpdateAllFieldsInternal(fieldStarts, true);
        }

        private void UpdateAllFields(bool preserveFieldsDispalyMode)
        {
            var fieldStarts = this.document.EnumerateChildrenOfType<FieldRangeStart>()
                .ToList();

            this.UpdateAllFieldsInternal(fieldStarts, preserveFieldsDispalyMode);
        }

        private void UpdateAllFieldsInternal(List<FieldRangeStart> fieldStarts, bool preserveFieldsDispalyMode)
        {
            if (fieldStarts.Count == 0)
            {
                return;
            }

            // Grouping the fields and caching pagination need measured layout.
            this.Document.EnsureDocumentMeasuredAndArranged();

            // Nested fields are dropped, presumably because updating the outer field regenerates
            // them. The list is reversed so edits run from the end of the document backward,
            // keeping earlier field positions valid.
            fieldStarts = this.ClearNestedFields(fieldStarts);

            fieldStarts.Reverse();

            // The caret is saved in a tracking position and restored once all updates are done.
            using (DocumentPosition caretPosition = new DocumentPosition(this.Document.CaretPosition, true))
            {
                using (UndoGroupScope undoGroup = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_UpdateAllFieldsCommand_Name")))
                {
                    var chunks = FieldsUpdateManager.GetUpdateGroupChunks(fieldStarts, this.Document.LayoutMode);

                    foreach (var chunk in chunks)
                    {
                        foreach (var fieldStart in chunk.Groups.SelectMany(group => group.FieldStarts))
                        {
                            // Page information is cached before any edit in the chunk, so
                            // page-dependent fields see values from before the update.
                            fieldStart.CachePaginationInformation();
                        }

                        // Chunks that do not need pagination are batched in one
                        // BeginUpdate/EndUpdate with a single layout pass afterward. Paginating
                        // chunks update field by field, so layout follows each edit.
                        if (!chunk.NeedsPagination)
                        {
                            this.Document.BeginUpdate();
                        }

                        foreach (var fieldStart in chunk.Groups.SelectMany(group => group.FieldStarts))
                        {
                            // When preserving, each field keeps its own mode. Otherwise all fields
                            // take the document mode.
                            var displayMode = preserveFieldsDispalyMode ? fieldStart.Field.DisplayMode : this.FieldsDisplayMode;
                            this.UpdateFieldInternal(fieldStart, displayMode);
                        }

                        if (!chunk.NeedsPagination)
                        {
                            this.Document.EndUpdate();
                            UpdateDocumentLayoutCommandContext updateLayoutContext = new UpdateDocumentLayoutCommandContext(this.Document, true, true);
                            DocumentCommands.UpdateDocumentLayout.Execute(updateLayoutContext);
                        }
                    }

                    this.Document.CaretPosition.MoveToPosition(caretPosition);
                    SavePositionAndSelectionCommandContext commandContext = new SavePositionAndSelectionCommandContext(this.Document);
                    DocumentCommands.SavePositionAndSelection.Execute(commandContext);
                }
            }
        }

        /// <summary>
        /// Changes the display mode of all fields in the document.
        /// </summary>
        /// <param name="displayMode">The display mode of the fields.</param>
        public void ChangeAllFieldsDisplayMode(FieldDisplayMode displayMode)
        {
            List<FieldRangeStart> fieldStarts = this.Document.EnumerateChildrenOfType<FieldRangeStart>().ToList();
            fieldStarts = this.ClearNestedFields(fieldStarts);

            fieldStarts.Reverse();

            using (UndoGroupScope undoGroup = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ChangeAllFieldsDisplayModeCommand_Name")))
            {
                if (this.FieldsDisplayMode != displayMode)
                {
                    ChangeDocumentPropertyCommandContext<FieldDisplayMode> commandContext = new ChangeDocumentPropertyCommandContext<FieldDisplayMode>(this.Document, displayMode);

                    DocumentCommands.ChangeDocumentFieldsDisplayMode.Execute(commandContext);
                }

                foreach (FieldRangeStart fieldStart in fieldStarts)
                {
                    this.ChangeFieldDisplayMode(fieldStart, this.FieldsDisplayMode);
                }
            }
        }

        /// <summary>
        /// Changes the style of all bibliographic references and bibliographies in the current document.
        /// If the document has bibliographic content, the display mode will be changed to show the result of the fields.
        /// </summary>
        /// <param name="newBibliographicStyle">The new bibliographic style.</param>
        public void ChangeBibliographicStyle(BibliographicReferenceStyleBase newBibliographicStyle)
        {
            List<FieldRangeStart> bibliographicFieldStarts = this.Document.EnumerateChildrenOfType<FieldRangeStart>().Where(fs => fs.Field is CitationField || fs.Field is BibliographyField).ToList();
            bool hasBibliographicContent = bibliographicFieldStarts.Count > 0;

            if (hasBibliographicContent)
            {
                bibliographicFieldStarts = this.ClearNestedFields(bibliographicFieldStarts);

                bibliographicFieldStarts.Reverse();
            }

            using (UndoGroupScope undoGroup = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ChangeBibliographicStyleCommand_Name")))
            {
                // The display mode is switched to Result only when citation or bibliography fields
                // exist, so the style change is visible.
                if (hasBibliographicContent && this.FieldsDisplayMode != FieldDisplayMode.Result)
                {
                    ChangeDocumentPropertyCommandContext<FieldDisplayMode> fieldDisplayMode = new ChangeDocumentPropertyCommandContext<FieldDisplayMode>(this.Document, FieldDisplayMode.Result);

                    DocumentCommands.ChangeDocumentFieldsDisplayMode.Execute(fieldDisplayMode);
                }

                // The style is registered under its key only once. An existing entry with the same
                // key is kept and not replaced.
                if (!this.Document.BibliographicStyles.ContainsKey(newBibliographicStyle.Key))
                {
                    this.Document.BibliographicStyles.Add(newBibliographicStyle.Key, newBibliographicStyle);
                }

                ChangeDocumentPropertyCommandContext<BibliographicReferenceStyleBase> commandContext = new ChangeDocumentPropertyCommandContext<BibliographicReferenceStyleBase>(this.Document, newBibliographicStyle);

                DocumentCommands.ChangeDocumentBibliographicStyle.Execute(commandContext);

                // Fields are updated after the new style is set, so they render with it.
                foreach (FieldRangeStart fieldStart in bibliographicFieldStarts)
                {
                    this.UpdateFieldInternal(fieldStart, FieldDisplayMode.Result);
                }
            }
        }
    }
}
