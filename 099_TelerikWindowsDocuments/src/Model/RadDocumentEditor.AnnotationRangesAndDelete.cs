/*
 * Implements annotation range insertion, splitting and deletion, Delete and Backspace key
 * emulation, and table and code block removal for the document editor. Most public entry points
 * first ask the permission checker and quietly return (or return false) when editing is not
 * allowed, then run the matching document command inside an UndoGroupScope labelled with a
 * localized command name. Delete routes a keystroke to one of three paths: deleting the current
 * selection, a single-step deletion without track changes, or a single-step deletion with track
 * changes. The single-step paths first let annotation markers (and, without track changes,
 * floating blocks and field markers) redirect the keystroke, often by selecting something and
 * returning false instead of deleting. They bracket their work with SavePositionAndSelection
 * commands.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Commands.Annotations;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.UI;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Exposes methods that should be used for document editing operations including track changes operations.
    /// </summary>
    public partial class RadDocumentEditor : IDocumentEditor, ITextInputCommandsHandler
    {
        /// <summary>
        /// Selects the revision's annotation range in a new selection over its root document and
        /// splits every selected range into paragraph and table pieces. It then returns all rows of
        /// each piece whose element is a Table. Paragraph pieces contribute nothing, so a range
        /// without tables yields an empty sequence.
        /// </summary>
        private IEnumerable<TableRow> GetTableRowsInRange(RevisionRangeStart revisionRangeStart)
        {
            DocumentSelection selection = new DocumentSelection(revisionRangeStart.GetRootDocument());
            selection.SelectAnnotationRange(revisionRangeStart);
            // The query is deferred: splitting and row collection run when the caller enumerates
            // the result, so rows are read from the tables at that time, and each enumeration
            // repeats the work.
            IEnumerable<TableRow> tableRowsToDelete = selection.Ranges
                .SelectMany(r => SelectionRangeCollection.SplitRangeToParagraphsAndTables(r))
                .Where(r => r.SelectedElement is Table)
                .Select(r => (Table)r.SelectedElement)
                .SelectMany(t => t.Rows);

            return tableRowsToDelete;
        }

        /// <summary>
        /// Collects, in document order, every inline of type T met while stepping one inline at a
        /// time from the position of the given start marker toward the position of its end marker.
        /// Inlines of other types, including revisions of other kinds, are passed over.
        /// </summary>
        private IEnumerable<T> GetNestedRevisionsOfType<T>(RevisionRangeStart revisionRangeStart) where T : RevisionRangeStart
        {
            List<T> nestedRevisions = new List<T>();
            RadDocument document = revisionRangeStart.GetRootDocument();

            DocumentPosition position = new DocumentPosition(document);
            position.MoveToInline(revisionRangeStart);

            DocumentPosition endPosition = new DocumentPosition(document);
            endPosition.MoveToInline(revisionRangeStart.End);

            // The strict comparison stops as soon as the walk reaches the end marker's position,
            // so anything at or after it is excluded; if the start position is not before the end
            // position, the loop does not run and the list is empty.
            while (position < endPosition)
            {
                // The as-cast yields null for inlines that are not T, and those are skipped.
                T revision = position.GetCurrentInline() as T;
                if (revision != null)
                {
                    nestedRevisions.Add(revision);
                }

                position.MoveToNextInline();
            }

            return nestedRevisions;
        }

        /// <summary>
        /// Inserts an <see cref="AnnotationRangeStart"/> and <see cref="AnnotationRangeEnd"/> to the current selection. Ranges of type <see cref="AllowEditingRangeStart"/>, <see cref="CodeAnnotationRangeStart"/>
        /// and <see cref="SpellingErrorRangeStart"/> could not be inserted via this method.
        /// </summary>
        public void InsertAnnotationRange(AnnotationRangeStart rangeStart, AnnotationRangeEnd rangeEnd)
        {
            // Without a selection both positions sit at the caret, giving a zero-length range;
            // otherwise they bound the last selection range or its parent.
            DocumentPosition selectionStart;
            DocumentPosition selectionEnd;
            this.GetAnnotationStartEndPosition(out selectionStart, out selectionEnd);
            // When editing is not allowed for that span, the method returns without inserting
            // anything and without opening an undo group.
            if (!this.permissionChecker.HasEditingPermissions(false, selectionStart, selectionEnd))
            {
                return;
            }

            // The insertion command runs inside one undo group named by the localized text, so the
            // insert is recorded under that name as one undo step.
            using (UndoGroupScope ugs = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertCustomAnnotationRangeCommand_Name")))
            {
                InsertAnnotationRangeCommandContext context = new InsertAnnotationRangeCommandContext(this.Document, selectionStart, selectionEnd, rangeStart, rangeEnd);
                DocumentCommands.InsertAnnotationRange.Execute(context);
            }
        }

        /// <summary>
        /// Splits the given annotation range at the document's caret position.
        /// </summary>
        public void SplitAnnotationRange(AnnotationRangeStart rangeStart)
        {
            // Uses the caret as the split point; the overload performs the permission check and
            // undo grouping.
            this.SplitAnnotationRange(rangeStart, this.Document.CaretPosition);
        }

        /// <summary>
        /// Splits the given annotation range at the given position.
        /// </summary>
        public void SplitAnnotationRange(AnnotationRangeStart rangeStart, DocumentPosition position)
        {
            // Permission is checked for the annotation range itself rather than for a selection;
            // without it, the split is skipped and nothing is reported to the caller.
            if (!this.permissionChecker.HasEditingPermissionsForAnnotationRange(rangeStart, false))
            {
                return;
            }

            using (UndoGroupScope ugs = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_SplitAnnotationRangeCommand_Name")))
            {
                SplitAnnotationRangeCommandContext<AnnotationRangeStart> context = new SplitAnnotationRangeCommandContext<AnnotationRangeStart>(this.Document, rangeStart, position);
                DocumentCommands.SplitAnnotationRange.Execute(context);
            }
        }

        /// <summary>
        /// Deletes the given annotation range (range start and range end).
        /// </summary>
        public void DeleteAnnotationRange(AnnotationRangeStart rangeStart)
        {
            // Permission is checked on the range; when it is refused, the markers stay in place
            // and nothing is recorded for undo.
            if (!this.permissionChecker.HasEditingPermissionsForAnnotationRange(rangeStart, false))
            {
                return;
            }

            using (UndoGroupScope ugs = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_DeletePermissionRangeCommand_Name")))
            {
                DeleteAnnotationRangeCommandContext context = new DeleteAnnotationRangeCommandContext(this.Document, rangeStart);
                DocumentCommands.DeleteAnnotationRange.Execute(context);
            }
        }

        /// <summary>
        /// Computes the span that an inserted annotation range will cover. Only the last selection
        /// range is used, so earlier ranges of a multi-range selection are ignored; if that range
        /// has a parent range, the parent's bounds are taken instead.
        /// </summary>
        private void GetAnnotationStartEndPosition(out DocumentPosition startPosition, out DocumentPosition endPosition)
        {
            // Out parameters must be assigned on every path; both are overwritten below.
            startPosition = null;
            endPosition = null;
            if (this.Selection.IsEmpty)
            {
                // With an empty selection, start and end are both built from the caret, so the
                // annotation is inserted as an empty range at the caret.
                startPosition = new DocumentPosition(this.CaretPosition, true);
                endPosition = new DocumentPosition(this.CaretPosition, true);
                return;
            }

            SelectionRange range = this.Selection.Ranges.Last;
            if (range.ParentRange != null)
            {
                range = range.ParentRange;
            }

            startPosition = new DocumentPosition(range.StartPosition, true);
            endPosition = new DocumentPosition(range.EndPosition, true);
        }

        #region multiple inputs

        /// <summary>
        /// Emulates Delete key.
        /// </summary>
        /// <param name="deletePrevious">If true, deletes the previous character, otherwise deletes the next one.</param>
        public bool Delete(bool deletePrevious)
        {
            // Editing permission is checked with no selection or position passed; when it is
            // refused, nothing is deleted and false is returned.
            if (!this.permissionChecker.HasEditingPermissions(true, (DocumentSelection)null, null))
            {
                return false;
            }

            // Backspace is refused early when document protection would block removing the inline
            // just before the caret.
            if (deletePrevious &&
                !this.CanDeletePrevious())
            {
                return false;
            }

            bool result;
            using (CommandExecutionScope ces = new CommandExecutionScope(this.Document))
            {
                // With a selection, either key deletes the selection; without one, a single step
                // next to the caret is deleted.
                if (this.Document.Selection.IsEmpty)
                {
                    // Backspace with the caret equal to a freshly constructed position returns
                    // false without deleting. The same position is then moved to the last position
                    // of the document, so a forward Delete from there also returns false.
                    DocumentPosition end = new DocumentPosition(this.Document);
                    if (deletePrevious && this.Document.CaretPosition == end)
                    {
                        result = false;
                    }
                    else
                    {
                        end.MoveToLastPositionInDocument();
                        if (!deletePrevious && this.Document.CaretPosition == end)
                        {
                            result = false;
                        }
                        else if (this.IsTrackChangesEnabled)
                        {
                            result = this.DeleteTrackChanges(deletePrevious);
                        }
                        else
                        {
                            result = this.DeleteNoTrackChanges(deletePrevious);
                        }
                    }
                }
                else
                {
                    result = this.DeleteSelection(deletePrevious);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns false only when document protection is respected, there is no selection, the
        /// caret is at offset 0 of its span and the inline before it lies outside an editable
        /// permission range. In every other case, including when no inline box precedes the caret,
        /// Backspace may proceed.
        /// </summary>
        private bool CanDeletePrevious()
        {
            if (this.RespectDocumentProtection)
            {
                if (this.Document.Selection.IsEmpty && this.Document.CaretPosition.GetCurrentPositionInSpan() == 0)
                {
                    InlineLayoutBox box = this.Document.CaretPosition.GetPreviousInlineBox();
                    if (box != null)
                    {
                        return this.Document.IsInEditablePermissionRange(box.AssociatedInline);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// For Backspace at the start of a span with no selection, moves the caret back past every
        /// floating block directly before it. The following deletion then acts on the content
        /// preceding those blocks instead of the blocks themselves.
        /// </summary>
        private void HandleFloatingBlockOnDeletePrevious(bool deletePrevious)
        {
            if (deletePrevious && this.Selection.IsEmpty && this.CaretPosition.GetCurrentPositionInSpan() == 0)
            {
                InlineLayoutBox box = this.CaretPosition.GetPreviousInlineBox();
                while (box != null && box.AssociatedInline is FloatingBlock)
                {
                    this.CaretPosition.MoveToPrevious();
                    box = this.CaretPosition.GetPreviousInlineBox();
                }
            }
        }

        private bool HandleAnnotationMarkerOnDelete(bool deletePrevious)
        {
            if (deletePrevious)
            {
                return this.HandleAnnotationMarkerOnDeletePrevious();
            }

            return this.HandleAnnotationMarkerOnDeleteNext();
        }

        /// <summary>
        /// Handles Backspace when there is no selection, the caret is at offset 0 of its span and
        /// the inline just before it is an annotation marker, acting on that marker's
        /// BackspaceBehavior. A true result makes DeleteNoTrackChanges stop and return false.
        /// </summary>
        private bool HandleAnnotationMarkerOnDeletePrevious()
        {
            if (this.Selection.IsEmpty && this.CaretPosition.GetCurrentPositionInSpan() == 0)
            {
                var inlineLayoutBox = this.CaretPosition.GetPreviousInlineBox();
                AnnotationMarkerBase marker = (inlineLayoutBox != null) ? inlineLayoutBox.AssociatedInline as AnnotationMarkerBase : null;
                if (marker == null)
                {
                    return false;
                }

                // SelectAnnotationMarker only selects around the marker; the next Delete or
                // Backspace then takes the DeleteSelection path.
                if (marker.BackspaceBehavior == AnnotationMarkerDeleteBehavior.SelectAnnotationMarker)
                {
                    CreateSelectionAroundAnnotationMarker(this.Document);
                    return true;
                }

                // SelectToStart moves the caret back over the whole run of adjacent SelectToStart
                // markers and returns false, so ordinary deletion proceeds from before the run.
                // Example: with the caret after markers A and B, both SelectToStart, the caret
                // moves before B, then before A, and the step before A is the one deleted.
                if (marker.BackspaceBehavior == AnnotationMarkerDeleteBehavior.SelectToStart)
                {
                    while (inlineLayoutBox != null &&
                            inlineLayoutBox.AssociatedInline is AnnotationMarkerBase &&
                            ((AnnotationMarkerBase)inlineLayoutBox.AssociatedInline).BackspaceBehavior == AnnotationMarkerDeleteBehavior.SelectToStart)
                    {
                        this.CaretPosition.MoveToPrevious();
                        inlineLayoutBox = this.CaretPosition.GetPreviousInlineBox();
                    }
                }
                else if (marker.BackspaceBehavior == AnnotationMarkerDeleteBehavior.RemoveAnnotation)
                {
                    AnnotationRangeStart range = null;
                    bool isRangeEnd = false;
                    range = marker as AnnotationRangeStart;
                    if (range == null && marker is AnnotationRangeEnd)
                    {
                        range = ((AnnotationRangeEnd)marker).Start;
                        isRangeEnd = true;
                    }

                    if (range != null && range is HyperlinkRangeStart)
                    {
                        bool result = this.DeleteHyperlinkInternal((HyperlinkRangeStart)range, isRangeEnd);
                        return result;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Handles forward Delete when there is no selection, the caret is at offset 0 of its span
        /// and it sits on an annotation marker. Only SelectAnnotationMarker is acted on; other
        /// behaviors return false, and ordinary deletion continues.
        /// </summary>
        private bool HandleAnnotationMarkerOnDeleteNext()
        {
            if (this.Selection.IsEmpty && this.CaretPosition.GetCurrentPositionInSpan() == 0)
            {
                var inlineLayoutBox = this.CaretPosition.GetCurrentInlineBox();
                AnnotationMarkerBase marker = (inlineLayoutBox != null) ? inlineLayoutBox.AssociatedInline as AnnotationMarkerBase : null;
                if (marker == null)
                {
                    return false;
                }

                if (marker.DeleteBehavior == AnnotationMarkerDeleteBehavior.SelectAnnotationMarker)
                {
                    // The selection start moves one step back, then further back while it still
                    // rests on an annotation marker, stopping if it cannot move. The end is two
                    // steps past the caret, which covers the marker at the caret and the step
                    // after it.
                    DocumentPosition start = new DocumentPosition(this.CaretPosition, true);
                    start.MoveToPrevious();
                    while (start.GetCurrentInline() is AnnotationMarkerBase)
                    {
                        if (!start.MoveToPrevious())
                        {
                            break;
                        }
                    }

                    DocumentPosition end = new DocumentPosition(this.CaretPosition, true);
                    end.MoveToNext();
                    end.MoveToNext();
                    CreateSelectionRespectingTableCellEnd(this.Selection, start, end);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Detects when Delete or Backspace would cut into a field and instead selects the whole
        /// field, from its start marker through its end marker. A true result makes the caller stop
        /// and return false, leaving the field selected.
        /// </summary>
        private bool HandleFieldMarkers(bool deletePrevious)
        {
            FieldRangeStartBase simpleField = null;
            if (deletePrevious)
            {
                // Backspace, first case: the caret is at offset 0 of its span right after a field
                // end marker, so the field is found through that end marker's Start.
                var rangeEndLayoutBox = this.CaretPosition.GetPreviousInlineBox() as AnnotationMarkerLayoutBox;
                if (this.CaretPosition.GetCurrentPositionInSpan() == 0 &&
                     rangeEndLayoutBox != null &&
                     rangeEndLayoutBox.AssociatedInline is FieldRangeEndBase)
                {
                    FieldRangeEndBase rangeEnd = (FieldRangeEndBase)rangeEndLayoutBox.AssociatedInline;
                    simpleField = (FieldRangeStartBase)rangeEnd.Start;
                }
                else
                {
                    // Backspace, second case: one step back from the caret, the box before that
                    // position is the start marker of a field shown as its result, which means the
                    // caret is one step inside the field's result.
                    DocumentPosition fieldRangePosition = new DocumentPosition(this.CaretPosition);
                    fieldRangePosition.MoveToPrevious();
                    rangeEndLayoutBox = fieldRangePosition.GetPreviousInlineBox() as AnnotationMarkerLayoutBox;
                    if (rangeEndLayoutBox != null && fieldRangePosition.GetCurrentPositionInSpan() == 0)
                    {
                        FieldRangeStart field = rangeEndLayoutBox.AssociatedInline as FieldRangeStart;
                        if (field != null && field.Field.DisplayMode == FieldDisplayMode.Result)
                        {
                            simpleField = field;
                        }
                    }
                }
            }
            else
            {
                // Forward Delete, first case: the caret sits on a field start marker.
                FieldRangeStartBase simpleFieldBase = this.CaretPosition.GetCurrentInline() as FieldRangeStartBase;
                if (simpleFieldBase != null)
                {
                    simpleField = simpleFieldBase;
                }
                else
                {
                    // Forward Delete, second case: one step ahead of the caret lies the end marker
                    // of a field shown as its result, so the step about to be deleted is the last
                    // one of that result.
                    DocumentPosition fieldRangeEndPosition = new DocumentPosition(this.CaretPosition);
                    fieldRangeEndPosition.MoveToNext();
                    var rangeEndLayoutBox = fieldRangeEndPosition.GetCurrentInlineBox() as AnnotationMarkerLayoutBox;
                    if (rangeEndLayoutBox != null)
                    {
                        FieldRangeEnd field = rangeEndLayoutBox.AssociatedInline as FieldRangeEnd;
                        if (field != null && ((FieldRangeStart)field.Start).Field.DisplayMode == FieldDisplayMode.Result)
                        {
                            simpleField = (FieldRangeStart)field.Start;
                        }
                    }
                }
            }

            if (simpleField != null)
            {
                // The selection runs from the start of the field's start marker to one step after
                // the start of its end marker, so both markers and everything between them are
                // included.
                DocumentPosition start = new DocumentPosition(this.CaretPosition, true);
                start.MoveToStartOfDocumentElement(simpleField);

                DocumentPosition end = new DocumentPosition(start, true);
                end.MoveToStartOfDocumentElement(simpleField.End);
                end.MoveToNext();

                this.Selection.AddSelectionStart(start);
                this.Selection.AddSelectionEnd(end);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Deletes one step next to the caret without revisions. After the floating-block, marker
        /// and field handlers, it selects that step and refuses deletions that would cross a cell
        /// boundary, follow a table end, touch protected permission ranges or yield several ranges.
        /// Only then does it delete the selection.
        /// </summary>
        private bool DeleteNoTrackChanges(bool deletePrevious)
        {
            bool result;
            using (UndoGroupScope ugs = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_DeleteCommand_Name")))
            {
                // Position and selection are saved before anything changes and again after the
                // deletion; each early return below leaves the undo group through the using block.
                DocumentCommands.SavePositionAndSelection.Execute(new SavePositionAndSelectionCommandContext(this.Document));

                this.HandleFloatingBlockOnDeletePrevious(deletePrevious);

                // A handled marker or field has turned the keystroke into a selection or a
                // hyperlink removal, so the method returns false without deleting a step itself.
                if (this.HandleAnnotationMarkerOnDelete(deletePrevious))
                {
                    result = false;
                    return result;
                }

                if (this.HandleFieldMarkers(deletePrevious))
                {
                    result = false;
                    return result;
                }

                // For Backspace, start moves one step back; for Delete, it moves one step forward.
                // The selection later runs between start and the caret.
                DocumentPosition start = new DocumentPosition(this.CaretPosition);
                DocumentPosition end = new DocumentPosition(this.CaretPosition);

                if (deletePrevious)
                {
                    start.MoveToPrevious();
                    end.MoveToPrevious();
                }
                else
                {
                    start.MoveToNext();
                }

                // Forward Delete on an annotation marker: start skips every consecutive marker and
                // then one more step, so the selection from the caret reaches past the markers to
                // the first following step.
                if (!deletePrevious &&
                    this.CaretPosition.GetCurrentInlineBox().AssociatedDocumentElement is AnnotationMarkerBase)
                {
                    while (start.GetCurrentInlineBox().AssociatedDocumentElement is AnnotationMarkerBase)
                    {
                        start.MoveToNext();
                    }

                    start.MoveToNext();
                    if (!this.permissionChecker.HasEditingPermissions(true, this.Selection, start))
                    {
                        result = false;
                        return result;
                    }

                    CreateSelectionRespectingTableCellEnd(this.Selection, this.CaretPosition, start);
                }

                // Reached when no handler made a selection: after a permission check, the step
                // between start and the caret is selected.
                if (this.Selection.IsEmpty)
                {
                    if (!this.permissionChecker.HasEditingPermissions(true, this.Selection, start))
                    {
                        result = false;
                        return result;
                    }

                    // Forward Delete at the end of a paragraph whose next step lies inside a table
                    // would reach into the table; start is pulled back to the caret, and
                    // lastParagraphInTable is passed to AddSelectionEndInternal instead.
                    bool lastParagraphInTable = false;
                    if (!deletePrevious &&
                        DocumentPosition.IsAtParagraphEnd(this.CaretPosition) &&
                        start > this.CaretPosition &&
                        start.IsPositionInsideTable)
                    {
                        start.MoveToPosition(this.CaretPosition);
                        lastParagraphInTable = true;
                    }

                    this.Selection.SetSelectionStart(start);
                    this.Selection.AddSelectionEndInternal(this.CaretPosition, false, lastParagraphInTable);

                    // A step that produces more than one selection range is not deleted; the
                    // selection is cleared and false is returned.
                    if (this.Selection.Ranges.InternalCount != 1)
                    {
                        this.Selection.Clear();
                        result = false;
                        return result;
                    }
                }

                // Backspace at the start of a cell, Delete at the end of a cell, and Backspace
                // just after a table are refused: the selection is cleared and nothing is deleted.
                if (deletePrevious && DocumentPosition.IsAtCellStart(this.CaretPosition) ||
                    !deletePrevious && DocumentPosition.IsAtCellEnd(this.CaretPosition) ||
                    deletePrevious && DocumentPosition.IsAfterTableEnd(this.CaretPosition))
                {
                    this.Selection.Clear();
                    result = false;
                    return result;
                }

                if (this.Selection.ContainsProtectedPermissionRanges())
                {
                    this.Selection.Clear();
                    result = false;
                    return result;
                }

                this.DeleteSelectionNoTrackChanges(deletePrevious);

                // If the caret ends up right after an annotation range start that has
                // SkipPositionAfter set, it is moved back one step so that it sits before that
                // marker.
                if (this.CaretPosition.GetCurrentPositionInSpan() == 0)
                {
                    InlineLayoutBox inlineLayoutBox = this.CaretPosition.GetPreviousInlineBox();
                    if (inlineLayoutBox != null && inlineLayoutBox.AssociatedDocumentElement is AnnotationRangeStart)
                    {
                        AnnotationRangeStart range = (AnnotationRangeStart)inlineLayoutBox.AssociatedDocumentElement;
                        if (range.SkipPositionAfter)
                        {
                            this.CaretPosition.MoveToPrevious();
                        }
                    }
                }

                DocumentCommands.SavePositionAndSelection.Execute(new SavePositionAndSelectionCommandContext(this.Document));

                result = true;
            }

            return result;
        }

        private bool HandleAnnotationMarkerOnDeleteWithTrackChanges(bool deletePrevious)
        {
            if (deletePrevious)
            {
                return this.HandleAnnotationMarkerOnDeletePreviousWithTrackChanges();
            }

            return this.HandleAnnotationMarkerOnDeleteNextWithTrackChanges();
        }

        /// <summary>
        /// Track-changes variant of the Backspace marker handling. Revision start and end markers
        /// before the caret are skipped first, so the marker examined is the first one that is not
        /// a revision marker, and revision markers themselves are never acted on.
        /// </summary>
        private bool HandleAnnotationMarkerOnDeletePreviousWithTrackChanges()
        {
            if (this.Selection.IsEmpty && this.CaretPosition.GetCurrentPositionInSpan() == 0)
            {

                DocumentPosition start = new DocumentPosition(this.Document.CaretPosition);

                while (start.GetPreviousInline() != null && (start.GetPreviousInline() is RevisionRangeStart || start.GetPreviousInline() is RevisionRangeEnd))
                {
                    bool canMoveToPrevious = start.MoveToPrevious();
                    if (!canMoveToPrevious)
                    {
                        break;
                    }
                }

                var inlineLayoutBox = start.GetPreviousInlineBox();
                AnnotationMarkerBase marker = (inlineLayoutBox != null) ? inlineLayoutBox.AssociatedInline as AnnotationMarkerBase : null;
                if (marker == null || marker is RevisionRangeStart || marker is RevisionRangeEnd)
                {
                    return false;
                }

                if (marker.BackspaceBehavior == AnnotationMarkerDeleteBehavior.SelectAnnotationMarker)
                {
                    CreateSelectionAroundAnnotationMarker(this.Document);
                    return true;
                }

                // The caret first moves past the skipped revision markers, then back over the run
                // of SelectToStart markers; returning false lets DeleteTrackChanges continue from
                // there.
                if (marker.BackspaceBehavior == AnnotationMarkerDeleteBehavior.SelectToStart)
                {
                    this.Document.CaretPosition.MoveToPosition(start);
                    while (inlineLayoutBox != null &&
                            inlineLayoutBox.AssociatedInline is AnnotationMarkerBase &&
                            ((AnnotationMarkerBase)inlineLayoutBox.AssociatedInline).BackspaceBehavior == AnnotationMarkerDeleteBehavior.SelectToStart)
                    {
                        this.Document.CaretPosition.MoveToPrevious();
                        inlineLayoutBox = this.Document.CaretPosition.GetPreviousInlineBox();
                    }
                }
                else if (marker.BackspaceBehavior == AnnotationMarkerDeleteBehavior.RemoveAnnotation)
                {
                    AnnotationRangeStart range = null;
                    range = marker as AnnotationRangeStart;
                    if (range == null && marker is AnnotationRangeEnd)
                    {
                        range = ((AnnotationRangeEnd)marker).Start;
                    }

                    if (range != null && range is HyperlinkRangeStart)
                    {
                        this.Document.CaretPosition.MoveToPosition(start);
                        this.Document.Selection.SelectAnnotationRange(range);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Track-changes variant of forward Delete on a marker. Revision markers at the caret are
        /// skipped, and only a marker whose DeleteBehavior is SelectAnnotation is acted on, by
        /// selecting its whole annotation range from either of its markers.
        /// </summary>
        private bool HandleAnnotationMarkerOnDeleteNextWithTrackChanges()
        {
            if (this.Selection.IsEmpty && this.Document.CaretPosition.GetCurrentPositionInSpan() == 0)
            {
                DocumentPosition start = new DocumentPosition(this.Document.CaretPosition);

                while (start.GetCurrentInlineBox() != null && (start.GetCurrentInline() is RevisionRangeStart || start.GetCurrentInline() is RevisionRangeEnd))
                {
                    bool canMoveToNext = start.MoveToNext();
                    if (!canMoveToNext)
                    {
                        break;
                    }
                }

                var inlineLayoutBox = start.GetCurrentInlineBox();
                AnnotationMarkerBase marker = (inlineLayoutBox != null) ? inlineLayoutBox.AssociatedInline as AnnotationMarkerBase : null;
                if (marker == null || marker is RevisionRangeStart || marker is RevisionRangeEnd)
                {
                    return false;
                }

                if (marker.DeleteBehavior == AnnotationMarkerDeleteBehavior.SelectAnnotation)
                {
                    AnnotationRangeStart range = null;
                    range = marker as AnnotationRangeStart;
                    if (range == null && marker is AnnotationRangeEnd)
                    {
                        range = ((AnnotationRangeEnd)marker).Start;
                    }

                    this.Document.CaretPosition.MoveToPosition(start);
                    this.Document.Selection.SelectAnnotationRange(range);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Deletes one step next to the caret as part of track-changes editing. The step is
        /// selected twice from the caret: in the document selection with its end added with true,
        /// and in a separate selection with false. Deletion proceeds only if both give one
        /// identical range and no protected permission range is included.
        /// </summary>
        private bool DeleteTrackChanges(bool deletePrevious)
        {
            using (UndoGroupScope ugs = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_DeleteCommand_Name")))
            {
                DocumentCommands.SavePositionAndSelection.Execute(new SavePositionAndSelectionCommandContext(this.Document));

                // When a marker is handled and a selection is made, the call ends with false.
                if (this.HandleAnnotationMarkerOnDeleteWithTrackChanges(deletePrevious))
                {
                    return false;
                }

                DocumentSelection selection = this.Selection;
                DocumentSelection realSelection = new DocumentSelection(this.Document);
                // caretPosition keeps the caret's starting place while the caret itself is moved
                // one step; the using block disposes it afterwards.
                using (DocumentPosition caretPosition = new DocumentPosition(this.CaretPosition, false))
                {
                    selection.AddSelectionStart(this.CaretPosition);
                    realSelection.AddSelectionStart(this.CaretPosition);

                    // The tree levels of the inline boxes before and after the step are compared;
                    // a step that changes level is refused, except in the table case below.
                    int startTreeLevel = this.CaretPosition.GetCurrentInlineBox().TreeLevel;
                    if (deletePrevious)
                    {
                        this.CaretPosition.MoveToPrevious();
                        // The validator may adjust the moved caret; the callback result differs by
                        // direction, false for Backspace and true for Delete.
                        DocumentPosition.Validator.EnsureValidPosition(this.CaretPosition, () => { return false; });
                    }
                    else
                    {
                        this.CaretPosition.MoveToNext();
                        DocumentPosition.Validator.EnsureValidPosition(this.CaretPosition, () => { return true; });
                    }

                    int endTreeLevel = this.CaretPosition.GetCurrentInlineBox().TreeLevel;

                    bool lastParagraphInTable = false;
                    // Forward Delete from the end of a paragraph outside any table into a table
                    // returns the caret to its starting place and sets lastParagraphInTable
                    // instead of being refused for the level change.
                    if (!deletePrevious &&
                        !caretPosition.IsPositionInsideTable &&
                        DocumentPosition.IsAtParagraphEnd(caretPosition) &&
                        this.CaretPosition.IsPositionInsideTable)
                    {
                        this.CaretPosition.MoveToPosition(caretPosition);
                        lastParagraphInTable = true;
                    }
                    else if (startTreeLevel != endTreeLevel)
                    {
                        // Any other change of tree level cancels the undo group and deletes
                        // nothing.
                        ugs.Cancel();
                        return false;
                    }

                    selection.AddSelectionEndInternal(this.CaretPosition, true, lastParagraphInTable);
                    realSelection.AddSelectionEndInternal(this.CaretPosition, false, lastParagraphInTable);
                }

                // If there is more than one range or the two selections disagree on either bound,
                // the call returns false without clearing the selection.
                if (selection.Ranges.Count != 1 ||
                    selection.Ranges.First.StartPosition != realSelection.Ranges.First.StartPosition ||
                    selection.Ranges.First.EndPosition != realSelection.Ranges.First.EndPosition)
                {
                    return false;
                }

                if (this.Selection.ContainsProtectedPermissionRanges())
                {
                    this.Selection.Clear();
                    return false;
                }

                bool result = this.DeleteSelectionTrackChanges(deletePrevious);

                DocumentCommands.SavePositionAndSelection.Execute(new SavePositionAndSelectionCommandContext(this.Document));

                return result;
            }
        }

        /// <summary>
        /// Deletes a non-empty selection with or without revisions, depending on
        /// IsTrackChangesEnabled; an empty selection deletes nothing and returns false.
        /// </summary>
        private bool DeleteSelection(bool deletePrevious)
        {
            if (this.Selection.IsEmpty)
            {
                return false;
            }

            if (this.IsTrackChangesEnabled)
            {
                return this.DeleteSelectionTrackChanges(deletePrevious);
            }

            return this.DeleteSelectionNoTrackChanges(deletePrevious);
        }

        #endregion

        /// <summary>
        /// Deletes the table which contains the caret.
        /// </summary>
        public void DeleteTable()
        {
            // Nothing is deleted when the caret is not inside a table cell; otherwise, the table
            // that owns that cell's row is passed to the overload.
            TableCellLayoutBox cellBox = this.Document.CaretPosition.GetCurrentTableCellBox();
            if (cellBox != null)
            {
                Table table = cellBox.AssociatedTableCell.Row.Table;
                this.DeleteTable(table);
            }
        }

        /// <summary>
        /// Deletes a specified table.
        /// </summary>
        /// <param name="table">The table to be deleted.</param>
        public void DeleteTable(Table table)
        {
            // The permission check uses a temporary selection holding just the table rather than
            // the current selection.
            DocumentSelection selection = new DocumentSelection(this.Document);
            selection.AddDocumentElementToSelection(table);
            if (this.permissionChecker.HasEditingPermissions(true, selection, null))
            {
                this.DeleteTableInternal(table, this.Document.CreateRevisionInfo());
            }
        }

        /// <summary>
        /// Deletes a specific table row.
        /// </summary>
        /// <param name="row">The row to be deleted.</param>
        public void DeleteTableRow(TableRow row)
        {
            // Permission is checked on the row itself; when it is refused, the row stays.
            if (this.permissionChecker.HasEditingPermissionsForTableRow(row, true))
            {
                this.DeleteTableRowInternal(row, this.Document.CreateRevisionInfo());
            }
        }
        /// <summary>
        /// Deletes the whole code block simulating pressing the backspace key. It will delete the code annotation marker.
        /// </summary>
        /// <param name="rangeStart">
        /// The code annotation range start that determines the code to be deleted.
        /// </param>
        public void DeleteCodeBlock(CodeAnnotationRangeStart rangeStart)
        {
            // A null range start throws before any undo group opens.
            Guard.ThrowExceptionIfNull(rangeStart, "rangeStart");

            using (UndoGroupScope ugs = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_DeleteCodeBlockCommand_Name")))
            {
                // The code block is removed by deleting the table that contains the range start,
                // through the public DeleteTable overload and its permission check; if the range
                // start has no table ancestor, nothing is deleted.
                var table = rangeStart.GetParentOfType<Table>();
                if (table != null)
                {
                    this.DeleteTable(table);
                }
            }
        }
    }
}
