using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Commands.Annotations;
using Telerik.Windows.Documents.Commands.Annotations.Bookmarks;
using Telerik.Windows.Documents.Commands.Annotations.Comments;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.UI;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represent a document editor which performs high-level operations with a document.
    /// </summary>
    public partial class RadDocumentEditor : IDocumentEditor, ITextInputCommandsHandler
    {
        #region Constants

        /// <summary>
        /// Upper bound, in characters, for inserted text when it is shown as an undo display
        /// string.
        /// </summary>
        private const int InsertTextDisplayStringMaxLength = 50;

        #endregion

        private readonly RadDocument document;
        private readonly PermissionChecker permissionChecker;

        /// <summary>
        /// Gets the document instance.
        /// </summary>
        public RadDocument Document
        {
            get
            {
                return this.document;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user can edit ranges not allowed by the document protection.
        /// </summary>
        public bool RespectDocumentProtection
        {
            get
            {
                return this.permissionChecker.RespectDocumentProtection;
            }
            set
            {
                this.permissionChecker.RespectDocumentProtection = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the document editor will respect the read only ranges in the document.
        /// </summary>
        public bool RespectReadOnlyRanges
        {
            get
            {
                return this.permissionChecker.RespectReadOnlyRanges;
            }
            set
            {
                this.permissionChecker.RespectReadOnlyRanges = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the document editor will respect the non-deletable ranges in the document.
        /// </summary>
        public bool RespectNonDeletableRanges
        {
            get
            {
                return this.permissionChecker.RespectNonDeletableRanges;
            }
            set
            {
                this.permissionChecker.RespectNonDeletableRanges = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ControlKey or ShiftKey with Enter key will break the paragraph.
        /// </summary>
        public bool AcceptsReturn { get; set; }

        private FieldDisplayMode FieldsDisplayMode
        {
            get
            {
                return this.Document.FieldsDisplayMode;
            }
        }

        private DocumentHistory History
        {
            get
            {
                return this.Document.History;
            }
        }

        private DocumentSelection Selection
        {
            get
            {
                return this.Document.Selection;
            }
        }

        private DocumentPosition CaretPosition
        {
            get
            {
                return this.Document.CaretPosition;
            }
        }

        private bool IsTrackChangesEnabled
        {
            get
            {
                return this.Document.IsTrackChangesEnabled;
            }
        }

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RadDocumentEditor"/> class.
        /// </summary>
        /// <param name="document">The document.</param>
        public RadDocumentEditor(RadDocument document)
        {
            // A null document throws at once, since every operation reads the document's history,
            // selection and caret.
            Guard.ThrowExceptionIfNull(document, "document");

            this.document = document;
            // All permission flags below are stored in this checker, so every edit consults the
            // same settings.
            this.permissionChecker = new PermissionChecker(this.document);
            // By default, Enter combined with Control or Shift breaks the paragraph.
            this.AcceptsReturn = true;
        }

        #endregion

        #region History operations

        /// <summary>
        /// Undoes the last operation.
        /// </summary>
        public void Undo()
        {
            // Undo and Redo do nothing when the history has nothing to undo or redo.
            if (this.Document.History.CanUndo)
            {
                this.Document.History.Undo();
            }
        }

        /// <summary>
        /// Redoes the last operation.
        /// </summary>
        public void Redo()
        {
            if (this.Document.History.CanRedo)
            {
                this.Document.History.Redo();
            }
        }

        /// <summary>
        /// Marks the beginning of a block that is undone together when Undo is called.
        /// </summary>
        public void BeginUndoGroup()
        {
            this.Document.History.BeginUndoGroup();
        }

        /// <summary>
        /// Cancels the currently open undo group.
        /// </summary>
        public void CancelUndoGroup()
        {
            // The history is required to be in an open group before cancelling; otherwise an
            // InvalidOperationException is thrown here.
            if (!this.Document.History.IsInUndoGroup)
            {
                throw new InvalidOperationException(
                    "Cannot perform this action if not in undo group.");
            }

            this.Document.History.CancelUndoGroup();
        }

        /// <summary>
        /// Marks the closing of an block that is undone together when Undo is called.
        /// </summary>
        public void EndUndoGroup()
        {
            // This overload ends the group without the open-group check that the overload taking
            // display text makes.
            this.Document.History.EndUndoGroup(string.Empty);
        }

        /// <summary>
        /// Marks the closing of an block that is undone together when Undo is called.
        /// </summary>
        /// <param name="groupDisplayText">The display text for Undo.</param>
        public void EndUndoGroup(string groupDisplayText)
        {
            if (!this.Document.History.IsInUndoGroup)
            {
                throw new InvalidOperationException("Cannot perform this action if not in undo group.");
            }

            this.Document.History.EndUndoGroup(groupDisplayText);
        }

        /// <summary>
        /// Looks up the localized text shown for an undo group from a resource key.
        /// </summary>
        private string GetDisplayText(string resourceStringKey)
        {
            return Telerik.Windows.Controls.LocalizationManager.GetString(resourceStringKey);
        }

        #endregion

        #region Insert bookmark

        /// <summary>
        /// Inserts a bookmark at the selected text.
        /// </summary>
        /// <param name="bookmarkName">The bookmark name.</param>
        public void InsertBookmark(string bookmarkName)
        {
            DocumentPosition start = null;
            DocumentPosition end = null;
            this.GetAnnotationStartEndPosition(out start, out end);

            this.InsertBookmarkInternal(bookmarkName, start, end);
        }

        private bool InsertBookmarkInternal(string bookmarkName, DocumentPosition start, DocumentPosition end)
        {
            // The permission check runs before the undo group opens. A refusal changes nothing and
            // returns false.
            if (!this.permissionChecker.HasEditingPermissions(false, start, end))
            {
                return false;
            }

            // All steps inside the scope are undone as one unit, under the localized command name.
            using (UndoGroupScope undoScope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertBookmarkCommand_Name")))
            {
                // A bookmark name is kept unique: a bookmark with the same name is removed first,
                // and both the removal and the new insert fall inside one undo group.
                BookmarkRangeStart existingBookmark = this.Document.GetBookmarkByName(bookmarkName);
                if (existingBookmark != null)
                {
                    DeleteBookmarkCommandContext deleteCommandContext = new DeleteBookmarkCommandContext(this.Document, existingBookmark);
                    DocumentCommands.DeleteBookmark.Execute(deleteCommandContext);
                }

                InsertBookmarkCommandContext insertCommandContext = new InsertBookmarkCommandContext(this.document, bookmarkName, start, end);
                DocumentCommands.InsertBookmark.Execute(insertCommandContext);
            }

            return true;
        }

        #endregion

        #region Delete bookmark

        /// <summary>
        /// Deletes a bookmark by a specified bookmark name.
        /// </summary>
        /// <param name="bookmarkName">The bookmark name.</param>
        public void DeleteBookmark(string bookmarkName)
        {
            // An unknown name is ignored silently.
            BookmarkRangeStart bookmarkToDelete = this.Document.GetBookmarkByName(bookmarkName);
            if (bookmarkToDelete != null)
            {
                this.DeleteBookmark(bookmarkToDelete);
            }
        }

        /// <summary>
        /// Deletes a bookmark by a specified bookmark range start.
        /// </summary>
        /// <param name="bookmarkRangeStart">The bookmark range start.</param>
        public void DeleteBookmark(BookmarkRangeStart bookmarkRangeStart)
        {
            // A null range start throws; a range the user may not edit is left in place without
            // error.
            Guard.ThrowExceptionIfNull(bookmarkRangeStart, "bookmarkRangeStart");

            if (!this.permissionChecker.HasEditingPermissionsForAnnotationRange(bookmarkRangeStart, false))
            {
                return;
            }

            using (UndoGroupScope undoScope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_DeleteBookmarkCommand_Name")))
            {
                DeleteBookmarkCommandContext commandContext = new DeleteBookmarkCommandContext(this.Document, bookmarkRangeStart);
                DocumentCommands.DeleteBookmark.Execute(commandContext);
            }
        }

        #endregion

        #region Comments

        /// <summary>
        /// Inserts the comment.
        /// </summary>
        /// <param name="comment">The comment.</param>
        public void InsertComment(Comment comment)
        {
            // Layout has to be current before the comment range is computed from the selection or
            // caret.
            this.Document.EnsureDocumentMeasuredAndArranged();

            DocumentPosition start;
            DocumentPosition end;
            this.document.GetCommentStartEndPosition(out start, out end);
            if (!this.permissionChecker.HasEditingPermissions(false, start, end))
            {
                return;
            }

            using (UndoGroupScope undoScope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertCommentCommand_Name")))
            {
                InsertCommentCommandContext commandContext = new InsertCommentCommandContext(this.Document, start, end, comment);
                DocumentCommands.InsertComment.Execute(commandContext);
            }
        }

        /// <summary>
        /// Deletes the comment that is at the selection start or caret position.
        /// </summary>
        public void DeleteComment()
        {
            Inline inline = CommandHelper.GetInlineFromCaretPositionOrSelection(this.Document);
            if (inline == null)
            {
                return;
            }

            // Takes the first comment range that contains the inline. When ranges overlap, which
            // one comes first depends on GetContainingAnnotationRanges.
            CommentRangeStart comment = this.Document.GetContainingAnnotationRanges<CommentRangeStart>(inline, true).FirstOrDefault();
            if (comment == null)
            {
                return;
            }

            this.DeleteComment(comment);
        }

        /// <summary>
        /// Deletes the comment.
        /// </summary>
        /// <param name="commentRangeStart">The comment range start marker.</param>
        public void DeleteComment(CommentRangeStart commentRangeStart)
        {
            if (!this.permissionChecker.HasEditingPermissionsForAnnotationRange(commentRangeStart, false))
            {
                return;
            }

            using (UndoGroupScope undoScope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_DeleteCommentCommand_Name")))
            {
                DeleteCommentCommandContext commandContext = new DeleteCommentCommandContext(this.Document, commentRangeStart);
                DocumentCommands.DeleteComment.Execute(commandContext);
            }
        }

        /// <summary>
        /// Deletes all comments in the document.
        /// </summary>
        public void DeleteAllComments()
        {
            using (UndoGroupScope undoScope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_DeleteAllCommentsCommand_Name")))
            {
                // Deleted in reverse document order, so removing one comment's markers does not
                // shift the comments still waiting to be visited.
                IEnumerable<CommentRangeStart> commentRangeStarts = this.Document.EnumerateChildrenOfType<CommentRangeStart>().Reverse();
                foreach (CommentRangeStart commentRangeStart in commentRangeStarts)
                {
                    if (!this.permissionChecker.HasEditingPermissionsForAnnotationRange(commentRangeStart, false))
                    {
                        // Stops at the first comment the user may not edit. Comments already
                        // deleted in this loop stay deleted as part of the same undo group.
                        return;
                    }

                    DeleteCommentCommandContext commandContext = new DeleteCommentCommandContext(this.Document, commentRangeStart);
                    DocumentCommands.DeleteComment.Execute(commandContext);
                }
            }
        }


        #endregion

        #region Permission range

        /// <summary>
        /// Inserts a permission range end to the selection.
        /// </summary>
        /// <param name="permissionInfos">The permission infos.</param>
        public void InsertPermissionRange(IEnumerable<PermissionRangeInfo> permissionInfos)
        {
            this.InsertPermissionRangeInternal(permissionInfos);
        }

        private bool InsertPermissionRangeInternal(IEnumerable<PermissionRangeInfo> permissionInfos)
        {
            DocumentPosition start = null;
            DocumentPosition end = null;
            this.GetAnnotationStartEndPosition(out start, out end);

            if (!this.permissionChecker.HasEditingPermissions(false, start, end))
            {
                return false;
            }

            using (UndoGroupScope undoScope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertPermissionRangeCommand_Name")))
            {
                foreach (PermissionRangeInfo permissionInfo in permissionInfos)
                {
                    PermissionRangeStart permissionRangeStart = new PermissionRangeStart() { Info = permissionInfo };
                    PermissionRangeEnd permissionRangeEnd = new PermissionRangeEnd();

                    InsertAnnotationRangeCommandContext insertAnnotationRangeCommandContext =
                        new InsertAnnotationRangeCommandContext(this.Document, start, end, permissionRangeStart,
                                                                permissionRangeEnd);

                    DocumentCommands.InsertAnnotationRange.Execute(insertAnnotationRangeCommandContext);

                    // The inserted end marker now sits just before end, so it is read back from
                    // there. The start moves past the new start marker and end moves onto the new
                    // end marker. The next permission range is then nested inside this one,
                    // covering the same content.
                    PermissionRangeEnd insertedRangeEnd = (PermissionRangeEnd)end.GetPreviousInline();
                    start.MoveToInline(insertedRangeEnd.Start);
                    start.MoveToNext();
                    end.MoveToInline(insertedRangeEnd);
                }

                // The caret and the selection are set to the innermost range just inserted and
                // then saved, so undo and redo restore this selection.
                this.Document.CaretPosition.MoveToPosition(start);
                this.Document.Selection.Clear();
                this.document.Selection.AddSelectionStart(start);
                this.Document.Selection.AddSelectionEnd(end);

                DocumentCommands.SavePositionAndSelection.Execute(new SavePositionAndSelectionCommandContext(this.Document));
            }

            return true;
        }

        /// <summary>
        /// Deletes a permission range end from the selection.
        /// </summary>
        /// <param name="permissionRangeStart">The start of the permission range.</param>
        public void DeletePermissionRange(PermissionRangeStart permissionRangeStart)
        {
            this.DeletePermissionRangeInternal(permissionRangeStart);
        }

        private bool DeletePermissionRangeInternal(PermissionRangeStart permissionRangeStart)
        {
            if (!this.permissionChecker.HasEditingPermissionsForAnnotationRange(permissionRangeStart, false))
            {
                return false;
            }

            using (UndoGroupScope undoScope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_DeletePermissionRangeCommand_Name")))
            {
                DeleteAnnotationRangeCommandContext commandContext = new DeleteAnnotationRangeCommandContext(this.Document, permissionRangeStart);
                DocumentCommands.DeleteAnnotationRange.Execute(commandContext);
            }

            return true;
        }

        /// <summary>
        /// Updates the permission ranges in the selection.
        /// </summary>
        /// <param name="permissionsToAdd">The permissions to add.</param>
        /// <param name="permissionsToRemove">The permissions to remove.</param>
        public void UpdatePermissionRanges(IEnumerable<PermissionRangeInfo> permissionsToAdd, IEnumerable<PermissionRangeInfo> permissionsToRemove)
        {
            using (UndoGroupScope undoScope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertPermissionRangeCommand_Name")))
            {
                // Inserting and deleting share one outer undo group, so a single Undo reverts the
                // whole update. Cancelling the scope when either step is refused discards the
                // partial changes.
                if (!this.InsertPermissionRangeInternal(permissionsToAdd))
                {
                    undoScope.Cancel();
                    return;
                }

                // The ranges to delete are collected before any deletion starts, so the deletions
                // do not change the selected boxes being scanned.
                HashSet<PermissionRangeStart> permissionRangesToDelete = this.GetPermissionRangesToDelete(permissionsToRemove);

                foreach (PermissionRangeStart permissionRangeToDelete in permissionRangesToDelete)
                {
                    if (!this.DeletePermissionRangeInternal(permissionRangeToDelete))
                    {
                        undoScope.Cancel();
                        return;
                    }
                }
            }
        }

        private HashSet<PermissionRangeStart> GetPermissionRangesToDelete(IEnumerable<PermissionRangeInfo> permissionsToRemove)
        {
            HashSet<Inline> checkedInlines = new HashSet<Inline>();
            HashSet<PermissionRangeInfo> permissionRangeInfosToRemove = new HashSet<PermissionRangeInfo>(permissionsToRemove);
            HashSet<PermissionRangeStart> result = new HashSet<PermissionRangeStart>();
            foreach (InlineLayoutBox inlineLayoutBox in this.Selection.GetSelectedBoxes())
            {
                // Several layout boxes can belong to one inline. Each inline is checked only once,
                // and the HashSet of results also drops duplicate range starts.
                if (checkedInlines.Add(inlineLayoutBox.AssociatedInline))
                {
                    IEnumerable<PermissionRangeStart> containingPermissions = this.Document.GetContainingAnnotationRanges<PermissionRangeStart>(inlineLayoutBox.AssociatedInline, true);
                    foreach (PermissionRangeStart containingPermission in containingPermissions)
                    {
                        // Ranges are matched on their PermissionRangeInfo through HashSet
                        // equality. Only ranges that contain a selected inline and carry one of
                        // the requested infos are removed.
                        if (permissionRangeInfosToRemove.Contains(containingPermission.Info))
                        {
                            result.Add(containingPermission);
                        }
                    }
                }
            }
            return result;
        }

        #endregion

        #region Read only range

        /// <summary>
        /// Inserts a new read only range in the document.
        /// </summary>
        public void InsertReadOnlyRange()
        {
            // An empty selection would give a read-only range with no content, so nothing is
            // inserted.
            if (this.Document.Selection.IsEmpty)
            {
                return;
            }

            this.InsertAnnotationRange(new ReadOnlyRangeStart(), new ReadOnlyRangeEnd());
        }

        /// <summary>
        /// Deletes a read only range in a document.
        /// </summary>
        public void DeleteReadOnlyRange()
        {
            // With several selection ranges it is unclear which read-only range is meant, so
            // nothing is deleted.
            if (this.Document.Selection.Ranges.Count > 1)
            {
                return;
            }

            ReadOnlyRangeStart readOnlyRangeStart = this.GetReadOnlyRangeToDelete();

            if (readOnlyRangeStart == null)
            {
                return;
            }

            this.DeleteReadOnlyRange(readOnlyRangeStart);
        }

        /// <summary>
        /// Deletes the read only range.
        /// </summary>
        /// <param name="readOnlyRangeStart">The read only range start.</param>
        public void DeleteReadOnlyRange(ReadOnlyRangeStart readOnlyRangeStart)
        {
            Guard.ThrowExceptionIfNull(readOnlyRangeStart, "readOnlyRangeStart");

            if (!this.permissionChecker.HasEditingPermissionsForAnnotationRange(readOnlyRangeStart, false))
            {
                return;
            }

            using (UndoGroupScope undoScope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_DeleteReadOnlyRangeCommand_Name")))
            {
                DeleteAnnotationRangeCommandContext commandContext = new DeleteAnnotationRangeCommandContext(this.Document, readOnlyRangeStart);
                DocumentCommands.DeleteAnnotationRange.Execute(commandContext);
            }
        }

        private ReadOnlyRangeStart GetReadOnlyRangeToDelete()
        {
            // With no selection, the read-only range is looked up from the inline box at the
            // caret; a caret with no box yields null.
            if (this.Document.Selection.IsEmpty)
            {
                InlineLayoutBox layoutBox = this.Document.CaretPosition.GetCurrentInlineBox();
                if (layoutBox == null)
                {
                    return null;
                }

                return this.Document.GetContainingAnnotationRanges<ReadOnlyRangeStart>(layoutBox.AssociatedInline, false).FirstOrDefault();
            }

            foreach (SelectionRange selectionRange in this.Document.Selection.Ranges)
            {
                // Each selection range is widened to whole boxes by hierarchical index. The first
                // range that touches a read-only range decides the result.
                HierarchicalIndex startLine = HierarchicalIndex.GetHierarchicalIndexByBox(selectionRange.StartPosition.GetCurrentInlineBox(), 0);
                HierarchicalIndex endLine = HierarchicalIndex.GetHierarchicalIndexByBox(selectionRange.EndPosition.GetCurrentInlineBox(), 0);

                ReadOnlyRangeStart readOnly = this.Document.GetContainingAnnotationRanges<ReadOnlyRangeStart>(startLine, endLine).FirstOrDefault();
                if (readOnly != null)
                {
                    return readOnly;
                }
            }

            return null;
        }

        #endregion

        #region Footnotes/Endnotes

        /// <summary>
        /// Inserts a footnote at the caret position.
        /// </summary>
        public void InsertFootnote()
        {
            // Footnotes never need the last section re-laid out; only endnotes at document end do.
            this.InsertNoteInternal(Note.CreateDefaultFootnote(), new FootnoteRangeStart(), new FootnoteRangeEnd(), false);
        }

        /// <summary>
        /// Inserts a footnote at the caret position with predefined properties.
        /// </summary>
        /// <param name="footnote">The footnote.</param>
        public void InsertFootnote(Note footnote)
        {
            Guard.ThrowExceptionIfNull(footnote, "footnote");

            this.InsertNoteInternal(footnote, new FootnoteRangeStart(), new FootnoteRangeEnd(), false);
        }

        /// <summary>
        /// Inserts an endnote at the caret position.
        /// </summary>
        public void InsertEndnote()
        {
            this.InsertNoteInternal(Note.CreateDefaultEndnote(), new EndnoteRangeStart(), new EndnoteRangeEnd(), this.SouldInvalidateLastSectionOnInsertEndnote());
        }

        /// <summary>
        /// Inserts an endnote at the caret position with predefined properties.
        /// </summary>
        /// <param name="endnote">The endnote.</param>
        public void InsertEndnote(Note endnote)
        {
            Guard.ThrowExceptionIfNull(endnote, "endnote");

            this.InsertNoteInternal(endnote, new EndnoteRangeStart(), new EndnoteRangeEnd(), this.SouldInvalidateLastSectionOnInsertEndnote());
        }

        private bool SouldInvalidateLastSectionOnInsertEndnote()
        {
            // Re-layout is needed only when endnotes are collected at document end and the caret
            // is not already in the last section. Inserting there changes the last section's
            // content even though the edit happens elsewhere.
            return this.Document.EndnotesPosition == EndnotesPosition.DocumentEnd && 
                  this.CaretPosition.GetCurrentSectionBox().AssociatedSection != this.Document.Sections.Last;
        }

        private static void InvlalidateLastSection(RadDocument doc)
        {
            // Invalidating the boxes alone is not enough; UpdateLayout forces the measure and
            // arrange to happen now, so caret positioning afterwards sees the new layout.
            doc.Sections.Last.InvalidateAssociatedBoxesLayout();
            doc.UpdateLayout();
        }

        private void InsertNoteInternal(Note note, NoteRangeStartBase noteStart, NoteRangeEndBase noteEnd, bool shouldInvalidateLastSection)
        {
            Guard.ThrowExceptionIfNull(note, "note");

            // A new selection built for the document, together with the caret position, is
            // checked, because the note is inserted at the caret.
            if (!this.permissionChecker.HasEditingPermissions(false, new DocumentSelection(this.Document), this.Document.CaretPosition))
            {
                return;
            }

            string displayText = noteStart is FootnoteRangeStart ? this.GetDisplayText("Documents_Commands_InsertFootnoteCommand_Name") : this.GetDisplayText("Documents_Commands_InsertEndnoteCommand_Name");
            using (UndoGroupScope undoScope = new UndoGroupScope(this.Document, displayText))
            {
                // Footnote/Endnote have to be at the beginning of a text. The insertion works only if the selection is cleared.
                if (!this.Document.Selection.IsEmpty)
                {
                    // The position and selection are saved before clearing, so undo can restore
                    // what the user had selected before the note was inserted.
                    DocumentCommands.SavePositionAndSelection.Execute(new SavePositionAndSelectionCommandContext(this.Document));
                    this.Document.Selection.Clear();
                }

                if (shouldInvalidateLastSection)
                {
                    // if they added an end note to the last section, we invalidate the last section so the caret is moved to the next page
                    DocumentCommands.DelegateCommand.Execute(new DelegateCommandContext(this.Document, null, new Action<RadDocument>(RadDocumentEditor.InvlalidateLastSection)));
                }

                DocumentFragment fragment = this.CreateFootnoteFragment(note, noteStart, noteEnd);
                this.InsertFragmentInternal(fragment);

                if (shouldInvalidateLastSection)
                {
                    // if they added an end note to the last section, we invalidate the last section against so the caret is restored correctly
                    DocumentCommands.DelegateCommand.Execute(new DelegateCommandContext(this.Document, new Action<RadDocument>(RadDocumentEditor.InvlalidateLastSection), null));
                }
            }
        }

        private DocumentFragment CreateFootnoteFragment(Note footnote, NoteRangeStartBase noteStart, NoteRangeEndBase noteEnd)
        {
            // The end marker carries the Note and is paired with the start marker before either is
            // added. The fragment order is start marker, reference span, end marker.
            noteEnd.Note = footnote;
            noteEnd.PairWithStart(noteStart);
            DocumentFragment fragment = new DocumentFragment();
            fragment.Add(noteStart);
            Span span = noteStart.CreateSpan();
            // The reference span takes the note body's font only when the first span of the body
            // sets it locally. A font that is inherited or comes from a style leaves the span's
            // default in place.
            FontFamily fontFamilyFromNote = this.GetFontFamilyFromNote(footnote);
            if (fontFamilyFromNote != null)
            {
                span.FontFamily = fontFamilyFromNote;
            }

            fragment.Add(span);
            fragment.Add(noteEnd);
            return fragment;
        }

        private FontFamily GetFontFamilyFromNote(Note note)
        {
            if (note.Body == null)
            {
                return null;
            }

            Span firstSpan = note.Body.EnumerateChildrenOfType<Span>().FirstOrDefault();
            // Covers a body with no spans as well as a font that is not set locally.
            if (firstSpan == null || firstSpan.GetPropertyValueSource(Span.FontFamilyProperty) != RadValueSource.Local)
            {
                return null;
            }

            return firstSpan.FontFamily;
        }

        #endregion

        #region Hyperlinks

        /// <summary>
        /// Inserts a hyperlink with specified hyperlink info to the selected text.
        /// </summary>
        /// <param name="hyperlinkInfo">The hyperlink info.</param>
        /// <param name="hyperlinkStyle">The hyperlink style.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("The parameter hyperlinkStyle is not used. The document hyperlink style will be used instead")]
        [Browsable(false)]
        public void InsertHyperlink(HyperlinkInfo hyperlinkInfo, StyleDefinition hyperlinkStyle)
        {
            // The style argument is ignored; the document's hyperlink style is used instead.
            this.InsertHyperlink(hyperlinkInfo);
        }

        /// <summary>
        /// Inserts a hyperlink with specified hyperlink info to a specified text.
        /// </summary>
        /// <param name="hyperlinkInfo">The hyperlink info.</param>
        /// <param name="hyperlinkText">The hyperlink text.</param>
        /// <param name="hyperlinkStyle">The hyperlink style.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("The parameter hyperlinkStyle is not used. The document hyperlink style will be used instead")]
        [Browsable(false)]
        public void InsertHyperlink(HyperlinkInfo hyperlinkInfo, string hyperlinkText, StyleDefinition hyperlinkStyle)
        {
            this.InsertHyperlink(hyperlinkInfo, hyperlinkText);
        }

        /// <summary>
        /// Inserts a hyperlink with specified hyperlink info to the selected text.
        /// </summary>
        /// <param name="hyperlinkInfo">The hyperlink info.</param>
        public void InsertHyperlink(HyperlinkInfo hyperlinkInfo)
        {
            if (this.Document.Selection.Ranges.Count == 1)
            {
                // Only a single selection range is supported. With several ranges, or in any other
                // case, the call does nothing. An empty selection yields an empty fragment.
                DocumentFragment fragment = this.Document.Selection.CopySelectedDocumentElements(false);
                this.InsertHyperlinkInternal(hyperlinkInfo, fragment);
            }
        }

        /// <summary>
        /// Inserts a hyperlink with specified hyperlink info to a specified text.
        /// </summary>
        /// <param name="hyperlinkInfo">The hyperlink ionformation.</param>
        /// <param name="hyperlinkText">The text.</param>
        public void InsertHyperlink(HyperlinkInfo hyperlinkInfo, string hyperlinkText)
        {
            DocumentFragment fragment = new DocumentFragment();
            // The hyperlink text becomes a single span with default formatting.
            fragment.Add(new Span(hyperlinkText));
            this.InsertHyperlinkInternal(hyperlinkInfo, fragment);
        }

        /// <summary>
        /// Inserts a hyperlink with specified hyperlink info to the specified inlines.
        /// </summary>
        /// <param name="hyperlinkInfo">The hyperlink info.</param>
        /// <param name="inlines">The inlines.</param>
        public void InsertHyperlink(HyperlinkInfo hyperlinkInfo, IEnumerable<Inline> inlines)
        {
            DocumentFragment fragment = new DocumentFragment();
            foreach (Inline inline in inlines)
            {
                // Existing hyperlink start and end markers are skipped, so the new hyperlink does
                // not nest or break on markers copied from an older link.
                if (!(inline is IHyperlinkRangeMarker))
                {
                    fragment.Add(inline);
                }
            }

            this.InsertHyperlinkInternal(hyperlinkInfo, fragment);
        }

        private bool InsertHyperlinkInternal(HyperlinkInfo hyperlinkInfo, DocumentFragment fragment)
        {
            // Null selection and position are passed, so the check uses the document's current
            // selection and caret rather than a specific range.
            if (!this.permissionChecker.HasEditingPermissions(false, (DocumentSelection)null, (DocumentPosition)null))
            {
                return false;
            }

            fragment = this.PrepareHyperlinkFragment(fragment);
            InsertHyperlinkCommandContext context = new InsertHyperlinkCommandContext(this.Document, hyperlinkInfo, fragment);

            // CanExecute is checked before the undo group opens, so a refused hyperlink leaves no
            // empty undo entry.
            if (!DocumentCommands.InsertHyperlink.CanExecute(context))
            {
                return false;
            }

            using (UndoGroupScope undoScope = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertHyperlinkCommand_Name")))
            {
                // Selected content is deleted first so the hyperlink fragment replaces it. If the
                // deletion is refused, the undo group is cancelled and nothing is inserted.
                if (!this.Document.Selection.IsEmpty && !this.DeleteSelection(false))
                {
                    undoScope.Cancel();
                    return false;
                }

                return DocumentCommands.InsertHyperlink.Execute(context);
            }
        }

        /// <summary>
        /// Deletes the hyperlink range at the current position and the text of the hyperlink.
        /// </summary>
        public void DeleteHyperlink()
        {
            // Deleting through the caret is supported only with an empty selection; with a
            // selection this does nothing.
            if (!this.document.Selection.IsEmpty)
            {
                return;
            }

            bool hasOneRun = false;
            HyperlinkRangeStart hyperlinkRangeStart = RadDocumentEditor.GetCurrentHyperlinkRangeStartToDelete(this.document, out hasOneRun);
            if (hyperlinkRangeStart == null)
            {
                return;
            }

            this.DeleteHyperlinkInternal(hyperlinkRangeStart, hasOneRun);
        }

        /// <summary>
        /// Deletes the hyperlink specified by a hyperlink range start. The hyperlink text is deleted as well.
        /// </summary>
        /// <param name="hyperlinkRangeStart">The hyperlink range start.</param>
        public void DeleteHyperlink(HyperlinkRangeStart hyperlinkRangeStart)
        {
            InlineLayoutBox currentBox = this.Document.CaretPosition.GetPreviousInlineBox();

            bool hasOneRun = false;
            // hasOneRun is true when the caret sits right after this hyperlink's end marker.
            // Without a caret box, or at any other position, it stays false.
            if (currentBox != null && currentBox.AssociatedInline == hyperlinkRangeStart.End)
            {
                hasOneRun = true;
            }

            this.DeleteHyperlinkInternal(hyperlinkRangeStart, hasOneRun);
        }
        #endregion
    }
}
