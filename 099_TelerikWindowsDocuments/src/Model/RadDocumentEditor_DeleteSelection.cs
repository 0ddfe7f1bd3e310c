/*
 * Deletes the current selection of a document, either by recording the deletions as tracked
 * revisions or by removing the content outright. Both paths work on a copy of the selection ranges
 * sorted in descending order. They first split those ranges around annotation markers and remove
 * the annotation ranges chosen for deletion. Then they take each resulting range apart into
 * paragraph and table parts and process the parts in reversed order. Tables and rows go through
 * shared helpers that either remove them or flag their rows as deleted, using one RevisionInfo for
 * the whole call. The work runs inside undo group scopes, and the live selection is cleared at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Commands.Annotations;
using Telerik.Windows.Documents.Commands.Annotations.Comments;
using Telerik.Windows.Documents.Commands.Annotations.PositionMarkers;
using Telerik.Windows.Documents.Commands.Annotations.Revisions;
using Telerik.Windows.Documents.Commands.Annotations.Bookmarks;
using Telerik.Windows.Documents.Commands.HeadersFooters;
using Telerik.Windows.Documents.Commands.Styles.Paragraphs;
using Telerik.Windows.Documents.Commands.Tables;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents a document editor. It provides higher level methods for editing the document
    /// model than document manipulation through the DocumentCommands directly.
    /// </summary>
    public partial class RadDocumentEditor
    {
        #region Non-Public Methods

        /// <summary>
        /// Tracked-changes delete: text parts become delete revision ranges, and rows that were not
        /// inserted are flagged as deleted instead of being removed. Returns true once the loop
        /// finishes and the selection is cleared.
        /// </summary>
        bool DeleteSelectionTrackChanges(bool deletePrevious)
        {
            // This is read before the undo group below is opened, so it tells whether a caller had
            // already opened a group around this delete.
            bool shouldDeleteHistory = !this.History.IsInUndoGroup;

            using (UndoGroupScope documentHistoryUndoGroupScope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_DeleteCommand_Name")))
            {
                using (CommandExecutionScope scope = new CommandExecutionScope(this.document))
                {
                    if (shouldDeleteHistory)
                    {
                        // Position and selection are saved only for an outermost delete; a call
                        // made while an undo group is already open skips this.
                        DocumentCommands.SavePositionAndSelection.Execute(new SavePositionAndSelectionCommandContext(this.Document));
                    }

                    DocumentCommands.SaveParagraphStyle.Execute(new SaveParagraphStyleCommandContext(this.Document, true));
                    // The caret is moved to the start of the first range (deletePrevious) or to
                    // the end of the last range, and a position marker is inserted there. After
                    // the deletes, the caret sits at that spot, and the marker is removed below.
                    PositionMarker positionMarker = this.InsertPositionMarkerOnDeleteSelectionTrackChanges(deletePrevious);
                    // Work is done on a sorted copy, so changes to the document during the loop do
                    // not reshape the collection being iterated; the live selection is cleared at
                    // the end.
                    SelectionRangeCollection selectionRanges = this.Selection.Ranges.GetCopy().SortDescending();
                    // Splits the ranges at annotation markers that must survive, and deletes the
                    // annotation ranges flagged for removal before any content is touched.
                    selectionRanges = this.PreprocessAnnotationsTrackChanges(selectionRanges);
                    SelectionRangeCollection deleteSelectionRanges = this.GetDeleteSelectionRangesDependingOnDeletePrevious(selectionRanges, deletePrevious);
                    // One RevisionInfo is shared by every tracked deletion in this call.
                    // InsertDeleteRangesForTable passes it to RevisionInfo.ShouldMerge when it
                    // decides whether to join adjacent delete ranges.
                    RevisionInfo revisionInfo = this.Document.CreateRevisionInfo();

                    foreach (SelectionRange range in deleteSelectionRanges)
                    {
                        // Plain text ranges (no selected element) and cell ranges are split into
                        // paragraph and table parts. Whole-row and whole-table selections go to
                        // the else branch.
                        if (range.SelectedElement == null || range.SelectedElement is TableCell)
                        {
                            List<SelectionRange> parts = SelectionRangeCollection.SplitRangeToParagraphsAndTables(range, false);
                            parts.Reverse();

                            // This collects tables that still exist after DeleteTableInternal
                            // because at least one row was not an inserted row. Those rows are
                            // only flagged deleted, so the table needs a surrounding delete range.
                            // Tables whose rows are all inserted are removed outright and need
                            // none.
                            List<Table> tablesToInsertDeleteRange = new List<Table>();
                            foreach (SelectionRange tempRange in parts)
                            {
                                if (tempRange.SelectedElement != null)
                                {
                                    Table table = tempRange.SelectedElement as Table;
                                    if (table != null)
                                    {
                                        // All returns true for a table with no rows, so such a
                                        // table is treated like an all-inserted one and is not
                                        // collected.
                                        if (!table.Rows.All(row => row.IsInserted))
                                        {
                                            tablesToInsertDeleteRange.Add(table);
                                        }

                                        this.DeleteTableInternal(table, revisionInfo);
                                    }
                                }
                                else
                                {
                                    this.DeleteRangeWithTrackChanges(tempRange, revisionInfo);
                                }
                            }

                            // Delete ranges around tables are added only after every part of this
                            // range has been processed.
                            foreach (Table table in tablesToInsertDeleteRange)
                            {
                                this.InsertDeleteRangesForTable(table, revisionInfo);
                            }
                        }
                        else
                        {
                            // A selected element that is neither a row nor a table falls through
                            // both checks and is not deleted here.
                            TableRow row = range.SelectedElement as TableRow;
                            if (row != null)
                            {
                                this.DeleteTableRowInternal(row, revisionInfo);
                            }
                            else if (range.SelectedElement is Table)
                            {
                                Table table = range.SelectedElement as Table;
                                this.DeleteTableInternal(table, revisionInfo);
                            }
                        }
                    }

                    // The marker may have gone out with the deleted content; GetRootDocument
                    // returning null means it is no longer attached, and it is deleted only when
                    // still present.
                    if (positionMarker.GetRootDocument() != null)
                    {
                        DocumentCommands.DeletePositionMarker.Execute(new DeletePositionMarkerCommandContext(this.Document, positionMarker));
                    }

                    // When the caret is at offset 0 of its span and the previous inline box
                    // belongs to an annotation range start with SkipPositionAfter set, the caret
                    // steps back one position, before that start marker.
                    if (this.Document.CaretPosition.GetCurrentPositionInSpan() == 0)
                    {
                        InlineLayoutBox previousInlineBox = this.Document.CaretPosition.GetPreviousInlineBox();
                        if (previousInlineBox != null && previousInlineBox.AssociatedDocumentElement is AnnotationRangeStart)
                        {
                            AnnotationRangeStart start = (AnnotationRangeStart)previousInlineBox.AssociatedDocumentElement;
                            if (start.SkipPositionAfter)
                            {
                                this.Document.CaretPosition.MoveToPrevious();
                            }
                        }
                    }

                    this.Selection.Clear();
                    return true;
                }
            }
        }

        /// <summary>
        /// Picks where the caret and the position marker go. With deletePrevious set, this is the
        /// start of the first range; otherwise it is the end of the last range. Returns the marker
        /// element that was inserted.
        /// </summary>
        PositionMarker InsertPositionMarkerOnDeleteSelectionTrackChanges(bool deletePrevious)
        {
            DocumentPosition positionForMarker = null;
            if (deletePrevious)
            {
                positionForMarker = new DocumentPosition(this.Selection.Ranges.First.StartPosition, false);
                // At offset 0 right after a DeleteRangeEnd, the position moves back one step, so
                // the marker is not placed directly after an existing delete range.
                if (positionForMarker.GetCurrentPositionInSpan() == 0 && positionForMarker.GetPreviousInline() is DeleteRangeEnd)
                {
                    positionForMarker.MoveToPrevious();
                }
            }
            else
            {
                positionForMarker = new DocumentPosition(this.Selection.Ranges.Last.EndPosition, false);
            }

            // The insert command context carries only the document, so the caret is positioned
            // first.
            this.Document.CaretPosition.MoveToPosition(positionForMarker);
            InsertPositionMarkerCommandContext contextMarker = new InsertPositionMarkerCommandContext(this.Document);
            DocumentCommands.InsertPositionMarker.Execute(contextMarker);
            // InsertIndex, filled in by the command, is used to fetch the element that was just
            // inserted.
            PositionMarker markerElement = contextMarker.InsertIndex.GetElement<PositionMarker>(this.Document);

            return markerElement;
        }

        /// <summary>
        /// Each dictionary entry is an annotation range start paired with a flag. Flagged-true
        /// starts are deleted, and any start present in the dictionary does not split the
        /// selection. Deletion goes in descending hierarchical index order of each start's first
        /// layout box, so later annotations are removed before earlier ones.
        /// </summary>
        SelectionRangeCollection PreprocessAnnotationsTrackChanges(SelectionRangeCollection selectionRanges)
        {
            Dictionary<AnnotationRangeStart, bool> annotationRangesToSplitBy = GetAnnotationRangesToSplitByAndDeleteTrackChanges(this.Document, selectionRanges);
            selectionRanges = this.SplitSelectionRangesDependingOnAnnotationRangesTrackChanges(selectionRanges, annotationRangesToSplitBy);

            IEnumerable<AnnotationRangeStart> orderedRangesToDelete = annotationRangesToSplitBy
                .Where(c => c.Value)
                .OrderByDescending(c => HierarchicalIndex.GetHierarchicalIndexByBox(c.Key.FirstLayoutBox))
                .Select(c => c.Key);
            DeleteAnnotationRanges(orderedRangesToDelete);
            return selectionRanges;
        }

        /// <summary>
        /// Non-tracked delete: content, tables and rows are removed directly through document
        /// commands. It throws InvalidOperationException when document protection is respected and
        /// the ranges touch protected permission ranges; otherwise it returns true after clearing
        /// the selection.
        /// </summary>
        bool DeleteSelectionNoTrackChanges(bool deletePrevious)
        {
            DocumentSelection selection = this.Selection;
            SelectionRangeCollection selectionRanges = selection.Ranges.GetCopy().SortDescending();
            using (UndoGroupScope documentHistoryUndoGroupScope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_DeleteCommand_Name")))
            {
                DocumentCommands.SaveParagraphStyle.Execute(new SaveParagraphStyleCommandContext(this.Document, true));
                // Stays null when no annotation marker box lies in any range; in that case nothing
                // is split and no annotation is deleted.
                HashSet<AnnotationRangeStart> rangesToDelete = null;
                if (this.HasAnnotationRanges(selectionRanges))
                {
                    rangesToDelete = GetAnnotationRangesToDeleteAndSplitBy(selectionRanges);
                    selectionRanges = this.SplitSelectionRangesDependingOnAnnotationRanges(selectionRanges, rangesToDelete);
                }

                // The protection check runs after the ranges were split around annotations, on the
                // ranges that will actually be deleted; annotations are deleted only after it passes.
                if (this.RespectDocumentProtection && DocumentSelection.ContainsProtectedPermissionRanges(this.Document, selectionRanges))
                {
                    throw new InvalidOperationException("Selection contains uneditable ranges");
                }

                if (rangesToDelete != null)
                {
                    DeleteAnnotationRanges(rangesToDelete.OrderByDescending(c => HierarchicalIndex.GetHierarchicalIndexByBox(c.FirstLayoutBox)));
                }

                // The split adds parts from left to right within each range, so the collection is
                // sorted again before deletion.
                selectionRanges.SortDescending();

                SelectionRangeCollection deleteSelectionRanges = this.GetDeleteSelectionRangesDependingOnDeletePrevious(selectionRanges, deletePrevious);

                foreach (SelectionRange selectionRange in deleteSelectionRanges)
                {
                    if (selectionRange.SelectedElement == null || selectionRange.SelectedElement is TableCell)
                    {
                        // Header and footer links are fixed while the sections spanned by the
                        // range still exist, before their content is merged away.
                        this.UnlinkHeadersFootersWhichSourceWillBeDeleted(selectionRange);

                        List<SelectionRange> parts = SelectionRangeCollection.SplitRangeToParagraphsAndTables(selectionRange, true);
                        parts.Reverse();
                        foreach (SelectionRange part in parts)
                        {
                            if (part.SelectedElement != null)
                            {
                                if (part.SelectedElement is Table)
                                {
                                    DeleteTableCommandContext contextTable = new DeleteTableCommandContext(this.Document, (Table)part.SelectedElement);
                                    DocumentCommands.DeleteTable.Execute(contextTable);
                                }
                            }
                            else
                            {
                                // Both contexts are built from the same part before either command
                                // runs. A successful section merge is followed by a paragraph
                                // merge. If the section merge fails, the paragraph merge is tried,
                                // and if it also fails, the part is deleted with DeleteRange.
                                MergeSectionsCommandContext contextSections = new MergeSectionsCommandContext(this.Document, part);
                                MergeParagraphsCommandContext contextParagraphs = new MergeParagraphsCommandContext(this.Document, part);

                                if (DocumentCommands.MergeSections.Execute(contextSections))
                                {
                                    DocumentCommands.MergeParagraphs.Execute(contextParagraphs);
                                }
                                else if (!DocumentCommands.MergeParagraphs.Execute(contextParagraphs))
                                {
                                    DeleteRangeCommandContext context = new DeleteRangeCommandContext(this.Document, part);
                                    DocumentCommands.DeleteRange.Execute(context);

                                    // After DeleteRange, one more position is deleted, from the
                                    // part's end to the next position. This happens when the
                                    // command reports that the end should move forward, or when
                                    // the part is empty but selects the last paragraph symbol. The
                                    // extra delete is skipped if the next position lies inside a
                                    // table.
                                    if (context.ShouldEndPositionOfSelectionRangeMoveToNext || (part.StartPosition == part.EndPosition && part.IsLastParagraphSymbolSelected))
                                    {
                                        SelectionRange range = new SelectionRange();
                                        range.StartPosition = new DocumentPosition(part.EndPosition, false);
                                        range.EndPosition = new DocumentPosition(part.EndPosition, false);
                                        range.EndPosition.MoveToNext();
                                        if (!range.EndPosition.IsPositionInsideTable)
                                        {
                                            DeleteRangeCommandContext nextRangeContext = new DeleteRangeCommandContext(this.Document, range);
                                            DocumentCommands.DeleteRange.Execute(nextRangeContext);
                                        }

                                        // Temporary ranges are unsubscribed once used; each split
                                        // part is unsubscribed as well after it is processed.
                                        range.UnsubscribeFromEvents();
                                    }
                                }
                            }

                            part.UnsubscribeFromEvents();
                        }
                    }
                    else
                    {
                        TableRow row = selectionRange.SelectedElement as TableRow;
                        if (row != null)
                        {
                            // A selected row is removed as a row, or as the whole table when it is
                            // the table's only row.
                            this.ExecuteDeleteRowOrTableCommand(row);
                        }
                        else if (selectionRange.SelectedElement is Table)
                        {
                            DeleteTableCommandContext contextTable = new DeleteTableCommandContext(this.Document, (Table)selectionRange.SelectedElement);
                            DocumentCommands.DeleteTable.Execute(contextTable);
                        }
                    }
                }

                this.Selection.Clear();
                return true;
            }
        }

        /// <summary>
        /// Gets the delete selection ranges depending on <paramref name="deletePrevious"/>.
        /// </summary>
        SelectionRangeCollection GetDeleteSelectionRangesDependingOnDeletePrevious(SelectionRangeCollection selectionRanges, bool deletePrevious)
        {
            SelectionRangeCollection deleteSelectionRanges;
            // With deletePrevious false, the ranges go through SelectionRangeCollection's table
            // and table-row to cell transform. With deletePrevious true, the sorted ranges are
            // used as they are.
            if (!deletePrevious)
            {
                deleteSelectionRanges =
                    SelectionRangeCollection.GetTransfromedSelectionElementsFromTableOrTableRowToTableCell(selectionRanges);
            }
            else
            {
                deleteSelectionRanges = selectionRanges;
            }

            return deleteSelectionRanges;
        }

        /// <summary>
        /// When a range spans several sections, the header and footer links of the last affected
        /// section are changed for each HeaderFooterType whose source section lies in [first,
        /// last). Example: sections with ChildIndex 2 to 4, where section 4 takes its header from
        /// section 3: 2 &lt;= 3 &lt; 4, so the link command runs for section 4. A source of section
        /// 1 or of section 4 itself leaves it unchanged.
        /// </summary>
        void UnlinkHeadersFootersWhichSourceWillBeDeleted(SelectionRange range)
        {
            Section lastAffectedSection = range.EndPosition.GetCurrentSectionBox().AssociatedSection;
            Section firstAffectedSection = range.StartPosition.GetCurrentSectionBox().AssociatedSection;
            if (firstAffectedSection != lastAffectedSection)
            {
                foreach (HeaderFooterType type in Enum.GetValues(typeof(HeaderFooterType)))
                {
                    Section sourceSection = lastAffectedSection.GetHeaderSourceSection(type);
                    if (firstAffectedSection.ChildIndex <= sourceSection.ChildIndex && sourceSection.ChildIndex < lastAffectedSection.ChildIndex)
                    {
                        ChangeSectionHeaderFooterLinkToPreviousCommandContext<Header> context = new ChangeSectionHeaderFooterLinkToPreviousCommandContext<Header>(this.Document, lastAffectedSection, type);
                        DocumentCommands.ChangeSectionHeaderLinkToPrevious.Execute(context);
                    }

                    Section footerSourceSection = lastAffectedSection.GetFooterSourceSection(type);
                    if (firstAffectedSection.ChildIndex <= footerSourceSection.ChildIndex && footerSourceSection.ChildIndex < lastAffectedSection.ChildIndex)
                    {
                        ChangeSectionHeaderFooterLinkToPreviousCommandContext<Footer> context = new ChangeSectionHeaderFooterLinkToPreviousCommandContext<Footer>(this.Document, lastAffectedSection, type);
                        DocumentCommands.ChangeSectionFooterLinkToPrevious.Execute(context);
                    }
                }
            }
        }

        /// <summary>
        /// Tracked mode: a table whose rows are all inserted is deleted outright. Otherwise each
        /// row goes through DeleteTableRowInternal, from the last row to the first. Rows are copied
        /// to an array first because inserted rows are removed from the collection during the loop.
        /// Without tracking, the table is simply deleted.
        /// </summary>
        void DeleteTableInternal(Table table, RevisionInfo revisionInfo)
        {
            using (UndoGroupScope documentHistoryUndoGroupScoper = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_DeleteTableCommand_Name")))
            {
                if (this.IsTrackChangesEnabled)
                {
                    bool tableDeletedWithTracking = table.Rows.All(row => row.IsInserted);
                    if (tableDeletedWithTracking)
                    {
                        DeleteTableCommandContext context = new DeleteTableCommandContext(this.Document, table);
                        DocumentCommands.DeleteTable.Execute(context);
                    }
                    else
                    {
                        foreach (TableRow row in table.Rows.ToArray().Reverse())
                        {
                            DeleteTableRowInternal(row, revisionInfo);
                        }
                    }
                }
                else
                {
                    DeleteTableCommandContext contextTable = new DeleteTableCommandContext(this.Document, table);
                    DocumentCommands.DeleteTable.Execute(contextTable);
                }
            }
        }

        /// <summary>
        /// Tracked mode: an inserted row is removed outright. For any other row, each cell's
        /// content is selected and deleted through DeleteSelection(false), replacing the current
        /// selection, and the row is then given revision info flagged IsDeleted. A cell whose start
        /// and end positions coincide is skipped.
        /// </summary>
        void DeleteTableRowInternal(TableRow row, RevisionInfo revisionInfo)
        {
            using (UndoGroupScope documentHistoryUndoGroupScoper = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_DeleteTableRowCommand_Name")))
            {
                if (this.IsTrackChangesEnabled)
                {
                    if (row.IsInserted)
                    {
                        this.ExecuteDeleteRowOrTableCommand(row);
                    }
                    else
                    {
                        foreach (TableCell cell in row.Cells)
                        {
                            this.Selection.Clear();
                            DocumentPosition cellStart = new DocumentPosition(this.Document);
                            cellStart.MoveToStartOfDocumentElement(cell);
                            this.Selection.AddSelectionStart(cellStart);
                            cellStart.MoveToEndOfDocumentElement(cell);
                            this.Selection.AddSelectionEnd(cellStart);
                            if (!this.Selection.IsEmpty && this.Selection.Ranges.First != null && this.Selection.Ranges.First.StartPosition != this.Selection.Ranges.First.EndPosition)
                            {
                                this.DeleteSelection(false);
                            }
                        }

                        // The row's revision info is built from the shared revisionInfo and
                        // flagged as deleted.
                        DocumentElementRevisionInfo revisionInfoCopy = new DocumentElementRevisionInfo(revisionInfo)
                        {
                            IsDeleted = true
                        };
                        ChangeTableRowRevisionInfoCommandContext context = new ChangeTableRowRevisionInfoCommandContext(this.Document, row, revisionInfoCopy);
                        DocumentCommands.ChangeTableRowRevisionInfo.Execute(context);
                    }
                }
                else
                {
                    this.ExecuteDeleteRowOrTableCommand(row);
                }
            }
        }

        /// <summary>
        /// A table's only row is removed together with the whole table; with Rows.Count 1,
        /// DeleteTable runs instead of DeleteTableRow.
        /// </summary>
        void ExecuteDeleteRowOrTableCommand(TableRow row)
        {
            if (row.Table.Rows.Count == 1)
            {
                DeleteTableCommandContext contextTable = new DeleteTableCommandContext(this.Document, row.Table);
                DocumentCommands.DeleteTable.Execute(contextTable);
            }
            else
            {
                DeleteTableRowCommandContext contextRow = new DeleteTableRowCommandContext(this.Document, row);
                DocumentCommands.DeleteTableRow.Execute(contextRow);
            }
        }

        /// <summary>
        /// Wraps a table in a delete revision range that runs from one position before the table to
        /// one position after it. It does nothing when the inline at the start position is already
        /// inside a delete range. Afterwards, the new range is merged with an adjacent delete range
        /// on either side when RevisionInfo.ShouldMerge allows it.
        /// </summary>
        void InsertDeleteRangesForTable(Table table, RevisionInfo revisionInfo)
        {
            DocumentPosition startPosition = new DocumentPosition(this.Document, true);
            startPosition.MoveToStartOfDocumentElement(table);
            startPosition.MoveToPrevious();

            DocumentPosition endPosition = new DocumentPosition(this.Document, true);
            endPosition.MoveToEndOfDocumentElement(table);
            endPosition.MoveToNext();

            bool isInAnnotationDeleteRange = this.Document.IsInAnnotationRange<DeleteRangeStart>(startPosition.GetCurrentInline());
            if (isInAnnotationDeleteRange)
            {
                return;
            }

            InsertRevisionRangeCommandContext deleteRangeInsertContext = new InsertRevisionRangeCommandContext(this.Document, startPosition, endPosition, revisionInfo);
            DocumentCommands.InsertDeleteRevisionRange.Execute(deleteRangeInsertContext);

            // Steps back once more to check whether a DeleteRangeEnd sits directly before the
            // newly inserted range.
            startPosition.MoveToPrevious();
            if (startPosition.GetPreviousInline() is DeleteRangeEnd deleteRangeEnd && RevisionInfo.ShouldMerge(deleteRangeEnd.RevisionInfo, revisionInfo))
            {
                MergeRevisionRangesCommandContext mergeContext = new MergeRevisionRangesCommandContext(this.Document, startPosition);
                DocumentCommands.MergeRevisionRanges.Execute(mergeContext);
            }

            if (endPosition.GetCurrentInline() is DeleteRangeStart deleteRangeStart && RevisionInfo.ShouldMerge(deleteRangeStart.RevisionInfo, revisionInfo))
            {
                MergeRevisionRangesCommandContext mergeContext2 = new MergeRevisionRangesCommandContext(this.Document, endPosition);
                DocumentCommands.MergeRevisionRanges.Execute(mergeContext2);
            }
        }

        /// <summary>
        /// Returns true on the first annotation marker box found in any range; the loop variable is
        /// only a presence check.
        /// </summary>
        bool HasAnnotationRanges(SelectionRangeCollection selectionRanges)
        {
            foreach (SelectionRange range in selectionRanges)
            {
                foreach (AnnotationMarkerLayoutBox _ in DocumentSelection.GetSelectedBoxesInRange<AnnotationMarkerLayoutBox>(range))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Bookmarks and comments are removed through their own commands, and other annotation
        /// ranges through the generic one. Callers pass starts in descending hierarchical order.
        /// </summary>
        void DeleteAnnotationRanges(IEnumerable<AnnotationRangeStart> startAnnotationRanges)
        {
            foreach (AnnotationRangeStart startAnnotation in startAnnotationRanges)
            {
                if (startAnnotation is BookmarkRangeStart)
                {
                    DocumentCommands.DeleteBookmark.Execute(new DeleteBookmarkCommandContext(this.Document, (BookmarkRangeStart)startAnnotation));
                }
                else if (startAnnotation is CommentRangeStart)
                {
                    DocumentCommands.DeleteComment.Execute(new DeleteCommentCommandContext(this.Document, (CommentRangeStart)startAnnotation));
                }
                else
                {
                    DocumentCommands.DeleteAnnotationRange.Execute(new DeleteAnnotationRangeCommandContext(this.Document, startAnnotation));
                }
            }
        }

        /// <summary>
        /// Cuts each range at the markers of annotations that are kept, leaving the markers out of
        /// every part. Example: "ab[cd]ef" with a bookmark kept around cd gives the parts "ab",
        /// "cd" and "ef". Markers of annotations in rangesToDelete do not cut the range. A part is
        /// added only when its start is before its end.
        /// </summary>
        SelectionRangeCollection SplitSelectionRangesDependingOnAnnotationRanges(SelectionRangeCollection selectionRanges, HashSet<AnnotationRangeStart> rangesToDelete)
        {
            SelectionRangeCollection selection = new SelectionRangeCollection();

            foreach (SelectionRange range in selectionRanges)
            {
                DocumentPosition prevPosition = range.StartPosition;
                foreach (AnnotationMarkerLayoutBox annotationMarker in DocumentSelection.GetSelectedBoxesInRange<AnnotationMarkerLayoutBox>(range))
                {
                    AnnotationMarkerBase annotationMarkerModel = annotationMarker.AssociatedAnnotationMarker;
                    AnnotationRangeStart start = annotationMarkerModel as AnnotationRangeStart;
                    // An end marker is mapped to its start, so both ends of an annotation are
                    // checked against the same set entry.
                    if (start == null && annotationMarkerModel is AnnotationRangeEnd)
                    {
                        start = ((AnnotationRangeEnd)annotationMarkerModel).Start;
                    }

                    if (start != null)
                    {
                        // A marker exactly at the current start is stepped over rather than cut
                        // at. If the next inline is the same annotation's end, as with an empty
                        // annotation, that end is stepped over too.
                        if (prevPosition.GetCurrentInlineBox() == annotationMarker)
                        {
                            prevPosition.MoveToNext();
                            if (prevPosition.GetCurrentInline() == start.End)
                            {
                                prevPosition.MoveToNext();
                            }
                        }
                        else if (!rangesToDelete.Contains(start))
                        {
                            DocumentPosition positionBeforeMarker = new DocumentPosition(prevPosition, true);
                            DocumentPosition positionAfterMarker = new DocumentPosition(prevPosition, true);
                            positionAfterMarker.MoveToInline(annotationMarker, 0);
                            if (positionBeforeMarker < positionAfterMarker)
                            {
                                SelectionRange newRange = SelectionRange.CreateRangePart(positionBeforeMarker, positionAfterMarker, range);
                                selection.AddSelectionRange(newRange);
                            }

                            prevPosition = new DocumentPosition(positionAfterMarker);
                            prevPosition.MoveToNext();
                        }
                    }
                }

                // The tail part from the last cut to the range end is added only if it is not
                // empty.
                DocumentPosition prevPositionNoRev = new DocumentPosition(prevPosition, true);
                DocumentPosition endPositionNoRev = new DocumentPosition(range.EndPosition, true);
                if (prevPositionNoRev < endPositionNoRev)
                {
                    SelectionRange newRange = SelectionRange.CreateRangePart(prevPositionNoRev, endPositionNoRev, range);
                    selection.AddSelectionRange(newRange);
                }
            }

            return selection;
        }

        /// <summary>
        /// Tracked variant of the split. Revision range markers never cut or get skipped, and
        /// annotations present in the dictionary do not cut. A marker at the current position is
        /// stepped over only when its annotation is not a revision range and is either absent from
        /// the dictionary or flagged for deletion.
        /// </summary>
        SelectionRangeCollection SplitSelectionRangesDependingOnAnnotationRangesTrackChanges(SelectionRangeCollection selectionRanges, Dictionary<AnnotationRangeStart, bool> annotationRangesToSplitBy)
        {
            SelectionRangeCollection selection = new SelectionRangeCollection();
            DocumentPosition currentPosition;
            DocumentPosition prevPosition = null;
            DocumentPosition currentPositionForSplit = null;

            foreach (SelectionRange range in selectionRanges)
            {
                currentPosition = range.StartPosition;

                foreach (AnnotationMarkerLayoutBox annotationMarker in DocumentSelection.GetSelectedBoxesInRange<AnnotationMarkerLayoutBox>(range))
                {
                    AnnotationMarkerBase annotationMarkerModel = annotationMarker.AssociatedAnnotationMarker;
                    AnnotationRangeStart start = annotationMarkerModel as AnnotationRangeStart;
                    if (annotationMarkerModel is AnnotationRangeEnd)
                    {
                        start = ((AnnotationRangeEnd)annotationMarkerModel).Start;
                    }

                    if (start != null)
                    {
                        if (currentPosition.GetCurrentInlineBox() == annotationMarker)
                        {
                            if (!(start is RevisionRangeStart) && (!annotationRangesToSplitBy.ContainsKey(start) || annotationRangesToSplitBy[start]))
                            {
                                currentPosition.MoveToNext();
                                if (currentPosition.GetCurrentInline() == start.End)
                                {
                                    currentPosition.MoveToNext();
                                }
                            }
                        }
                        else if (!(start is RevisionRangeStart) && !annotationRangesToSplitBy.Keys.Contains(start))
                        {
                            prevPosition = new DocumentPosition(currentPosition, true);
                            currentPositionForSplit = new DocumentPosition(currentPosition, true);
                            currentPositionForSplit.MoveToInline(annotationMarker, 0);

                            if (prevPosition < currentPositionForSplit)
                            {
                                SelectionRange newRange = SelectionRange.CreateRangePart(prevPosition, currentPositionForSplit, range);
                                selection.AddSelectionRange(newRange);
                            }

                            currentPosition = new DocumentPosition(currentPositionForSplit);
                            currentPosition.MoveToNext();
                        }
                    }
                }

                // The positions declared outside the loop are rebuilt here for the tail part of
                // the current range.
                prevPosition = new DocumentPosition(currentPosition, true);
                currentPositionForSplit = new DocumentPosition(range.EndPosition, true);

                // Because && binds tighter than ||, an empty tail is still added when the range
                // selects the last paragraph symbol, so that symbol reaches the delete loop.
                if (prevPosition < currentPositionForSplit || prevPosition == currentPositionForSplit && range.IsLastParagraphSymbolSelected)
                {
                    SelectionRange newRange = SelectionRange.CreateRangePart(prevPosition, currentPositionForSplit, range);
                    selection.AddSelectionRange(newRange);
                }
            }

            return selection;
        }
        #endregion
    }
}
