/*
 * Handles the editor operations that remove a hyperlink while keeping its text, restyle fragments
 * as hyperlinks, step through mail-merge records, and accept or reject tracked revisions. Each
 * revision operation runs inside one undo group and dispatches on the revision type to per-kind
 * helpers. Those helpers often load Document.Selection with a range before running a document
 * command, so the selection is state shared between the steps. Accepting or rejecting all
 * revisions runs in a fixed order: first the outermost insert and delete ranges, then table rows,
 * then paragraphs, then formatting revisions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Commands.Annotations.Revisions;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Model
{
    public partial class RadDocumentEditor
    {
        /// <summary>
        /// Replaces a hyperlink with its own content and returns true. The content between the two
        /// markers is copied, stripped of hyperlink styling, and inserted over the whole annotation
        /// range, so both markers go away. It returns false without changes when there is no
        /// editing permission, and returns false when inserting the fragment fails. When
        /// isPositionAfterEnd is false, the caret is put back at the same offset from the content's
        /// start; otherwise the caret is left where the insertion puts it.
        /// </summary>
        private bool DeleteHyperlinkInternal(HyperlinkRangeStart hyperlinkRangeStart, bool isPositionAfterEnd)
        {
            if (!this.permissionChecker.HasEditingPermissionsForAnnotationRange(hyperlinkRangeStart, false))
            {
                return false;
            }
            using (UndoGroupScope undo = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_RemoveHyperlinkCommand_Name")))
            {
                // Runs before the selection is changed here and again after the insertion, so the
                // saved position and selection bracket the edit inside the undo group.
                DocumentCommands.SavePositionAndSelection.Execute(new SavePositionAndSelectionCommandContext(this.Document));
                DocumentPosition hyperlinkRangeStartPosition = new DocumentPosition(this.Document);
                hyperlinkRangeStartPosition.MoveToStartOfDocumentElement(hyperlinkRangeStart);
                // Stepping past the start marker keeps it out of the copied fragment.
                hyperlinkRangeStartPosition.MoveToNext();

                DocumentPosition hyperlinkRangeEndPosition = new DocumentPosition(this.Document);
                // Putting the end at the start of the end marker keeps that marker out of the copy
                // as well.
                hyperlinkRangeEndPosition.MoveToStartOfDocumentElement(hyperlinkRangeStart.End);

                this.Document.Selection.AddSelectionStart(hyperlinkRangeStartPosition);
                this.Document.Selection.AddSelectionEnd(hyperlinkRangeEndPosition);

                // Counts caret moves minus one. If the caret is 3 moves from the hyperlink start,
                // the loop runs 3 times and steps ends at 2; if the caret is on the start, the
                // loop never runs and steps stays -1, so the replay loop does nothing. The lost
                // step matches the start marker, which no longer comes before the content after
                // the replacement.
                int steps = -1;
                Action<bool> MoveCaretPosition = null;

                using (DocumentPosition caretPosition = new DocumentPosition(this.Document, true))
                {
                    bool moveBackwards = false;

                    if (MoveCaretPosition == null)
                    {
                        MoveCaretPosition = (moveBack) =>
                        {
                            if (moveBack)
                            {
                                caretPosition.MoveToPrevious();
                            }
                            else
                            {
                                caretPosition.MoveToNext();
                            }
                        };
                    }

                    // The caret offset is only measured when the caret is not past the end marker,
                    // since only that case restores it afterwards.
                    if (!isPositionAfterEnd)
                    {
                        caretPosition.MoveToStartOfDocumentElement(hyperlinkRangeStart);
                        // If the document caret lies before the hyperlink start, the walk goes
                        // backwards, and the replay later moves backwards from the new start by
                        // the same count.
                        moveBackwards = this.Document.CaretPosition < caretPosition;

                        while (caretPosition != this.Document.CaretPosition)
                        {
                            MoveCaretPosition(moveBackwards);
                            steps++;
                        }

                        // Returns to the hyperlink start and anchors to its box index, because the
                        // replacement changes the document and RestorePositionFromBoxIndex below
                        // must find the spot again by index.
                        caretPosition.MoveToStartOfDocumentElement(hyperlinkRangeStart);
                        caretPosition.AnchorToCurrentBoxIndex();
                    }

                    DocumentFragment fragment = this.Document.Selection.CopySelectedDocumentElements(false);
                    this.ClearFragmentFromHyperlinkStyles(fragment);
                    // The selection is widened to the whole range, markers included, so that
                    // inserting the fragment replaces the hyperlink and not just its text.
                    this.Document.Selection.SelectAnnotationRange(hyperlinkRangeStart);
                    if (this.InsertFragmentInternal(fragment))
                    {
                        if (!isPositionAfterEnd)
                        {
                            caretPosition.RestorePositionFromBoxIndex();
                            // Replays the counted moves from the restored start, in the same
                            // direction as the measuring walk.
                            for (int i = 0; i < steps; i++)
                            {
                                MoveCaretPosition(moveBackwards);
                            }
                            this.Document.CaretPosition.MoveToPosition(caretPosition);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                DocumentCommands.SavePositionAndSelection.Execute(new SavePositionAndSelectionCommandContext(this.Document));
            }

            return true;
        }

        /// <summary>
        /// Finds the hyperlink that a delete at the caret should remove. If the caret's inline is a
        /// hyperlink start, or belongs to a field whose FieldStart is one, that start is returned
        /// with isPositionAfterEnd false. Otherwise, if the layout box just before the caret
        /// belongs to a hyperlink end marker, its start is returned and isPositionAfterEnd is set
        /// to true. In every other case, including no previous box, the result is null.
        /// </summary>
        private static HyperlinkRangeStart GetCurrentHyperlinkRangeStartToDelete(RadDocument document, out bool isPositionAfterEnd)
        {
            isPositionAfterEnd = false;
            HyperlinkRangeStart hyperlink = document.CaretPosition.GetCurrentInline() as HyperlinkRangeStart;
            if (hyperlink == null)
            {
                hyperlink = document.CaretPosition.GetCurrentInline().FieldStart as HyperlinkRangeStart;
            }

            if (hyperlink != null)
            {
                return hyperlink;
            }

            InlineLayoutBox previousInline = document.CaretPosition.GetPreviousInlineBox();
            if (previousInline == null)
            {
                return null;
            }
            HyperlinkRangeEnd hyperlinkEnd = previousInline.AssociatedInline as HyperlinkRangeEnd;
            if (hyperlinkEnd != null)
            {
                isPositionAfterEnd = true;
                return (HyperlinkRangeStart)hyperlinkEnd.Start;
            }

            return null;
        }

        /// <summary>
        /// Removes hyperlink styling from every Span under each top-level element of the fragment,
        /// changing the fragment in place.
        /// </summary>
        private void ClearFragmentFromHyperlinkStyles(DocumentFragment fragment)
        {
            foreach (DocumentElement documentElement in fragment.DocumentElementsList)
            {
                foreach (Span span in documentElement.EnumerateChildrenOfType<Span>())
                {
                    span.RemoveHyperlinkStyle();
                }
            }
        }
        
        /// <summary>
        /// Turns the fragment's text into hyperlink-looking text. Existing hyperlink markers are
        /// removed first, and then every span gets the hyperlink style. It changes and returns the
        /// same fragment instance.
        /// </summary>
        private DocumentFragment PrepareHyperlinkFragment(DocumentFragment fragment)
        {
            fragment = this.ClearHyperlinksFromFragment(fragment);
            foreach (DocumentElement documentElement in fragment.DocumentElementsList)
            {
                foreach (Span span in documentElement.EnumerateChildrenOfType<Span>())
                {
                    // Save the old style
                    span.CopyPropertiesFrom(new Span(span));
                    // Remove the direct underline and fore color formatting of the span
                    span.ClearValue(Span.UnderlineDecorationProperty);
                    span.ClearValue(Span.ForeColorProperty);
                    // With the direct underline and fore color cleared, those values come from the
                    // hyperlink style instead of being overridden by the span.
                    span.StyleName = RadDocumentDefaultStyles.HyperlinkStyleName;
                }
            }

            return fragment;
        }

        /// <summary>
        /// Removes every hyperlink range marker inline from the fragment and returns the same
        /// instance; the text between the markers stays.
        /// </summary>
        private DocumentFragment ClearHyperlinksFromFragment(DocumentFragment fragment)
        {
            foreach (DocumentElement documentElement in fragment.DocumentElementsList)
            {
                // The children are copied to a list first because Remove changes the tree that the
                // enumeration walks.
                List<Inline> inlines = documentElement.EnumerateChildrenOfType<Inline>().ToList();
                foreach (Inline inline in inlines)
                {
                    if (inline is IHyperlinkRangeMarker)
                    {
                        inline.Remove();
                    }
                }
            }

            return fragment;
        }

        /// <summary>
        /// Moves the data source to its first record and refreshes the fields. It returns false and
        /// leaves the fields as they are when the move fails; the other three navigation methods
        /// follow the same pattern.
        /// </summary>
        public bool PreviewFirstMailMergeDataRecord()
        {
            if (!this.Document.MailMergeDataSource.MoveToFirst())
            {
                return false;
            }

            return this.PreviewMailMergeDataRecordAtIndex(this.Document.MailMergeDataSource.CurrentItemIndex);
        }

        public bool PreviewLastMailMergeDataRecord()
        {
            if (!this.Document.MailMergeDataSource.MoveToLast())
            {
                return false;
            }

            return this.PreviewMailMergeDataRecordAtIndex(this.Document.MailMergeDataSource.CurrentItemIndex);
        }

        public bool PreviewPreviousMailMergeDataRecord()
        {
            if (!this.Document.MailMergeDataSource.MoveToPrevious())
            {
                return false;
            }

            return this.PreviewMailMergeDataRecordAtIndex(this.Document.MailMergeDataSource.CurrentItemIndex);
        }

        public bool PreviewNextMailMergeDataRecord()
        {
            if (!this.Document.MailMergeDataSource.MoveToNext())
            {
                return false;
            }

            return this.PreviewMailMergeDataRecordAtIndex(this.Document.MailMergeDataSource.CurrentItemIndex);
        }

        /// <summary>
        /// Moves the data source to the given index and, only if that works, updates all fields in
        /// the current display mode so merge fields show that record's values.
        /// </summary>
        public bool PreviewMailMergeDataRecordAtIndex(int index)
        {
            if (!this.Document.MailMergeDataSource.MoveToIndex(index))
            {
                return false;
            }

            this.UpdateAllFields(this.FieldsDisplayMode);
            return true;
        }

        /// <summary>
        /// Passes the call through to the document, which builds a document for the current record
        /// only.
        /// </summary>
        public RadDocument MailMergeCurrentRecord()
        {
            return this.Document.MailMergeCurrentRecord();
        }

        /// <summary>
        /// Passes the call through to the document, which merges every record; the flag asks for
        /// each record to begin on a new page.
        /// </summary>
        public RadDocument MailMerge(bool startEachRecordOnNewPage)
        {
            return this.Document.MailMerge(startEachRecordOnNewPage);
        }

        /// <summary>
        /// Accepts a single revision as one undoable step, doing nothing if the revision's
        /// selection lacks editing permission. Formatting, structure, table and paragraph revisions
        /// each go to their own helper; any other type does nothing inside the undo group.
        /// </summary>
        public void AcceptRevision(Revision revision)
        {
            if (!this.permissionChecker.HasEditingPermissions(true, revision.Selection))
            {
                return;
            }
            using (UndoGroupScope undo = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_AcceptRevisionCommand_Name")))
            {
                if (revision.Type == RevisionType.Formatting)
                {
                    this.AcceptFormattingRevision(revision);
                }
                else if (revision.Type == RevisionType.Structure)
                {
                    // A structure revision made of exactly one delete range is accepted by
                    // deleting the revision's whole selection range without tracking. Any other
                    // mix is handled one range at a time.
                    if (revision.RevisionRanges.Count == 1 && revision.RevisionRanges.First.Value is DeleteRangeStart)
                    {
                        this.Document.Selection.Clear();
                        this.Document.Selection.AddSelectionRange(revision.SelectionRange);
                        this.DeleteSelectionNoTrackChanges(false);
                    }
                    else
                    {
                        foreach (RevisionRangeStart rangeStart in revision.RevisionRanges)
                        {
                            this.AcceptRangeRevision(rangeStart);
                        }
                    }
                }
                else if (revision.Type == RevisionType.Table)
                {
                    // The selection is cleared first so that no earlier selection carries over
                    // into the row commands.
                    this.Document.Selection.Clear();
                    foreach (TableRow row in revision.RevisionedRows)
                    {
                        this.AcceptTableRowRevision(row);
                    }
                }
                else if (revision.Type == RevisionType.Paragraph)
                {
                    this.AcceptParagraphRevision(revision.RevisionedParagraph);
                }
            }
        }

        /// <summary>
        /// Rejects a single revision as one undoable step, after the same permission check as
        /// AcceptRevision. Every structure revision, including a single delete range, is handled
        /// one range at a time by RejectRangeRevision.
        /// </summary>
        public void RejectRevision(Revision revision)
        {
            if (!this.permissionChecker.HasEditingPermissions(true, revision.Selection))
            {
                return;
            }
            using (UndoGroupScope undo = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_RejectRevisionCommand_Name")))
            {
                if (revision.Type == RevisionType.Formatting)
                {
                    this.RejectFormattingRevision(revision);
                }
                else if (revision.Type == RevisionType.Structure)
                {
                    foreach (RevisionRangeStart rangeStart in revision.RevisionRanges)
                    {
                        this.RejectRangeRevision(rangeStart);
                    }
                }
                else if (revision.Type == RevisionType.Table)
                {
                    foreach (TableRow row in revision.RevisionedRows)
                    {
                        this.RejectTableRowRevision(row);
                    }
                }
                else if (revision.Type == RevisionType.Paragraph)
                {
                    this.RejectParagraphRevision(revision.RevisionedParagraph);
                }
            }
        }

        /// <summary>
        /// Accepts every revision in one undo group, in four phases. Ranges go first, then rows,
        /// then paragraphs, and formatting revisions last. Because the revision list is only read
        /// at the start of the formatting phase, it reflects the state after the earlier phases.
        /// </summary>
        public void AcceptAllRevisions()
        {
            using (UndoGroupScope undo = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_AcceptAllRevisionsCommand_Name")))
            {
                this.ProcessOutermostRevisionRanges(this.AcceptRangeRevision);

                // The rows are taken into a list before any change, because accepting deletes rows
                // or whole tables and so changes the tree.
                foreach (TableRow row in this.Document.EnumerateChildrenOfType<TableRow>().Where((row) => row.HasRevisions).ToList())
                {
                    // Skips rows that earlier steps have taken out of this document.
                    if (row.GetRootDocument() == this.Document)
                    {
                        if (!this.permissionChecker.HasEditingPermissionsForTableRow(row, true))
                        {
                            // The first row without permission ends the row phase only; the
                            // paragraph and formatting phases still run.
                            break;
                        }

                        this.AcceptTableRowRevision(row);
                    }
                }

                foreach (Paragraph paragraph in this.Document.EnumerateChildrenOfType<Paragraph>().Where(p => p.HasRevisions).ToList())
                {
                    if (paragraph.GetRootDocument() == this.Document)
                    {
                        if (!this.permissionChecker.HasEditingPermissionForParagraph(paragraph, true))
                        {
                            break;
                        }

                        this.AcceptParagraphRevision(paragraph);
                    }
                }

                // Only formatting revisions are handled here, since ranges, rows and paragraphs
                // were dealt with above; the first one without permission ends this phase.
                foreach (Revision revision in this.Document.GetAllRevisions())
                {
                    if (revision.Type == RevisionType.Formatting)
                    {
                        if (!this.permissionChecker.HasEditingPermissions(true, revision.Selection))
                        {
                            break;
                        }

                        this.AcceptFormattingRevision(revision);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors AcceptAllRevisions with the reject helpers and the same phase order,
        /// snapshotting, root checks and permission breaks.
        /// </summary>
        public void RejectAllRevisions()
        {
            using (UndoGroupScope undo = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_RejectAllRevisionsCommand_Name")))
            {
                this.ProcessOutermostRevisionRanges(this.RejectRangeRevision);

                foreach (TableRow row in this.Document.EnumerateChildrenOfType<TableRow>().Where((row) => row.HasRevisions).ToList())
                {
                    if (row.GetRootDocument() == this.Document)
                    {
                        if (!this.permissionChecker.HasEditingPermissionsForTableRow(row, true))
                        {
                            break;
                        }

                        this.RejectTableRowRevision(row);
                    }
                }

                foreach (Paragraph paragraph in this.Document.EnumerateChildrenOfType<Paragraph>().Where(p => p.HasRevisions).ToList())
                {
                    if (paragraph.GetRootDocument() == this.Document)
                    {
                        if (!this.permissionChecker.HasEditingPermissionForParagraph(paragraph, true))
                        {
                            break;
                        }

                        this.RejectParagraphRevision(paragraph);
                    }
                }

                foreach (Revision revision in this.Document.GetAllRevisions())
                {
                    if (revision.Type == RevisionType.Formatting)
                    {
                        if (!this.permissionChecker.HasEditingPermissions(true, revision.Selection))
                        {
                            break;
                        }

                        this.RejectFormattingRevision(revision);
                    }
                }
            }
        }

        /// <summary>
        /// Applies processRange to revision ranges from the outside in. Each pass picks the range
        /// starts that no other revision range contains, handles them, and then reads the markers
        /// again. As the outer ranges are resolved, their nested ranges become outermost in later
        /// passes. The loop ends when no revision range markers are left, or at the first range
        /// without permission.
        /// </summary>
        private void ProcessOutermostRevisionRanges(Action<RevisionRangeStart> processRange)
        {
            List<RevisionRangeStart> rangeStarts = this.Document.GetAnnotationMarkersOfType<RevisionRangeStart>().ToList();
            while (rangeStarts.Count > 0)
            {
                // Only uncontained starts are taken, so a nested range is never handled before the
                // range around it.
                List<RevisionRangeStart> removeInScopeRangeStarts = rangeStarts
                    .Where(s => !this.Document.GetContainingAnnotationRanges<RevisionRangeStart>(s).Any())
                    .ToList();
                foreach (RevisionRangeStart rangeStart in removeInScopeRangeStarts)
                {
                    // The first range without permission ends this pass and the range phase,
                    // so a marker that can never be removed does not keep the loop running.
                    if (!this.permissionChecker.HasEditingPermissionsForAnnotationRange(rangeStart, true))
                    {
                        return;
                    }

                    processRange(rangeStart);
                }

                // Reading the markers again picks up what the last pass left and drops the markers
                // it removed.
                rangeStarts = this.Document.GetAnnotationMarkersOfType<RevisionRangeStart>().ToList();
            }
        }

        /// <summary>
        /// Accepts a formatting revision. If its first formatted element is a Span, one command
        /// runs over a copy of the revision's selection range, with the flag true meaning accept.
        /// Otherwise a command runs for each formatted element. The first element decides the path
        /// for all of them, and FormattedElements must not be empty because First throws on an
        /// empty sequence.
        /// </summary>
        private void AcceptFormattingRevision(Revision revision)
        {
            if (revision.FormattedElements.First() is Span)
            {
                this.Document.Selection.Clear();
                this.Document.Selection.AddSelectionRange(revision.SelectionRange.CreateCopy());
                SpanFormattingRevisionCommandContext context = new SpanFormattingRevisionCommandContext(this.Document, true);
                DocumentCommands.SpanFormattingRevision.Execute(context);
            }
            else
            {
                foreach (DocumentElement documentElement in revision.FormattedElements)
                {
                    DocumentElementFormattingRevisionCommandContext context = new DocumentElementFormattingRevisionCommandContext(this.Document, documentElement, true);
                    DocumentCommands.DocumentElementFormattingRevision.Execute(context);
                }
            }
        }

        /// <summary>
        /// Accepting a delete range removes its content without tracking. Accepting an insert range
        /// keeps the content and removes the insert markers, including nested ones. Any other range
        /// type throws.
        /// </summary>
        private void AcceptRangeRevision(RevisionRangeStart revisionRange)
        {
            if (revisionRange is DeleteRangeStart)
            {
                this.Document.Selection.SelectAnnotationRange(revisionRange);
                this.DeleteSelectionNoTrackChanges(false);
            }
            else if (revisionRange is InsertRangeStart)
            {
                // If the all the row elements are inserted, it means the row is inserted as well. 
                // In that case we need to clear the row's revision info
                foreach (TableRow row in this.GetTableRowsInRange(revisionRange))
                {
                    if (row.IsInserted)
                    {
                        ClearTableRowRevisionInfoCommandContext context = new ClearTableRowRevisionInfoCommandContext(this.Document, row);
                        DocumentCommands.ClearTableRowRevisionInfo.Execute(context);
                    }
                }
                // Nested insert ranges are collected into an array before removal, because the
                // removal commands change the document being enumerated.
                IEnumerable<InsertRangeStart> insertedRevisions = this.GetNestedRevisionsOfType<InsertRangeStart>(revisionRange).ToArray();
                this.ExecuteRemoveInsertRangesInScope(insertedRevisions);
            }
            else
            {
                throw new InvalidOperationException("Unknown RevisionRangeStart type: " + revisionRange.GetType().Name);
            }
        }

        /// <summary>
        /// A deleted row is removed for good. An inserted row has its revision flag cleared and its
        /// insert ranges removed, so its content stays as normal text. A row with neither flag
        /// throws.
        /// </summary>
        private void AcceptTableRowRevision(TableRow row)
        {
            if (row.IsDeleted)
            {
                this.ExecuteDeleteRowOrTableCommand(row);
            }
            else if (row.IsInserted)
            {
                ClearTableRowRevisionInfoCommandContext context = new ClearTableRowRevisionInfoCommandContext(this.Document, row);
                DocumentCommands.ClearTableRowRevisionInfo.Execute(context);
                IEnumerable<InsertRangeStart> insertedRevisions = row.EnumerateChildrenOfType<InsertRangeStart>().ToArray();
                this.ExecuteRemoveInsertRangesInScope(insertedRevisions);
            }
            else
            {
                throw new InvalidOperationException("Table revision not valid");
            }
        }

        /// <summary>
        /// A deleted paragraph is removed for good, and an inserted one just has its revision info
        /// cleared. A paragraph with neither flag throws.
        /// </summary>
        private void AcceptParagraphRevision(Paragraph paragraph)
        {
            if (paragraph.IsDeleted)
            {
                this.ExecuteDeleteParagraphCommand(paragraph);
            }
            else if (paragraph.IsInserted)
            {
                ClearDocumentElementhRevisionInfoCommandContext<Paragraph> context = new ClearDocumentElementhRevisionInfoCommandContext<Paragraph>(this.Document, paragraph);
                DocumentCommands.ClearParagraphRevisionInfo.Execute(context);
            }
            else
            {
                throw new InvalidOperationException("Table revision not valid");
            }
        }

        /// <summary>
        /// Same as AcceptFormattingRevision, but the commands get false, meaning reject.
        /// </summary>
        private void RejectFormattingRevision(Revision revision)
        {
            if (revision.FormattedElements.First() is Span)
            {
                this.Document.Selection.Clear();
                this.Document.Selection.AddSelectionRange(revision.SelectionRange.CreateCopy());
                SpanFormattingRevisionCommandContext context = new SpanFormattingRevisionCommandContext(this.Document, false);
                DocumentCommands.SpanFormattingRevision.Execute(context);
            }
            else
            {
                foreach (DocumentElement documentElement in revision.FormattedElements)
                {
                    DocumentElementFormattingRevisionCommandContext context = new DocumentElementFormattingRevisionCommandContext(this.Document, documentElement, false);
                    DocumentCommands.DocumentElementFormattingRevision.Execute(context);
                }
            }
        }

        /// <summary>
        /// Rejecting a delete range brings its content back. Deleted rows in the range lose their
        /// flag, and the delete markers, including nested ones, are removed. Rejecting an insert
        /// range deletes its content without tracking. Any other range type throws.
        /// </summary>
        private void RejectRangeRevision(RevisionRangeStart revisionRange)
        {
            if (revisionRange is DeleteRangeStart)
            {
                foreach (TableRow row in this.GetTableRowsInRange(revisionRange))
                {
                    if (row.IsDeleted)
                    {
                        ClearTableRowRevisionInfoCommandContext context = new ClearTableRowRevisionInfoCommandContext(this.Document, row);
                        DocumentCommands.ClearTableRowRevisionInfo.Execute(context);
                    }
                }
                IEnumerable<DeleteRangeStart> removedRevisions = this.GetNestedRevisionsOfType<DeleteRangeStart>(revisionRange).ToArray();
                this.ExecuteRemoveDeleteRangesInScope(removedRevisions);
            }
            else if (revisionRange is InsertRangeStart)
            {
                this.Document.Selection.SelectAnnotationRange(revisionRange);
                this.DeleteSelectionNoTrackChanges(false);
            }
            else
            {
                throw new InvalidOperationException("Unknown RevisionRangeStart type: " + revisionRange.GetType().Name);
            }
        }

        /// <summary>
        /// Rejecting a deleted row keeps it, clearing its flag and removing its delete ranges;
        /// rejecting an inserted row removes it. A row with neither flag throws. When a branch
        /// succeeds, the method ends with an empty selection.
        /// </summary>
        private void RejectTableRowRevision(TableRow row)
        {
            if (row.IsDeleted)
            {
                ClearTableRowRevisionInfoCommandContext context = new ClearTableRowRevisionInfoCommandContext(this.Document, row);
                DocumentCommands.ClearTableRowRevisionInfo.Execute(context);

                IEnumerable<DeleteRangeStart> deletedRevisions = row.EnumerateChildrenOfType<DeleteRangeStart>().ToArray();
                this.ExecuteRemoveDeleteRangesInScope(deletedRevisions);
            }
            else if (row.IsInserted)
            {
                this.ExecuteDeleteRowOrTableCommand(row);
            }
            else
            {
                throw new InvalidOperationException("Table revision not valid");
            }
            this.Document.Selection.Clear();
        }

        /// <summary>
        /// Unlike the accept path, a paragraph with neither flag set is left alone instead of
        /// throwing.
        /// </summary>
        private void RejectParagraphRevision(Paragraph paragraph)
        {
            // A deleted paragraph is restored here. An inserted paragraph is removed.
            if (paragraph.IsDeleted)
            {
                ClearDocumentElementhRevisionInfoCommandContext<Paragraph> context = new ClearDocumentElementhRevisionInfoCommandContext<Paragraph>(this.Document, paragraph);
                DocumentCommands.ClearParagraphRevisionInfo.Execute(context);
            }
            else if (paragraph.IsInserted)
            {
                this.ExecuteDeleteParagraphCommand(paragraph);
            }
        }

        /// <summary>
        /// Builds a selection from the paragraph's start to its end, including its paragraph mark,
        /// and runs the delete-paragraph command only if that command reports it can run.
        /// </summary>
        private void ExecuteDeleteParagraphCommand(Paragraph paragraph)
        {
            SelectionRange sel = new SelectionRange();
            sel.StartPosition = new DocumentPosition(this.Document);
            sel.StartPosition.MoveToStartOfDocumentElement(paragraph);
            sel.EndPosition = new DocumentPosition(sel.StartPosition);
            sel.EndPosition.MoveToEndOfDocumentElement(paragraph);
            sel.IsLastParagraphSymbolSelected = true;
            DeleteParagraphCommandContext context = new DeleteParagraphCommandContext(this.Document, sel);
            if (DocumentCommands.DeleteParagraph.CanExecute(context))
            {
                DocumentCommands.DeleteParagraph.Execute(context);
            }
        }

        /// <summary>
        /// Removes each delete range in the given order. For the last range only, it records the
        /// position just after that range's end. If that position is at a paragraph end once the
        /// range is gone, the paragraph's revision info is cleared too, so the paragraph mark is
        /// not left flagged after its range goes away. Last is evaluated on each pass, so callers
        /// pass arrays.
        /// </summary>
        private void ExecuteRemoveDeleteRangesInScope(IEnumerable<DeleteRangeStart> deleteRangesToRemove)
        {
            foreach (DeleteRangeStart deleteRangeStart in deleteRangesToRemove)
            {
                DocumentPosition nextParagraphStart = null;
                if (deleteRangeStart == deleteRangesToRemove.Last())
                {
                    // The position is taken before the command runs, while the end marker still
                    // has a layout box to anchor to.
                    nextParagraphStart = new DocumentPosition(this.Document, true);
                    // Get the index of the last inline and add one to get the index of the return character.
                    nextParagraphStart.MoveToInline((InlineLayoutBox)deleteRangeStart.End.LastLayoutBox, 0);
                    nextParagraphStart.MoveToNext();
                }

                DocumentCommands.DeleteDeleteRevisionRange.Execute(new DeleteRevisionRangeCommandContext(this.Document, deleteRangeStart));

                // The paragraph's revision info is only cleared when the recorded position sits on
                // a paragraph end and the paragraph still has revisions.
                if (nextParagraphStart != null && DocumentPosition.IsAtParagraphEnd(nextParagraphStart))
                {
                    Paragraph paragraph = nextParagraphStart.GetCurrentParagraphBox().AssociatedParagraph;
                    if (paragraph.HasRevisions)
                    {
                        ClearDocumentElementhRevisionInfoCommandContext<Paragraph> context = new ClearDocumentElementhRevisionInfoCommandContext<Paragraph>(this.Document, paragraph);
                        DocumentCommands.ClearParagraphRevisionInfo.Execute(context);
                    }
                }
            }
        }

        /// <summary>
        /// Runs one command per insert range, in the given order, which removes that range so its
        /// content is no longer marked as inserted.
        /// </summary>
        private void ExecuteRemoveInsertRangesInScope(IEnumerable<InsertRangeStart> insertRangesToRemove)
        {
            foreach (InsertRangeStart insertRangeStart in insertRangesToRemove)
            {
                DocumentCommands.DeleteInsertRevisionRange.Execute(new DeleteRevisionRangeCommandContext(this.Document, insertRangeStart));
            }
        }
    }
}
