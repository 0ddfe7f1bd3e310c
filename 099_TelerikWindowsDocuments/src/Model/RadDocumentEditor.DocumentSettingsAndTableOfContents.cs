/*
 * Changes document-wide settings for endnotes, default tab width and line breaking, and prepares
 * table-of-contents fields. Each setter first checks editing permission and quietly returns if it
 * is missing, then runs one command inside an undo group. The nested TableOfContentsEditor does
 * the TOC work: before insertion it sets up paragraph breaks and clears formatting at the caret,
 * and it gives each non-empty entry paragraph a bookmark and refreshes the page-reference fields
 * inside the TOC. Both the insert path and the update path pass TocUpdateEntryInfos a
 * paragraph-to-bookmark map and a tab stop equal to the section's page content width.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Commands.Fields;
using Telerik.Windows.Documents.Commands.Styles;
using Telerik.Windows.Documents.Commands.Styles.Documents;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.Commands.Styles.Paragraphs;
using Telerik.Windows.Documents.Commands.Annotations.Bookmarks;
using Telerik.Windows.Documents.UI;
using Telerik.Windows.Documents.Commands.Tables;


namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents an editor that provides high level methods for manipulating a RadDocument.
    /// </summary>
    public partial class RadDocumentEditor : IDocumentEditor, ITextInputCommandsHandler
    {
        #region Document Editing and Layout Configuration

        /// <summary>
        /// Changes the first number of the endnotes of the document.
        /// </summary>
        public void ChangeDocumentEndnotesFirstNumber(int firstNumber)
        {
            // When editing is not permitted the method returns without raising anything, so the
            // caller cannot tell that the change was skipped.
            if (!this.permissionChecker.HasEditingPermissions(false))
            {
                return;
            }

            // The command runs inside the using block, so its changes are grouped under the
            // localized endnote command name and the group closes when the block ends.
            using (UndoGroupScope undoGroups = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_EndnoteCommand_Name")))
            {
                // The value goes to the command as it is; no range check on firstNumber, such as
                // for zero or negative numbers, happens here.
                var context = new ChangeDocumentStylePropertyCommandContext<int>(this.Document, firstNumber);
                DocumentCommands.ChangeDocumentEndnotesFirstNumber.Execute(context);
            }
        }

        /// <summary>
        /// Changes the <see cref="NumberingRestartType"/> type of the endnotes of the document.
        /// </summary>
        public void ChangeDocumentEndnotesNumberingRestartType(NumberingRestartType numberingRestartType)
        {
            if (!this.permissionChecker.HasEditingPermissions(false))
            {
                return;
            }

            // This uses the same endnote display text as the other endnote setters, so their undo
            // entries carry the same name.
            using (UndoGroupScope undoGroups = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_EndnoteCommand_Name")))
            {
                var context = new ChangeDocumentStylePropertyCommandContext<NumberingRestartType>(this.Document, numberingRestartType);
                DocumentCommands.ChangeDocumentEndnotesNumberingRestartType.Execute(context);
            }
        }

        /// <summary>
        /// Changes the <see cref="EndnotesPosition"/> of the endnotes of the document.
        /// </summary>
        public void ChangeDocumentEndnotesPosition(EndnotesPosition endnotesPosition)
        {
            if (!this.permissionChecker.HasEditingPermissions(false))
            {
                return;
            }

            using (UndoGroupScope undoGroups = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_EndnoteCommand_Name")))
            {
                var context = new ChangeDocumentStylePropertyCommandContext<EndnotesPosition>(this.Document, endnotesPosition);
                DocumentCommands.ChangeDocumentEndnotesPosition.Execute(context);
            }
        }

        /// <summary>
        /// Changes the width of the default tab stops of the document.
        /// </summary>
        public void ChangeDocumentDefaultTabWidth(double tabWidth)
        {
            if (!this.permissionChecker.HasEditingPermissions(false))
            {
                return;
            }

            using (UndoGroupScope undoGroups = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_TabStopsCommand_Name")))
            {
                // The tab width is passed on unchecked; zero or negative widths are not rejected
                // here.
                var context = new ChangeDocumentStylePropertyCommandContext<double>(this.Document, tabWidth);
                DocumentCommands.ChangeDocumentDefaultTabWidth.Execute(context);
            }
        }

        /// <summary>
        /// Changes whether the strict line breaking is enabled.
        /// </summary>
        /// <param name="value"></param>
        public void ChangeDocumentIsStrictLineBreakingRuleEnabled(bool value)
        {
            if (!this.permissionChecker.HasEditingPermissions(false))
            {
                return;
            }

            using (UndoGroupScope undoGroups = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_ChangeDocumentIsStrictLineBreakingRuleEnabled_Name")))
            {
                // The line-breaking setters use ChangeDocumentPropertyCommandContext, while the
                // endnote and tab setters above use the style-property context.
                var context = new ChangeDocumentPropertyCommandContext<bool>(this.Document, value);
                DocumentCommands.ChangeDocumentIsStrictLineBreakingRuleEnabled.Execute(context);
            }
        }

        /// <summary>
        /// Changes the document noLineBreaksBefore rule.
        /// </summary>
        /// <param name="lineBreakingCharacterRule"></param>
        public void ChangeDocumentNoLineBreaksBeforeRule(LineBreakingRule lineBreakingCharacterRule)
        {
            if (!this.permissionChecker.HasEditingPermissions(false))
            {
                return;
            }

            using (UndoGroupScope undoGroups = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_ChangeDocumentNoLineBreaksBeforeRule_Name")))
            {
                var context = new ChangeDocumentPropertyCommandContext<LineBreakingRule>(this.Document, lineBreakingCharacterRule);
                DocumentCommands.ChangeDocumentNoLineBreaksBeforeRule.Execute(context);
            }
        }

        /// <summary>
        /// Changes the document noLineBreaksAfter rule.
        /// </summary>
        /// <param name="lineBreakingCharacterRule"></param>
        public void ChangeDocumentNoLineBreaksAfterRule(LineBreakingRule lineBreakingCharacterRule)
        {
            if (!this.permissionChecker.HasEditingPermissions(false))
            {
                return;
            }

            using (UndoGroupScope undoGroups = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_ChangeDocumentNoLineBreaksAfterRule_Name")))
            {
                var context = new ChangeDocumentPropertyCommandContext<LineBreakingRule>(this.Document, lineBreakingCharacterRule);
                DocumentCommands.ChangeDocumentNoLineBreaksAfterRule.Execute(context);
            }
        }

        /// <summary>
        /// Changes the document LineBreakingRuleLanguage.
        /// </summary>
        /// <param name="lineBreakingRuleLanguage"></param>
        public void ChangeDocumentLineBreakingRuleLanguage(LineBreakingRuleLanguage lineBreakingRuleLanguage)
        {
            if (!this.permissionChecker.HasEditingPermissions(false))
            {
                return;
            }

            using (UndoGroupScope undoGroups = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_ChangeDocumentLineBreakingRuleLanguage_Name")))
            {
                var context = new ChangeDocumentPropertyCommandContext<LineBreakingRuleLanguage>(this.Document, lineBreakingRuleLanguage);
                DocumentCommands.ChangeDocumentLineBreakingRuleLanguage.Execute(context);
            }
        }
        #endregion

        #region TableOfContents Editing
        /// <summary>
        /// Holds only the owning editor, so every method works on that editor's current document
        /// and caret position at the time of the call.
        /// </summary>
        private class TableOfContentsEditor
        {
            private readonly RadDocumentEditor documentEditor;

            public TableOfContentsEditor(RadDocumentEditor documentEditor)
            {
                this.documentEditor = documentEditor;
            }

            /// <summary>
            /// Updates the field and returns false if it is not a TableOfContentsField. Otherwise
            /// it rebuilds the entry infos from the field's paragraph entries and returns true.
            /// </summary>
            public bool ExecuteCommandsBeforeUpdateTableOfContentsField(FieldRangeStart tocFieldStart)
            {
                // The display mode is read before Update. The fragment is saved only when the
                // field was showing its result.
                FieldDisplayMode oldDisplayMode = tocFieldStart.Field.DisplayMode;
                if (oldDisplayMode == FieldDisplayMode.Result)
                {
                    this.documentEditor.SaveFragment(tocFieldStart, oldDisplayMode);
                }

                tocFieldStart.Update();

                // The type check comes after Update, so a field that is not a TOC is still updated
                // before false is returned.
                TableOfContentsField tocField = tocFieldStart.Field as TableOfContentsField;

                if (tocField == null)
                {
                    return false;
                }

                List<Paragraph> paragraphs = tocField.GetAllParagraphEntries();

                this.UpdateEntryInfos(tocField, paragraphs);

                return true;
            }

            /// <summary>
            /// Refreshes every page reference field between the TOC start and its End in result
            /// mode, then restores the caret to where it was.
            /// </summary>
            public void UpdatePageReferenceFieldsInsideTableOfContents(FieldRangeStart tocFieldStart)
            {
                var pageReferenceFieldStarts = this.GetPageReferenceFieldStartsInsideTableOfContents(tocFieldStart);

                // Pagination information is cached for every collected field before any of them is
                // updated.
                pageReferenceFieldStarts.ForEach((fieldStart) =>
                {
                    fieldStart.CachePaginationInformation();
                });

                // All field updates run between BeginUpdate and EndUpdate. The layout update comes
                // only after EndUpdate.
                this.documentEditor.Document.BeginUpdate();

                // The position tracks document change events, so it follows the caret's place
                // while field results are replaced and can then restore the caret.
                using (DocumentPosition originalPosition = new DocumentPosition(this.documentEditor.Document.CaretPosition, trackDocumentChangeEvents: true))
                {
                    foreach (FieldRangeStart pageReferenceFieldStart in pageReferenceFieldStarts)
                    {
                        this.documentEditor.UpdateFieldInternal(pageReferenceFieldStart, FieldDisplayMode.Result);
                    }

                    this.documentEditor.Document.EndUpdate();

                    // The layout is recomputed once, after all page reference fields have been
                    // updated.
                    DocumentCommands.UpdateDocumentLayout.Execute(new UpdateDocumentLayoutCommandContext(this.documentEditor.Document, true, true));

                    this.documentEditor.Document.CaretPosition.MoveToPosition(originalPosition);

                    // Position and selection are saved last, after the caret is back at its
                    // original place.
                    DocumentCommands.SavePositionAndSelection.Execute(new SavePositionAndSelectionCommandContext(this.documentEditor.Document));
                }
            }

            /// <summary>
            /// Prepares the caret paragraph and the entry bookmarks for a new TOC field, and fills
            /// the field's entry infos; the field itself is not inserted here.
            /// </summary>
            public void ExecuteCommandsBeforeInsertTableOfContentsField(TableOfContentsField tocField)
            {
                // A break before is added only when the caret is in the middle of a paragraph, so
                // the TOC starts its own paragraph; the break after is always added.
                if (!TableOfContentsField.IsAtParagraphStart(this.documentEditor.Document.CaretPosition))
                {
                    var insertParagraphBreakBeforeContext = new InsertTextCommandContext(this.documentEditor.Document, "\r\n", new StyleDefinition(StyleType.Default));
                    DocumentCommands.InsertText.Execute(insertParagraphBreakBeforeContext);
                }

                var insertParagraphBreakAfterContext = new InsertTextCommandContext(this.documentEditor.Document, "\r\n", new StyleDefinition(StyleType.Default));
                DocumentCommands.InsertText.Execute(insertParagraphBreakAfterContext);

                // Stepping back one position puts the caret before the break just inserted, in the
                // paragraph the TOC will occupy.
                this.documentEditor.Document.CaretPosition.MoveToPrevious();

                // With null style and properties, ClearParagraphFormatting acts on the paragraph
                // at the caret.
                ChangeParagraphStylePropertyCommandContext<ParagraphProperties> clearParagraphFormattingContext = new ChangeParagraphStylePropertyCommandContext<ParagraphProperties>(this.documentEditor.Document, null, null);
                DocumentCommands.ClearParagraphFormatting.Execute(clearParagraphFormattingContext);

                using (DocumentPosition insertPosition = new DocumentPosition(this.documentEditor.Document.CaretPosition, trackDocumentChangeEvents: true))
                {
                    // The tab stop is taken from the caret's section before any bookmarks are
                    // inserted.
                    double tabStopPosition = GetTabStopPosition(this.documentEditor.Document.CaretPosition);

                    // The document is set on the field before GetAllParagraphEntries is called on
                    // it in the next line.
                    tocField.Document = this.documentEditor.Document;
                    List<Paragraph> paragraphs = tocField.GetAllParagraphEntries();

                    Paragraph insertPositionParagraph = insertPosition.GetCurrentParagraphBox().AssociatedParagraph;

                    Dictionary<Paragraph, string> paragraphBookmarkNames = this.EnsureParagraphsHaveBookmarksForTableOfContents(paragraphs);

                    TocUpdateEntryInfosContext tocUpdateEntryInfosContext = new TocUpdateEntryInfosContext(this.documentEditor.Document, tocField, paragraphBookmarkNames, tabStopPosition);
                    DocumentCommands.TocUpdateEntryInfos.Execute(tocUpdateEntryInfosContext);

                    // When the paragraph at the insert position is itself a TOC entry, the tracked
                    // position is reset to that paragraph's start before the caret moves there.
                    if (paragraphBookmarkNames.Keys.Contains(insertPositionParagraph))
                    {
                        insertPosition.MoveToStartOfDocumentElement(insertPositionParagraph);
                    }

                    this.documentEditor.Document.CaretPosition.MoveToPosition(insertPosition);
                }
            }

            /// <summary>
            /// Returns the width of the page content of the caret's section. Both the insert path
            /// and the update path pass it as the tab stop for entries.
            /// </summary>
            private static double GetTabStopPosition(DocumentPosition insertPosition)
            {
                SectionLayoutBox sectionLayoutBox = insertPosition.GetCurrentSectionBox();

                SizeF pageContentFaceSize = sectionLayoutBox.GetPageFaceSize(sectionLayoutBox.BoundingRectangle.Size);
                double sectionPageContentWidth = pageContentFaceSize.Width;
                return sectionPageContentWidth;
            }

            /// <summary>
            /// Walks inline by inline from just after the TOC start until it reaches
            /// tocFieldStart.End, and collects only starts whose field is a PageReferenceField.
            /// Inlines of other nested fields are walked through but not collected.
            /// </summary>
            private List<FieldRangeStart> GetPageReferenceFieldStartsInsideTableOfContents(FieldRangeStart tocFieldStart)
            {
                DocumentPosition pageReferencePosition = new DocumentPosition(this.documentEditor.Document);

                pageReferencePosition.MoveToInline(tocFieldStart);
                // MoveToNext steps past the TOC start itself, so the walk begins with the first
                // inline inside the field.
                pageReferencePosition.MoveToNext();

                List<FieldRangeStart> pageReferenceFieldStarts = new List<FieldRangeStart>();

                while (pageReferencePosition.GetCurrentInline() != tocFieldStart.End)
                {
                    FieldRangeStart currentFieldStart = pageReferencePosition.GetCurrentInline() as FieldRangeStart;

                    if (currentFieldStart != null && currentFieldStart.Field is PageReferenceField)
                    {
                        pageReferenceFieldStarts.Add(currentFieldStart);
                    }

                    pageReferencePosition.MoveToNextInline();
                }

                return pageReferenceFieldStarts;
            }

            private void UpdateEntryInfos(TableOfContentsField tocField, List<Paragraph> paragraphs)
            {
                // The tab stop comes from the caret's section, not from the section that holds the
                // field being updated.
                double tabStopPosition = GetTabStopPosition(this.documentEditor.Document.CaretPosition);

                var paragraphBookmarkNames = this.EnsureParagraphsHaveBookmarksForTableOfContents(paragraphs);
                TocUpdateEntryInfosContext updateContext = new TocUpdateEntryInfosContext(this.documentEditor.Document, tocField, paragraphBookmarkNames, tabStopPosition);
                DocumentCommands.TocUpdateEntryInfos.Execute(updateContext);
            }

            /// <summary>
            /// Maps each paragraph with non-whitespace text to a bookmark name. A bookmark already
            /// found over the paragraph is reused; otherwise a new one named with the TOC prefix is
            /// inserted. Whitespace-only paragraphs get no entry, and a paragraph listed twice just
            /// overwrites its key.
            /// </summary>
            private Dictionary<Paragraph, string> EnsureParagraphsHaveBookmarksForTableOfContents(List<Paragraph> paragraphs)
            {
                Dictionary<Paragraph, string> bookmarkNames = new Dictionary<Paragraph, string>();

                foreach (Paragraph paragraph in paragraphs)
                {
                    DocumentPosition paragraphStart = new DocumentPosition(this.documentEditor.Document);
                    paragraphStart.MoveToStartOfDocumentElement(paragraph);

                    DocumentPosition paragraphEnd = new DocumentPosition(this.documentEditor.Document);
                    paragraphEnd.MoveToEndOfDocumentElement(paragraph);

                    DocumentSelection paragraphSelection = new DocumentSelection(this.documentEditor.Document);
                    // Selecting from the paragraph's start to its end yields its text for the
                    // emptiness test below.
                    paragraphSelection.SetSelectionStart(paragraphStart);
                    paragraphSelection.AddSelectionEnd(paragraphEnd);

                    if (!string.IsNullOrEmpty(paragraphSelection.GetSelectedText().Trim())) //do not create bookmarks for empty paragraphs
                    {
                        string bookmarkName = null;

                        // TryFindAppropriateBookmark is given the same start and end positions, so
                        // a bookmark that already covers this paragraph is reused rather than
                        // duplicated.
                        if (!FieldsHelperMethods.TryFindAppropriateBookmark(paragraphStart, paragraphEnd, out bookmarkName))
                        {
                            // The name is generated by the document from the TOC prefix, and the
                            // bookmark is then inserted over the paragraph's start and end
                            // positions.
                            bookmarkName = this.documentEditor.Document.GenerateBookmarkName(TableOfContentsField.TocPrefix);

                            InsertBookmarkCommandContext context = new InsertBookmarkCommandContext(this.documentEditor.Document, bookmarkName, paragraphStart, paragraphEnd);
                            DocumentCommands.InsertBookmark.Execute(context);
                        }

                        bookmarkNames[paragraph] = bookmarkName;
                    }
                }

                return bookmarkNames;
            }
        }
        #endregion
    }
}
