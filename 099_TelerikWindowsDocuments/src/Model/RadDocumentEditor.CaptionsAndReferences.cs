/*
 * Inserts and refreshes fields, builds numbered captions, inserts cross-references to headings and
 * captions, and applies style names to the selection. Each operation wraps its document commands
 * in an UndoGroupScope, so one undo reverts the whole step. Field display-mode changes and field
 * updates share one preparation path. The field's current content is first copied into the field's
 * stored fragments and then deleted, and only after that does the document command run. Caption
 * insertion and caption refreshing both build a SequentialField keyed by the caption label. When
 * the definition is linked to a heading, that field is preceded by a StyleReferenceField and a
 * separator. Cross-references first find or generate a bookmark around the target text, and then
 * insert a reference field that names it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Commands.Fields;
using Telerik.Windows.Documents.Commands.Styles.Spans;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.UI;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents an editor for <see cref="T:Telerik.Windows.Documents.Model.RadDocument" />.
    /// </summary>
    public partial class RadDocumentEditor : IDocumentEditor, ITextInputCommandsHandler
    {
        #region Field manipulation

        /// <summary>
        /// Returns false without changing the document when the editor lacks editing permissions or
        /// the InsertField command cannot execute for this context. Otherwise it inserts the field
        /// at the caret and returns true. The context gets a new Span built from currentSpanStyle,
        /// not the caller's instance.
        /// </summary>
        internal bool InsertFieldInternal(Field field, Span currentSpanStyle)
        {
            if (!this.permissionChecker.HasEditingPermissions(true))
            {
                return false;
            }
            InsertFieldCommandContext context = new InsertFieldCommandContext(this.Document, field, new Span(currentSpanStyle));

            if (!DocumentCommands.InsertField.CanExecute(context))
            {
                return false;
            }

            // toc stays null for any other field type. Only table of contents fields get the extra
            // preparation before the insert and the page-reference pass after it.
            TableOfContentsField toc = field as TableOfContentsField;
            TableOfContentsEditor tocEditor = null;
            // Every step below shares one undo group, so undo removes the field together with any
            // table of contents preparation and the after-insert commands.
            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertFieldCommand_Name")))
            {
                if (toc != null)
                {
                    tocEditor = new TableOfContentsEditor(this);
                    // The table of contents preparation runs before the generic before-insert
                    // commands, so both are recorded ahead of the actual insert.
                    tocEditor.ExecuteCommandsBeforeInsertTableOfContentsField(toc);
                }
                this.ExecuteCommandsBeforeInsert();

                // The copy of the caret is anchored to its current box index, so it can be
                // resolved again after the insert changes the layout. RestorePositionFromBoxIndex
                // below does that re-resolving.
                DocumentPosition positionBeforeInsert = new DocumentPosition(this.Document.CaretPosition);
                positionBeforeInsert.AnchorToCurrentBoxIndex();

                DocumentCommands.InsertField.Execute(context);

                positionBeforeInsert.RestorePositionFromBoxIndex();
                // The caret now sits after the inserted field, so this copy marks the end of the
                // inserted range. ExecuteCommandsAfterInsert receives it together with the
                // restored start.
                DocumentPosition positionAfterInsert = new DocumentPosition(this.Document.CaretPosition);

                if (toc != null)
                {
                    //When inserting a field, the caret is positioned after the field end.
                    //Therefore when we execute GetPreviousInlineBox() we get the field end.

                    FieldRangeEnd fieldEnd = (FieldRangeEnd)this.Document.CaretPosition.GetPreviousInlineBox().AssociatedInline;
                    // The start marker of the new field is passed on, so that only the
                    // page-reference fields inside this table of contents are updated.
                    tocEditor.UpdatePageReferenceFieldsInsideTableOfContents((FieldRangeStart)fieldEnd.Start);
                }
                this.ExecuteCommandsAfterInsert(positionBeforeInsert, positionAfterInsert);
            }
            return true;
        }

        /// <summary>
        /// This method follows the same gate as the insert path. It checks permissions against this
        /// field's annotation range, then checks CanExecute, and returns false if either fails.
        /// </summary>
        bool ChangeFieldDisplayModeInternal(FieldRangeStart fieldRangeStart, FieldDisplayMode fieldDisplayMode)
        {
            if (!this.permissionChecker.HasEditingPermissionsForAnnotationRange(fieldRangeStart, true))
            {
                return false;
            }

            ChangeFieldDisplayModeCommandContext context = new ChangeFieldDisplayModeCommandContext(this.Document, fieldRangeStart, fieldDisplayMode);

            if (!DocumentCommands.ChangeFieldDisplayMode.CanExecute(context))
            {
                return false;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ChangeFieldDisplayModeCommand_Name")))
            {
                // The preparation must run before the command. It stores the content of the
                // current mode in the field and removes the visible content, which leaves the
                // command an empty range to fill for the new mode.
                this.ExecuteCommandsBeforeChangeFieldDisplayMode(fieldRangeStart);
                DocumentCommands.ChangeFieldDisplayMode.Execute(context);
            }
            return true;
        }

        /// <summary>
        /// The method saves fragments first, while the content still exists, and then selects and
        /// deletes it. An empty field yields an empty selection, so nothing is deleted. Track
        /// changes is switched off during the deletion, so the removal is not recorded as a tracked
        /// revision. The finally block restores the previous flag even if DeleteSelection throws.
        /// </summary>
        void ExecuteCommandsBeforeChangeFieldDisplayMode(FieldRangeStart fieldStart)
        {
            this.SaveFieldFragments(fieldStart);

            this.SelectFieldContent(fieldStart);

            if (!this.Document.Selection.IsEmpty)
            {
                bool previousTrackChangesEnabled = this.Document.IsTrackChangesEnabled;
                this.Document.IsTrackChangesEnabled = false;
                try
                {
                    this.DeleteSelection(false);
                }
                finally
                {
                    this.Document.IsTrackChangesEnabled = previousTrackChangesEnabled;
                }
            }
        }

        /// <summary>
        /// If the outer field is shown as DisplayName, the method walks every inline strictly
        /// between its start and end markers. Each nested field start that is also shown as
        /// DisplayName gets its content saved under the Code mode. The outer field is then always
        /// saved under its current mode. For example, a DisplayName field containing one nested
        /// DisplayName field leaves the nested field with a Code fragment and the outer field with
        /// a DisplayName fragment.
        /// </summary>
        void SaveFieldFragments(FieldRangeStart fieldStart)
        {
            FieldDisplayMode fieldDisplayMode = fieldStart.Field.DisplayMode;
            if (fieldDisplayMode == FieldDisplayMode.DisplayName)
            {
                DocumentPosition fieldInlinesPosition = new DocumentPosition(this.Document);
                fieldInlinesPosition.MoveToStartOfDocumentElement(fieldStart);
                // This step moves past the outer start marker, so the loop begins at the first
                // inline inside the field.
                fieldInlinesPosition.MoveToNextInline();

                DocumentPosition fieldEndPosition = new DocumentPosition(this.Document);
                fieldEndPosition.MoveToStartOfDocumentElement(fieldStart.End);
                while (fieldInlinesPosition < fieldEndPosition)
                {
                    FieldRangeStart currentFieldStart = fieldInlinesPosition.GetCurrentInline() as FieldRangeStart;
                    if (currentFieldStart != null && currentFieldStart.Field.DisplayMode == FieldDisplayMode.DisplayName)
                    {
                        this.SaveFragment(currentFieldStart, FieldDisplayMode.Code);
                    }

                    fieldInlinesPosition.MoveToNextInline();
                }
            }

            // The outer field is saved last. Each SaveFragment call replaces the selection, so the
            // final selection covers the outer field's content.
            this.SaveFragment(fieldStart, fieldDisplayMode);
        }

        /// <summary>
        /// The fragment is copied from the document selection, so this call leaves the field's
        /// content selected as a side effect.
        /// </summary>
        void SaveFragment(FieldRangeStart fieldStart, FieldDisplayMode mode)
        {
            this.SelectFieldContent(fieldStart);
            DocumentFragment fragment = this.Document.Selection.CopySelectedDocumentElements();
            fieldStart.Field.SetFragmentByDisplayMode(mode, fragment);
        }

        /// <summary>
        /// The selection runs from just after the start marker to the start of the end marker. It
        /// therefore covers only the content between them and leaves out both markers. Any previous
        /// selection is cleared first.
        /// </summary>
        void SelectFieldContent(FieldRangeStart fieldStart)
        {
            DocumentPosition docPos = new DocumentPosition(this.Document);
            docPos.MoveToStartOfNextDocumentElement(fieldStart);
            DocumentPosition fieldEndPosition = new DocumentPosition(this.Document);
            fieldEndPosition.MoveToStartOfDocumentElement(fieldStart.End);

            this.Document.Selection.Clear();
            this.Document.Selection.AddSelectionStart(docPos);
            this.Document.Selection.AddSelectionEnd(fieldEndPosition);
        }

        /// <summary>
        /// Returns false when the permission check on the field's range fails or when CanExecute
        /// rejects the UpdateFieldCommandContext. Otherwise it updates the field inside one undo
        /// group and returns true.
        /// </summary>
        bool UpdateFieldInternal(FieldRangeStart fieldRangeStart, FieldDisplayMode fieldDisplayMode)
        {
            if (!this.permissionChecker.HasEditingPermissionsForAnnotationRange(fieldRangeStart, true))
            {
                return false;
            }

            UpdateFieldCommandContext context = new UpdateFieldCommandContext(this.Document, fieldRangeStart, fieldDisplayMode);

            if (!DocumentCommands.ChangeFieldDisplayMode.CanExecute(context))
            {
                return false;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_UpdateFieldCommand_Name")))
            {
                bool shouldUpdateReferenceFields = false;
                var toc = fieldRangeStart.Field as TableOfContentsField;
                TableOfContentsEditor tocEditor = null;
                // For a table of contents, document updates are suspended with BeginUpdate until
                // the UpdateField command has run. The TOC editor's preparation reports whether
                // the page-reference fields need refreshing afterwards.
                if (toc != null)
                {
                    tocEditor = new TableOfContentsEditor(this);
                    this.Document.BeginUpdate();
                    shouldUpdateReferenceFields = tocEditor.ExecuteCommandsBeforeUpdateTableOfContentsField(fieldRangeStart);
                }

                this.ExecuteCommandsBeforeChangeFieldDisplayMode(fieldRangeStart);
                DocumentCommands.UpdateField.Execute(context);

                if (toc != null)
                {
                    // EndUpdate is reached only on the TOC branch, which pairs it with the
                    // BeginUpdate above.
                    this.Document.EndUpdate();
                }

                if (shouldUpdateReferenceFields)
                {
                    //the update should be executed after the field is marked as dirty.
                    tocEditor.UpdatePageReferenceFieldsInsideTableOfContents(fieldRangeStart);
                }
            }
            return true;
        }

        /// <summary>
        /// Keeps only the fields that do not start inside an earlier kept field, so the input is
        /// expected in document order. Each start's hierarchical index must be strictly greater
        /// than the end index of the last kept field. For example, with A spanning 1 to 10, B
        /// spanning 3 to 5 and C spanning 12 to 15, A is kept, B is dropped because 3 is not
        /// greater than 10, and C is kept because 12 is greater than 10.
        /// </summary>
        List<FieldRangeStart> ClearNestedFields(List<FieldRangeStart> fieldStarts)
        {
            if (fieldStarts.Count == 0)
            {
                // An empty input is returned as the same list instance, not a new list.
                return fieldStarts;
            }

            List<FieldRangeStart> clearedFieldStarts = new List<FieldRangeStart>();
            HierarchicalIndex previousFieldEndIndex = null;
            foreach (FieldRangeStart field in fieldStarts)
            {
                HierarchicalIndex fieldStartIndex = HierarchicalIndex.GetHierarchicalIndexByBox(field.FirstLayoutBox);

                if (previousFieldEndIndex == null || fieldStartIndex.CompareTo(previousFieldEndIndex) > 0)
                {
                    clearedFieldStarts.Add(field);
                    // Only kept fields move this boundary. A dropped nested field never widens the
                    // range that later fields are compared against.
                    previousFieldEndIndex = HierarchicalIndex.GetHierarchicalIndexByBox(field.End.FirstLayoutBox);
                }
            }

            return clearedFieldStarts;
        }
        #endregion

        #region Captions

        /// <summary>
        /// Inserts a caption to the text of the current selection.
        /// </summary>
        /// <param name="captionDefinition">The caption definition.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="includeLabel">If true the label will be inserted before the caption number.</param>
        /// <param name="insertBelow">If true the caption will be inserted below the selection.</param>
        public void InsertCaption(CaptionDefinition captionDefinition, string caption, bool includeLabel, bool insertBelow)
        {
            // Layout must be current, because the steps below use layout-based positions and table
            // cell boxes.
            this.Document.EnsureDocumentMeasuredAndArranged();

            // The definition is registered under its label only when that label is new. An
            // existing definition with the same label is kept, not replaced.
            if (!this.Document.CaptionDefinitions.ContainsKey(captionDefinition.Label))
            {
                this.Document.CaptionDefinitions.Add(captionDefinition.Label, captionDefinition);
            }

            // addParagraphAfter adds a newline in front of the caption, and addParagraphBefore
            // adds one after it. With an empty selection both stay false, and the caption is
            // inserted at the caret.
            bool addParagraphAfter = false, addParagraphBefore = false;
            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertCaptionCommand_Name")))
            {
                if (!this.Document.Selection.IsEmpty)
                {
                    DocumentCommands.SavePositionAndSelection.Execute(new SavePositionAndSelectionCommandContext(this.Document));
                    if (insertBelow)
                    {
                        // Below a table selection, the caret is moved past the end of the table.
                        // Only a trailing newline is then needed to end the caption's paragraph.
                        SelectionRange lastRange = this.Document.Selection.Ranges.Last;
                        if ((lastRange.RangeType == SelectionRangeType.TableCell || lastRange.SelectedElement != null) &&
                            lastRange.EndPosition.IsPositionInsideTable)
                        {
                            Table table = lastRange.EndPosition.GetCurrentTableCellBox().AssociatedTableCell.Row.Table;
                            this.Document.CaretPosition.MoveToEndOfDocumentElement(table);
                            this.Document.CaretPosition.MoveToNext();
                            addParagraphAfter = false;
                            addParagraphBefore = true;
                        }
                        else
                        {
                            // Outside a table, the caret goes to the end of the last range. A
                            // leading newline is added unless the caret is at a paragraph start,
                            // and a trailing one unless it is at a paragraph end. For a caret in
                            // mid-paragraph both are added, so the caption gets a paragraph of its
                            // own and splits the text.
                            this.Document.CaretPosition.MoveToPosition(this.Document.Selection.Ranges.Last.EndPosition);
                            addParagraphAfter = !DocumentPosition.IsAtParagraphStart(this.Document.CaretPosition);
                            addParagraphBefore = !DocumentPosition.IsAtParagraphEnd(this.Document.CaretPosition);
                        }
                    }
                    else
                    {
                        SelectionRange firstRange = this.Document.Selection.Ranges.First;
                        if ((firstRange.RangeType == SelectionRangeType.TableCell || firstRange.SelectedElement != null) &&
                            firstRange.StartPosition.IsPositionInsideTable)
                        {
                            // Above a table selection, the caret is moved to just before the
                            // table, and only the leading newline is needed.
                            Table table = firstRange.StartPosition.GetCurrentTableCellBox().AssociatedTableCell.Row.Table;
                            this.Document.CaretPosition.MoveToStartOfDocumentElement(table);
                            this.Document.CaretPosition.MoveToPrevious();
                            addParagraphAfter = true;
                            addParagraphBefore = false;
                        }
                        else
                        {
                            this.Document.CaretPosition.MoveToPosition(this.Document.Selection.Ranges.First.StartPosition);
                            addParagraphAfter = !DocumentPosition.IsAtParagraphStart(this.Document.CaretPosition);
                            addParagraphBefore = !DocumentPosition.IsAtParagraphEnd(this.Document.CaretPosition);
                        }
                    }

                    // The selection is cleared, so the text inserted below goes in at the caret
                    // and does not replace the selected content.
                    this.Document.Selection.Clear();
                }

                Span span = new Span();
                // The prefix is the optional leading newline, followed by the label and a space
                // when includeLabel is set. It is inserted only when non-empty.
                string captionToInsert = addParagraphAfter ? Environment.NewLine : string.Empty;

                if (includeLabel)
                {
                    captionToInsert = captionToInsert + captionDefinition.Label + " ";
                }

                if (!string.IsNullOrEmpty(captionToInsert))
                {
                    this.InsertTextInternal(captionToInsert, span);
                }

                // A caption linked to a heading first gets a style reference field, which names
                // the linked heading level's style and shows its bullet. It is followed by the
                // separator text, and then comes the sequence number.
                if (captionDefinition.IsLinkedToHeading)
                {
                    StyleReferenceField styleReference = new StyleReferenceField()
                    {
                        StyleName = captionDefinition.LinkedHeadingLevel.ToString(),
                        ShouldDisplayBullet = true
                    };

                    this.InsertField(styleReference, FieldDisplayMode.Result);
                    this.InsertTextInternal(captionDefinition.SeparatorType.ConvertSeparatorTypeToString(), span);
                }

                // The sequence field numbers captions per label and uses the definition's
                // numbering format as its general formatting. When the definition is linked to a
                // heading, counting restarts at that heading level.
                SequentialField sequenceField = new SequentialField()
                {
                    SequenceID = captionDefinition.Label,
                    GeneralFormatting = captionDefinition.NumberingFormat.ConvertNumberingFormatToGeneralSwitchArgument()
                };
                if (captionDefinition.IsLinkedToHeading)
                {
                    sequenceField.RestartCountingOnHeadingLevel = captionDefinition.LinkedHeadingLevel;
                }
                this.InsertField(sequenceField, FieldDisplayMode.Result);
                // The caption text follows the number after one space. When addParagraphBefore is
                // set, the trailing newline is part of this same insert.
                string captionAfter = " " + caption + (addParagraphBefore ? Environment.NewLine : string.Empty);
                this.InsertTextInternal(captionAfter, span);
                // The trailing newline left the caret in the next paragraph. Stepping back to the
                // end of the previous paragraph puts the caret back in the caption's paragraph
                // before the style change.
                if (addParagraphBefore)
                {
                    this.Document.CaretPosition.MoveToLastPositionInPreviousParagraph();
                }
                // The caption style is applied only if the style repository defines it. Otherwise
                // the new text keeps the surrounding style.
                if (this.Document.StyleRepository.GetValueOrNull(RadDocumentDefaultStyles.CaptionStyleName) != null)
                {
                    this.ChangeStyleName(RadDocumentDefaultStyles.CaptionStyleName);
                }
            }
        }

        /// <summary>
        /// Updates all captions with the <see cref="CaptionDefinition" />, by updating the number in the label.
        /// </summary>
        /// <param name="captionDefinition">The caption definition.</param>
        public void UpdateAllCaptions(CaptionDefinition captionDefinition)
        {
            // The caret and any saved selection are anchored to box indices, because deleting and
            // reinserting fields moves content. They are restored from those anchors after the
            // loop.
            DocumentPosition currentPosition = new DocumentPosition(this.Document.CaretPosition);
            currentPosition.AnchorToCurrentBoxIndex();

            DocumentSelection documentSelection = CommandHelper.SaveSelection(this.Document);
            if (documentSelection != null)
            {
                documentSelection.AnchorSelectionPositions();
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_UpdateAllCaptionsCommand_Name")))
            {
                // Only sequence fields whose SequenceID equals the label are processed. LINQ
                // Reverse buffers the whole sequence before yielding, so the edits made in the
                // loop do not disturb the enumeration, and the fields are handled from last to
                // first.
                foreach (FieldRangeStart fieldRangeStart in this.Document.EnumerateChildrenOfType<FieldRangeStart>()
                    .Where(f => f.Field is SequentialField && ((SequentialField)f.Field).SequenceID == captionDefinition.Label)
                    .Reverse())
                {
                    // The sequence field, any separator and any preceding style reference field
                    // are selected. New fields are inserted only when the deletion succeeds, and
                    // the label and caption text around them are left as they are.
                    this.SelectCaptionFields(fieldRangeStart);

                    if (this.DeleteSelection(true))
                    {
                        this.InsertUpdatedCaption(captionDefinition);
                    }
                }
            }

            // After the undo group closes, the caret is returned to its anchored position. The
            // saved selection is restored, or the selection is cleared when none was saved.
            currentPosition.RestorePositionFromBoxIndex();
            this.Document.CaretPosition.MoveToPosition(currentPosition);

            if (documentSelection != null)
            {
                documentSelection.RemoveSelectionPositionsAnchor();
                CommandHelper.RestoreSelection(this.Document, documentSelection);
            }
            else
            {
                this.Document.Selection.Clear();
            }
        }

        /// <summary>
        /// Mirrors the field-building part of InsertCaption without the label, caption text or
        /// newlines, because the text that UpdateAllCaptions keeps is still in place around the
        /// caret.
        /// </summary>
        void InsertUpdatedCaption(CaptionDefinition captionDefinition)
        {
            Span span = new Span();
            if (captionDefinition.IsLinkedToHeading)
            {
                StyleReferenceField styleReference = new StyleReferenceField()
                {
                    StyleName = captionDefinition.LinkedHeadingLevel.ToString(),
                    ShouldDisplayBullet = true
                };

                this.InsertField(styleReference, FieldDisplayMode.Result);
                this.InsertTextInternal(captionDefinition.SeparatorType.ConvertSeparatorTypeToString(), span);
            }

            SequentialField sequenceField = new SequentialField()
            {
                SequenceID = captionDefinition.Label,
                GeneralFormatting = captionDefinition.NumberingFormat.ConvertNumberingFormatToGeneralSwitchArgument()
            };
            if (captionDefinition.IsLinkedToHeading)
            {
                sequenceField.RestartCountingOnHeadingLevel = captionDefinition.LinkedHeadingLevel;
            }
            this.InsertField(sequenceField, FieldDisplayMode.Result);
        }

        /// <summary>
        /// The end is placed just past the sequence field's end marker. The start is widened
        /// backwards in two checks. If the single character before the field is a caption
        /// separator, the separator is included. Separately, if the inline before that is a field
        /// end marker, the start moves to that field's start. For a heading-linked caption this
        /// covers the style reference field, the separator and the sequence field.
        /// </summary>
        void SelectCaptionFields(FieldRangeStart fieldRangeStart)
        {
            DocumentPosition movePosition = new DocumentPosition(this.Document);
            movePosition.MoveToStartOfDocumentElement(fieldRangeStart);
            DocumentPosition endPosition = new DocumentPosition(this.Document);
            endPosition.MoveToEndOfDocumentElement(fieldRangeStart.End);
            endPosition.MoveToNext();
            DocumentPosition startPosition = new DocumentPosition(movePosition);

            //Start selection from the beginning of the separator or the preceding field if it exists.
            movePosition.MoveToPrevious();
            Layout.SpanLayoutBox span = movePosition.GetCurrentSpanBox();
            if (span != null && span.Text.Length == 1 && FieldsHelperMethods.GetCaptionSeprators().Contains(span.Text))
            {
                startPosition = new DocumentPosition(movePosition);
            }

            // This check runs whether or not a separator was found. An immediately preceding field
            // can therefore be included even without a separator between the two fields.
            movePosition.MoveToPreviousInline();
            var possibleAnnotationMarkerBox = movePosition.GetCurrentInlineBox() as Layout.AnnotationMarkerLayoutBox;
            if (possibleAnnotationMarkerBox != null && possibleAnnotationMarkerBox.AssociatedAnnotationMarker is FieldRangeEnd)
            {
                movePosition.MoveToStartOfDocumentElement(((FieldRangeEnd)possibleAnnotationMarkerBox.AssociatedAnnotationMarker).Start);
                startPosition = new DocumentPosition(movePosition);
            }

            this.Document.Selection.SetSelectionStart(startPosition);
            this.Document.Selection.AddSelectionEnd(endPosition);
        }
        #endregion

        #region References

        /// <summary>
        /// Inserts a crossreferece to a specified bookmark.
        /// </summary>
        /// <param name="bookmarkName">The name of the bookmark.</param>
        /// <param name="contentType">The type of the contnet that will referenced.</param>
        /// <param name="insertAsHyperlink">If set to true, the inserted field will can be used as a hyperlink.</param>
        public void InsertCrossReferenceToBookmark(string bookmarkName, ReferenceContentType contentType, bool insertAsHyperlink)
        {
            // The bookmark name is set exactly as given, and the reference field is inserted at
            // the caret showing its result.
            ReferenceFieldBase field = this.CreateReferenceField(contentType, insertAsHyperlink);
            field.BookmarkName = bookmarkName;
            this.InsertField(field, FieldDisplayMode.Result);
        }

        /// <summary>
        /// Inserts a crossreference to a specified heading.
        /// The paragraph should have <see cref="Paragraph.IsHeading" /> equal to true.
        /// The heading will be linked to the generated bookmark.
        /// </summary>
        /// <param name="headingParagraph">The heading paragraph.</param>
        /// <param name="contentType">The type of the contnet that will referenced.</param>
        /// <param name="insertAsHyperlink">If set to true, the inserted field will can be used as a hyperlink.</param>
        public void InsertCrossReferenceToHeading(Paragraph headingParagraph, ReferenceContentType contentType, bool insertAsHyperlink)
        {
            ReferenceFieldBase field = this.CreateReferenceField(contentType, insertAsHyperlink);
            this.InsertCrossReferenceToHeading(field, headingParagraph);
        }

        /// <summary>
        /// A paragraph that is not a heading is ignored without any change. Otherwise the heading's
        /// full range is searched for a bookmark the reference can use.
        /// </summary>
        internal void InsertCrossReferenceToHeading(ReferenceFieldBase field, Paragraph headingParagraph)
        {
            if (!headingParagraph.IsHeading)
            {
                return;
            }

            using (UndoGroupScope undoGroup = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertCrossReferenceCommand_Name")))
            {
                DocumentPosition startPosition = new DocumentPosition(this.Document.DocumentLayoutBox);
                startPosition.MoveToStartOfDocumentElement(headingParagraph);
                DocumentPosition endPosition = new DocumentPosition(this.Document.DocumentLayoutBox);
                endPosition.MoveToEndOfDocumentElement(headingParagraph);

                string heightBookmarkName = null;
                //if the heading doesn't contain a bookmark yet - generate one
                if (!FieldsHelperMethods.TryFindAppropriateBookmark(startPosition, endPosition, out heightBookmarkName))
                {
                    // When a bookmark has to be created and the caret lies strictly inside the
                    // heading, the undo group is cancelled and nothing is inserted.
                    if (startPosition < this.Document.CaretPosition && this.Document.CaretPosition < endPosition)
                    {
                        undoGroup.Cancel();
                        return;
                    }

                    // The caret is copied before the bookmark insertion moves it. The selection is
                    // then cleared and the caret returned here, so the reference field goes where
                    // the caret was.
                    DocumentPosition pos = new DocumentPosition(this.Document.CaretPosition);
                    DocumentCommands.SavePositionAndSelection.Execute(new SavePositionAndSelectionCommandContext(this.Document));

                    // The generated name starts with the reference prefix, and the document
                    // produces it.
                    heightBookmarkName = this.Document.GenerateBookmarkName(ReferenceFieldBase.REF_PREFIX);

                    if (!this.InsertBookmarkInternal(heightBookmarkName, startPosition, endPosition))
                    {
                        undoGroup.Cancel();
                        return;
                    }

                    this.Document.Selection.Clear();
                    this.CaretPosition.MoveToPosition(pos);
                }

                // heightBookmarkName holds either the bookmark found in the heading or the one
                // just generated.
                field.BookmarkName = heightBookmarkName;
                // If the field insertion fails, the undo group is cancelled as well, so a bookmark
                // generated above does not stay behind on its own.
                if (!this.InsertField(field, FieldDisplayMode.Result))
                {
                    undoGroup.Cancel();
                    return;
                }
            }
        }

        /// <summary>
        /// Inserts a crossreference to the caption paragraph.
        /// </summary>
        /// <param name="captionParagraph">The caption paragraph.</param>
        /// <param name="contentType">The type of the contnet that will referenced.</param>
        /// <param name="insertAsHyperlink">If set to true, the inserted field will can be used as a hyperlink.</param>
        public void InsertCrossReferenceToCaption(Paragraph captionParagraph, ReferenceContentType contentType, bool insertAsHyperlink)
        {
            // Only paragraphs with the caption style are accepted, and the first sequence field
            // inside the paragraph is used as the caption number. If either is missing, the method
            // returns without inserting anything.
            if (captionParagraph.StyleName != RadDocumentDefaultStyles.CaptionStyleName)
            {
                return;
            }

            FieldRangeStart sequenceFieldStart = captionParagraph.EnumerateChildrenOfType<FieldRangeStart>()
                .Where(fieldStart => fieldStart.Field is SequentialField).FirstOrDefault();

            if (sequenceFieldStart == null)
            {
                return;
            }

            ReferenceFieldBase field = this.CreateReferenceField(contentType, insertAsHyperlink);
            this.InsertCrossReferenceToCaption(field, sequenceFieldStart, contentType);
        }

        /// <summary>
        /// Works like the heading variant, except that the bookmark range depends on contentType
        /// and is computed around the sequence field.
        /// </summary>
        internal void InsertCrossReferenceToCaption(ReferenceFieldBase fieldToInsert, FieldRangeStart sequenceFieldStart, ReferenceContentType contentType)
        {
            using (UndoGroupScope undoGroup = new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertCrossReferenceCommand_Name")))
            {
                DocumentPosition bookmarkStart, bookmarkEnd;
                this.GetPositionsForCaptionReferenceBookmark(sequenceFieldStart, contentType, out bookmarkStart, out bookmarkEnd);

                string captionBookmarkName = null;
                //if the caption doesn't contain a bookmark yet - generate one
                if (!FieldsHelperMethods.TryFindAppropriateBookmark(bookmarkStart, bookmarkEnd, out captionBookmarkName))
                {
                    // A new bookmark is refused while the caret lies strictly inside the computed
                    // range. The undo group is then cancelled and nothing is inserted.
                    if (bookmarkStart < this.Document.CaretPosition && this.Document.CaretPosition < bookmarkEnd)
                    {
                        undoGroup.Cancel();
                        return;
                    }

                    DocumentPosition pos = new DocumentPosition(this.Document.CaretPosition);
                    DocumentCommands.SavePositionAndSelection.Execute(new SavePositionAndSelectionCommandContext(this.Document));

                    captionBookmarkName = this.Document.GenerateBookmarkName(ReferenceFieldBase.REF_PREFIX);

                    if (!this.InsertBookmarkInternal(captionBookmarkName, bookmarkStart, bookmarkEnd))
                    {
                        undoGroup.Cancel();
                        return;
                    }

                    this.Document.Selection.Clear();
                    this.CaretPosition.MoveToPosition(pos);
                }

                fieldToInsert.BookmarkName = captionBookmarkName;
                if (!this.InsertField(fieldToInsert, FieldDisplayMode.Result))
                {
                    undoGroup.Cancel();
                    return;
                }
            }
        }

        /// <summary>
        /// start begins just after the sequence field's end marker. end starts from the same place
        /// and skips any bookmark markers that follow in the same paragraph. OnlyLabelAndNumber
        /// then moves start to the paragraph start, and OnlyCaption moves end to the paragraph end.
        /// Every other type, PageNumber included, covers the whole paragraph. For the caption
        /// "Figure 3 Chart", label and number covers "Figure 3" and caption-only covers " Chart".
        /// </summary>
        void GetPositionsForCaptionReferenceBookmark(FieldRangeStart seqenceFieldStart, ReferenceContentType contentType, out DocumentPosition start, out DocumentPosition end)
        {
            start = new DocumentPosition(this.Document.DocumentLayoutBox, true);
            start.MoveToEndOfDocumentElement(seqenceFieldStart.End);
            start.MoveToNext();

            end = new DocumentPosition(start, true);
            this.SkipBookmarkAnnotations(end);

            switch (contentType)
            {
                case ReferenceContentType.OnlyLabelAndNumber:
                    start.MoveToFirstPositionInParagraph();
                    break;
                case ReferenceContentType.OnlyCaption:
                    end.MoveToLastPositionInParagraph();
                    break;
                case ReferenceContentType.EntireContent:
                case ReferenceContentType.RelativePosition:
                default:
                    start.MoveToFirstPositionInParagraph();
                    end.MoveToLastPositionInParagraph();
                    break;
            }
        }

        void SkipBookmarkAnnotations(DocumentPosition pos)
        {
            // The loop steps forward while the current inline is a bookmark start or end marker in
            // the starting paragraph. It stops at the first other inline or at an inline outside
            // that paragraph.
            Paragraph paragraph = pos.GetCurrentParagraphBox().AssociatedParagraph;
            for (Inline inline = pos.GetCurrentInline(); inline.Parent == paragraph && (inline is BookmarkRangeStart || inline is BookmarkRangeEnd); inline = pos.GetCurrentInline())
            {
                pos.MoveToNext();
            }
        }

        /// <summary>
        /// PageNumber creates a page reference field, and every other content type creates a
        /// reference field whose relative-position flag is set only for RelativePosition. The
        /// field's DisplayMode is preset to DisplayName, while the callers insert it with
        /// FieldDisplayMode.Result.
        /// </summary>
        ReferenceFieldBase CreateReferenceField(ReferenceContentType contentType, bool createAsHyperlink)
        {
            ReferenceFieldBase field;
            if (contentType == ReferenceContentType.PageNumber)
            {
                field = new PageReferenceField();
            }
            else
            {
                field = new ReferenceField();
                field.ShouldDisplayRelativePosition = contentType == ReferenceContentType.RelativePosition;
            }

            field.ShouldCreateHyperlink = createAsHyperlink;
            field.DisplayMode = FieldDisplayMode.DisplayName;
            return field;
        }
        #endregion

        /// <summary>
        /// Changes the style name of the selected elements.
        /// If the style has a linked style of the needed type, this method 
        /// will use this linked style instead of the selected style
        /// </summary>
        /// <param name="styleName">
        /// Name of the style to be applied to the selected paragraphs, paragraph fragments or <see cref="T:Telerik.Windows.Documents.Model.Table" />s.
        /// Can be null in which case <see cref="F:Telerik.Windows.Documents.Model.Styles.DefaultStyleUsageContext.NoStyle" /> style is applied, 
        /// only the direct formatting properties are cleared.
        /// </param>
        public void ChangeStyleName(string styleName)
        {
            // Delegates with useLinkedStyle set to true.
            this.ChangeStyleName(styleName, true);
        }

        /// <summary>
        /// Changes the style name of the selected elements.
        /// If the style has a linked style of the needed type and <paramref name="useLinkedStyle"/> is true, this method 
        /// will apply the style of the linked type instead of the selected style.
        /// </summary>
        /// <param name="styleName">
        /// Name of the style to be applied to the selected paragraphs, paragraph fragments or  <see cref="T:Telerik.Windows.Documents.Model.Table" />s.
        /// Can be null in which case <see cref="F:Telerik.Windows.Documents.Model.Styles.DefaultStyleUsageContext.NoStyle" /> style is applied, 
        /// only the direct formatting properties are cleared.
        /// </param>
        /// <param name="useLinkedStyle">
        /// If <paramref name="useLinkedStyle"/> is set to false and the style has
        /// a linked style of the needed type, the specified style is applied.
        /// Otherwise the linked style is applied.
        /// </param>
        public void ChangeStyleName(string styleName, bool useLinkedStyle)
        {
            // The permission check passes false here, where the field methods pass true. Returning
            // at this point changes nothing and opens no undo group.
            if (!this.permissionChecker.HasEditingPermissions(false))
            {
                return;
            }
            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_StyleNameCommand_Name")))
            {
                StyleDefinition styleDefinition = null;
                if(styleName != null)
                {
                    styleDefinition = this.Document.StyleRepository.GetValueOrNull(styleName);
                }
                
                StyleType preferredStyleType = StyleType.Default;
                bool canChangeParagraph;
                // The selected paragraphs are materialized once, because they are counted and
                // indexed several times below.
                List<Paragraph> selectedParagraphs = this.Document.Selection.GetSelectedParagraphs().ToList();

                // Paragraph-level change is allowed when the selection is empty, when a single
                // range spans several paragraphs, or when exactly one paragraph is selected in
                // full. Selecting part of one paragraph makes it false.
                if (this.Document.Selection.IsEmpty ||
                    (selectedParagraphs.Count > 1 && this.Document.Selection.Ranges.Count == 1) ||
                     selectedParagraphs.Count == 1 && this.Document.Selection.IsWholeParagraphSelected(selectedParagraphs[0]))
                {
                    canChangeParagraph = true;
                }
                else
                {
                    canChangeParagraph = false;
                }

                if (styleDefinition != null)
                {
                    // A table style is used as a table style only while tables are selected.
                    // Otherwise it falls through, and preferredStyleType may stay Default.
                    if (styleDefinition.Type == StyleType.Table && CommandHelper.GetSelectedTables(this.Document).Any())
                    {
                        preferredStyleType = StyleType.Table;
                    }
                    else if (canChangeParagraph)
                    {
                        // When paragraphs may change, a character style with a linked paragraph
                        // style is swapped for that paragraph style. Without such a link, or with
                        // useLinkedStyle false, it stays a character style.
                        if (styleDefinition.Type == StyleType.Character)
                        {
                            if (useLinkedStyle && styleDefinition.HasLinkedStyleOfType(StyleType.Paragraph))
                            {
                                preferredStyleType = StyleType.Paragraph;
                                styleName = styleDefinition.LinkedStyle.Name;
                            }
                            else
                            {
                                preferredStyleType = StyleType.Character;
                            }
                        }
                        else if (styleDefinition.Type == StyleType.Paragraph)
                        {
                            preferredStyleType = StyleType.Paragraph;
                        }
                    }
                    else if (styleDefinition.Type == StyleType.Paragraph)
                    {
                        // When paragraphs may not change, a paragraph style with a linked
                        // character style is swapped for that character style. For example, a
                        // partial selection with a heading style linked to a character style gets
                        // the character style.
                        if (useLinkedStyle && styleDefinition.HasLinkedStyleOfType(StyleType.Character))
                        {
                            preferredStyleType = StyleType.Character;
                            styleName = styleDefinition.LinkedStyle.Name;
                        }
                        else
                        {
                            preferredStyleType = StyleType.Paragraph;
                        }
                    }
                    else if (styleDefinition.Type == StyleType.Character)
                    {
                        preferredStyleType = StyleType.Character;
                    }
                }

                // Direct span formatting is cleared whenever the result is not a paragraph or
                // table style. This includes Default, which remains for a null or unknown name. If
                // span styling cannot be changed, the method returns inside the undo scope, and
                // the scope is disposed on exit.
                if (preferredStyleType != StyleType.Paragraph && preferredStyleType != StyleType.Table)
                {
                    if (!CommandHelper.CanExecuteChangeSpanStyleCommand(this.Document))
                    {
                        return;
                    }

                    ChangeSpanStyleCommandBaseContext clearStylePropertiesContext = new ChangeSpanStyleCommandBaseContext(this.Document);
                    DocumentCommands.ClearSpanFormatting.Execute(clearStylePropertiesContext);
                }

                // A non-null name is applied only when a matching definition was found, so an
                // unknown name only clears span formatting. A null name resets the paragraph style
                // when paragraphs may change and always resets the character style.
                if (styleName != null)
                {
                    if (styleDefinition != null)
                    {
                        this.ExecuteChangeStyleNameCommand(preferredStyleType, styleName);
                    }
                }
                else
                {
                    //return the paragraphs to their default style
                    if (canChangeParagraph)
                    {
                        this.ExecuteChangeStyleNameCommand(StyleType.Paragraph, null);
                    }
                    //remove the manually applied character formatting
                    this.ExecuteChangeStyleNameCommand(StyleType.Character, null);
                }
            }
        }
    }
}
