/*
 * Static helpers that editing commands call to read the selection or caret of a RadDocument. They
 * report which sections, paragraphs, tables, cells or inline a command affects, and whether span
 * styling, cell merge or unmerge, selection move or a section break may run. When the selection is
 * empty, most getters fall back to the element under the caret. CreateMergedCell builds the
 * combined cell once CanExecuteMergeCells has found a gap-free rectangle. SaveSelection and
 * RestoreSelection copy ranges into a separate DocumentSelection with anchored positions and back
 * again, so a selection can be put back after edits made in between.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;
namespace Telerik.Windows.Documents.Commands
{
    static class CommandHelper
    {
        /// <summary>
        /// Delegates straight to the document, with no caret fallback for an empty selection as the
        /// other getters have.
        /// </summary>
        public static IEnumerable<Section> GetSelectedSections(RadDocument document)
        {
            return document.GetSelectedSections();
        }
        public static IEnumerable<Paragraph> GetSelectedParagraphs(RadDocument document)
        {
            // With nothing selected, the caret's paragraph is returned as a one-element sequence,
            // so callers still get the paragraph being typed in.
            if (document.Selection.IsEmpty)
            {
                return Enumerable.Repeat(document.CaretPosition.GetCurrentParagraphBox().AssociatedParagraph, 1);
            }

            return document.Selection.GetSelectedParagraphs();
        }
        public static IEnumerable<Table> GetSelectedTables(RadDocument document)
        {
            // A set, because one table can be reached by several of the routes below (whole table,
            // row, cell, or text inside a cell) and must be reported once.
            HashSet<Table> selectedTables = new HashSet<Table>();
            // Text ranges (no selected element) are split into paragraph and table pieces so
            // tables inside a text selection appear as table ranges; element ranges are kept as
            // they are. This is a lazy query, so each later Where runs it again.
            IEnumerable<SelectionRange> selectionRanges = document.Selection.Ranges.SelectMany(r =>
            {
                return r.SelectedElement == null ? SelectionRangeCollection.SplitRangeToParagraphsAndTables(r, false) : new List<SelectionRange> { r };
            });

            IEnumerable<DocumentElement> selectedTableElements = selectionRanges.Where(r => r.SelectedElement is Table).Select(r => r.SelectedElement);

            foreach (var element in selectedTableElements)
            {
                selectedTables.Add((Table)element);
            }

            IEnumerable<DocumentElement> selectedTableRowElements = selectionRanges.Where(r => r.SelectedElement is TableRow).Select(r => r.SelectedElement);

            foreach (TableRow row in selectedTableRowElements)
            {
                selectedTables.Add(row.Table);
            }

            // Selected cells, or the caret's cell when nothing is selected, add the table of their
            // row.
            foreach (TableCell cell in GetSelectedTableCells(document))
            {
                selectedTables.Add(cell.Row.Table);
            }

            // For text ranges that start inside a cell, the box two levels above the cell box is
            // cast to Table, adding the table that holds the selected text.
            IEnumerable<Table> selectedTablesInsideSelectedTableCell =
                selectionRanges.Where(r => r.SelectedElement == null && r.StartPosition.GetCurrentTableCellBox() != null).
                Select(r => (Table)r.StartPosition.GetCurrentTableCellBox().Parent.Parent.AssociatedDocumentElement);

            foreach (var table in selectedTablesInsideSelectedTableCell)
            {
                selectedTables.Add(table);
            }

            // The set is copied into a list, so later changes to the set do not affect callers.
            return selectedTables.ToList();
        }
        public static IEnumerable<TableCell> GetSelectedTableCells(RadDocument document)
        {
            // With no selection, this returns the caret's cell, or an empty sequence when the
            // caret is outside any table.
            if (document.Selection.IsEmpty)
            {
                TableCellLayoutBox cellBox = document.CaretPosition.GetCurrentTableCellBox();

                if (cellBox != null)
                {
                    return Enumerable.Repeat(cellBox.AssociatedTableCell, 1);
                }

                return Enumerable.Empty<TableCell>();
            }

            // Ranges are run through the table/row-to-cell transform, and then only ranges whose
            // element is a TableCell are kept; text ranges are dropped.
            SelectionRangeCollection selectionRangeCollection =
                SelectionRangeCollection.GetTransfromedSelectionElementsFromTableOrTableRowToTableCell(document.Selection.Ranges);

            return selectionRangeCollection
                .Where(range => range.SelectedElement is TableCell)
                .Select(range => range.SelectedElement as TableCell);
        }
        /// <summary>
        /// With a selection this returns true. With none, it returns true at the end of an empty
        /// paragraph, false when the caret is exactly at the current word's start or end, and true
        /// otherwise.
        /// </summary>
        public static bool CanExecuteChangeSpanStyleCommand(RadDocument document)
        {
            if (document.Selection.IsEmpty)
            {
                DocumentPosition currentCaretPosition = document.CaretPosition;
                // Copies of the caret are moved, so the caret itself stays where it is.
                DocumentPosition wordStartPosition = new DocumentPosition(currentCaretPosition);
                wordStartPosition.MoveToCurrentWordStart();

                DocumentPosition wordEndPosition = new DocumentPosition(currentCaretPosition);
                wordEndPosition.MoveToCurrentWordEnd();

                DocumentPosition paragraphEndPosition = new DocumentPosition(currentCaretPosition);
                paragraphEndPosition.MoveToLastPositionInParagraph();

                // Checked first, so an empty paragraph with the caret at its last position returns
                // true before the word-boundary test can reject it.
                if (currentCaretPosition.GetCurrentParagraphBox().AssociatedParagraph.IsEmpty && currentCaretPosition == paragraphEndPosition)
                {
                    return true;
                }

                if (currentCaretPosition == wordStartPosition || currentCaretPosition == wordEndPosition)
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Merge is allowed only when every transformed range is a cell, all cells belong to one
        /// table, and together they fill their grid bounding rectangle with no holes.
        /// </summary>
        public static bool CanExecuteMergeCells(DocumentSelection selection)
        {
            if (selection.Ranges.Count == 0)
            {
                return false;
            }

            Table table = null;
            // Minimums start at int.MaxValue and maximums at 0, so the first cell sets the bounds.
            int firstRowGridIndex = int.MaxValue;
            int lastRowGridIndex = 0;
            int firstColumnGridIndex = int.MaxValue;
            int lastColumnGridIndex = 0;

            SelectionRangeCollection selectionRanges = SelectionRangeCollection.GetTransfromedSelectionElementsFromTableOrTableRowToTableCell(selection.Ranges);

            foreach (SelectionRange selectionRange in selectionRanges)
            {
                TableCell selectedCell = selectionRange.SelectedElement as TableCell;
                if (selectedCell == null)
                {
                    return false;
                }

                if (table == null)
                {
                    table = selectedCell.Row.Table;
                }
                else if (selectedCell.Row.Table != table)
                {
                    return false;
                }

                firstRowGridIndex = Math.Min(firstRowGridIndex, selectedCell.GridRowIndex);
                // Last indexes are inclusive: a cell at grid row 2 with RowSpan 2 covers rows 2 to
                // 3, so 2 + 2 - 1 = 3.
                lastRowGridIndex = Math.Max(lastRowGridIndex, selectedCell.GridRowIndex + selectedCell.RowSpan - 1);

                firstColumnGridIndex = Math.Min(firstColumnGridIndex, selectedCell.GridColumnIndex);
                lastColumnGridIndex = Math.Max(lastColumnGridIndex, selectedCell.GridColumnIndex + selectedCell.ColumnSpan - 1);
            }

            // The grid covers only the bounding box; rows 1 to 3 and columns 0 to 1 give a 3x2
            // array. Each cell below marks every slot it spans, shifted by the box origin.
            bool[,] isInSelection = new bool[lastRowGridIndex - firstRowGridIndex + 1, lastColumnGridIndex - firstColumnGridIndex + 1];

            foreach (SelectionRange selectionRange in selectionRanges)
            {
                TableCell selectedCell = (TableCell)selectionRange.SelectedElement;

                for (int i = selectedCell.GridRowIndex; i < selectedCell.GridRowIndex + selectedCell.RowSpan; i++)
                {
                    for (int j = selectedCell.GridColumnIndex; j < selectedCell.GridColumnIndex + selectedCell.ColumnSpan; j++)
                    {
                        isInSelection[i - firstRowGridIndex, j - firstColumnGridIndex] = true;
                    }
                }
            }

            // Any unmarked slot means a gap. For example, single cells at (0,0), (0,1) and (1,0)
            // give a 2x2 box where (1,1) stays false, so the merge is refused.
            foreach (bool singleIsInSelection in isInSelection)
            {
                if (!singleIsInSelection)
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// The merged cell takes its properties from the first cell in the list, so the list must
        /// not be empty. It gets the given spans and deep copies of the blocks of every cell, in
        /// list order.
        /// </summary>
        public static TableCell CreateMergedCell(int selectionRowSpan, int selectionColumnSpan, List<TableCell> selectedCells)
        {
            TableCell firstSelectedCell = selectedCells[0];
            TableCell mergedCell = new TableCell();
            mergedCell.CopyPropertiesFrom(firstSelectedCell);
            mergedCell.RowSpan = selectionRowSpan;
            mergedCell.ColumnSpan = selectionColumnSpan;

            foreach (TableCell selectedCell in selectedCells)
            {
                foreach (Block block in selectedCell.Blocks)
                {
                    mergedCell.Blocks.Add((Block)block.CreateDeepCopy());
                }

                // After each cell's blocks are appended, a trailing paragraph whose first inline
                // is an empty Span is removed, so empty cells add no blank paragraphs.
                var span = ((Paragraph)mergedCell.Blocks.Last).Inlines.First as Span;
                if (span != null && string.IsNullOrEmpty(span.Text))
                {
                    mergedCell.Blocks.Remove(mergedCell.Blocks.Last);
                }
            }

            // After copying, empty spans are cleaned, and the annotation range markers now inside
            // the merged cell are passed to PairAnnotationRanges.
            RadDocument.CleanBlockFormEmptySpans(mergedCell);

            RadDocument.PairAnnotationRanges(mergedCell.EnumerateChildrenOfType<AnnotationRangeMarkerBase>());

            return mergedCell;
        }

        /// <summary>
        /// The target is the caret's cell when nothing is selected, or the cell of a single cell
        /// range. It returns false for no cell, several ranges, or a cell whose column and row
        /// spans both equal the defaults.
        /// </summary>
        public static bool CanExecuteUnmergeTableCells(RadDocument document)
        {
            TableCell cell = null;

            if (document.Selection.IsEmpty && document.CaretPosition.IsPositionInsideTable)
            {
                cell = document.CaretPosition.GetCurrentTableCellBox().AssociatedTableCell;
            }
            else if (document.Selection.Ranges.Count == 1 && document.Selection.Ranges.First.RangeType == SelectionRangeType.TableCell)
            {
                cell = document.Selection.Ranges.First.SelectedElement as TableCell;
            }

            if (cell == null || (cell.ColumnSpan == DocumentDefaultSettings.CELL_COLUMN_SPAN && cell.RowSpan == DocumentDefaultSettings.CELL_ROW_SPAN))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Rejected when the target lies in another document, the first range is empty, or the
        /// target is inside the selection.
        /// </summary>
        public static bool CanExecuteMoveSelection(RadDocument document, DocumentPosition movePosition)
        {
            if (movePosition.DocumentBox.AssociatedDocument != document ||
                document.Selection.Ranges.First.StartPosition == document.Selection.Ranges.First.EndPosition ||
                document.Selection.ContainsPosition(movePosition))
            {
                return false;
            }

            // Several ranges may move only when they are whole rows of the table holding the first
            // range: a 4-row table with 4 row ranges passes, and 3 row ranges fail.
            if (document.Selection.Ranges.Count != 1)
            {
                TableLayoutBox table = document.Selection.Ranges.First.StartPosition.GetCurrentTableBox();
                if (table != null)
                {
                    if (document.Selection.Ranges.Count(range => range.SelectedElement is TableRow) == table.AssociatedTable.Rows.Count)
                    {
                        return true;
                    }
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// A section break is allowed only when the paragraph's box sits directly in a section box,
        /// so not inside a table cell, for example. With no paragraph box it returns true.
        /// </summary>
        public static bool CanExecuteInsertSectionBreak(DocumentPosition position)
        {
            ParagraphLayoutBox paragraphBox = position.GetCurrentParagraphBox();
            if (paragraphBox != null && !(paragraphBox.Parent is SectionLayoutBox))
            {
                return false;
            }

            return true;
        }

        public static Inline GetInlineFromCaretPositionOrSelection(RadDocument document)
        {
            InlineLayoutBox inlineBox = null;

            if (document.Selection.IsEmpty)
            {
                inlineBox = document.CaretPosition.GetCurrentInlineBox();
            }
            else
            {
                // With a selection, the inline is taken at the start of the last range, which is
                // its EndPosition when the range is reversed.
                SelectionRange range = document.Selection.Ranges.Last;

                if (range.IsReversed)
                {
                    inlineBox = range.EndPosition.GetCurrentInlineBox();
                }
                else
                {
                    inlineBox = range.StartPosition.GetCurrentInlineBox();
                }
            }

            if (inlineBox != null)
            {
                return inlineBox.AssociatedInline;
            }

            return null;
        }

        /// <summary>
        /// Returns null for an empty selection. RestoreSelection ignores null, so in that case the
        /// current selection is left untouched.
        /// </summary>
        public static DocumentSelection SaveSelection(RadDocument document)
        {
            DocumentSelection savedSelection = null;
            if (!document.Selection.IsEmpty)
            {
                savedSelection = new DocumentSelection(document);
                SaveSelection(document.Selection, savedSelection);
            }

            return savedSelection;
        }

        static void SaveSelection(DocumentSelection fromSelection, DocumentSelection toSelection)
        {
            CopySelection(fromSelection, toSelection, true);
        }

        public static void RestoreSelection(RadDocument document, DocumentSelection selection)
        {
            if (selection != null)
            {
                RestoreSelection(selection, document.Selection);
            }
        }

        static void RestoreSelection(DocumentSelection fromSelection, DocumentSelection toSelection)
        {
            CopySelection(fromSelection, toSelection, false);
        }

        /// <summary>
        /// anchorPositions true means saving: each new range, or its parent range, is anchored, and
        /// the copies are unsubscribed from document change events. False means restoring: source
        /// positions are restored before copying. Null does neither.
        /// </summary>
        static void CopySelection(DocumentSelection fromSelection, DocumentSelection toSelection, bool? anchorPositions)
        {
            // Source ranges are merged for the copy and split again at the end; BeginUpdate and
            // EndUpdate group the changes to the target.
            fromSelection.Ranges.MergeSelectionRanges();
            toSelection.BeginUpdate();
            toSelection.Clear();
            foreach (SelectionRange range in fromSelection.Ranges)
            {
                if (anchorPositions.HasValue && anchorPositions.Value == false)
                {
                    range.RestorePositions();
                }

                SelectionRange newRange = null;

                // Element ranges (table, row, cell) are copied whole. Text ranges are rebuilt from
                // start and end, keeping the last-paragraph-symbol flag, and the range just added
                // is taken as the copy.
                if (range.SelectedElement != null)
                {
                    newRange = range.CreateCopy();
                    toSelection.AddSelectionRange(newRange);
                }
                else
                {
                    toSelection.AddSelectionStart(range.StartPosition);
                    toSelection.AddSelectionEndInternal(range.EndPosition, false, range.IsLastParagraphSymbolSelected);
                    newRange = toSelection.Ranges.Last;
                }

                if (newRange != null && anchorPositions.HasValue && anchorPositions.Value)
                {
                    // A range that belongs to a parent range is anchored through that parent.
                    if (newRange.ParentRange == null)
                    {
                        newRange.AnchorPositions();
                    }
                    else
                    {
                        newRange.ParentRange.AnchorPositions();
                    }
                }
            }

            // This condition holds only when anchorPositions is true, that is, when saving.
            if (anchorPositions == true && anchorPositions.HasValue)
            {
                toSelection.Ranges.UnsubscribeFromDocumentChangeEvents();
            }

            toSelection.EndUpdate();

            fromSelection.Ranges.SplitSelectionRanges();
        }
    }
}
