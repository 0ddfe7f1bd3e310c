using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows;
using System.Text.RegularExpressions;
using DocumentsModel = Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Cache;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using System.ComponentModel;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model.Themes;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Utils;
using Telerik.Windows.Documents.Model.BibliographicReferences;
using Telerik.Windows.Documents.Model.Code;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents a container for document contents and instrument that allows manipulating them.
    /// </summary>
    [ContentProperty("Sections")]
    public partial class RadDocument : DocumentElement, ISupportShouldSerialize, ISupportInitialize, INotifyPropertyChanged
    {
        private PageLayoutSettings pageLayoutSettings;

        private static Regex headingStyleRegex;
        private Layout.DocumentLayoutBox documentLayoutBox;
        private SectionCollection sections;
        private DocumentPosition caretPosition;
        private Telerik.Windows.Documents.Selection.DocumentSelection documentSelection;
        private DocumentLayoutMode layoutMode;
        private History.DocumentHistory history;
        private TimeSpan documentContentChangedInterval;
        private Telerik.Windows.Documents.Utils.DelayedExecution contentChangedExecutor;
        private int suspendLayoutCount;
        private int suspendedCurrentSpanStyleUpdateCount;
        private int structureChangeInProgressCount;
        private int commandsInProgressCount;
        private int modifyingDocumentCounter;
        private bool isPagenationSuspended;
        private Padding flowModePadding;
        private bool presentationChangeSuspended;
        private bool isUpdatingHeaderFooters;
        private DocumentProtectionSettings protectionSettings;
        private readonly RadDocumentChildrenCache cache;
        private readonly Revisions.RevisionCollection revisionsCache;
        private string selectedBibliographicStyleName;
        private BibliographicReferenceStyleBase selectedBibliographicStyle;
        private DocumentVariableCollection documentVariables;
        private FieldDisplayMode fieldsDisplayMode;
        private RadDocument mainDocument;
        private Dictionary<string, BookmarkRangeStart> bookmarksCache;
        private Notes.NotesCache notesCache;
        private LineBreakingRuleLanguage lineBreakingRuleLanguage;
        private bool isStrictLineBreakingRuleEnabled;
        private LineBreakingRule noLineBreaksBeforeRule;
        private LineBreakingRule noLineBreaksAfterRule;
        private bool isInitializing;
        private bool shouldUseMainDocumentStyleProperties;
        private CodeFormatter codeFormatter;
        private Dictionary<string, BibliographicReferenceStyleBase> bibliographicStyles;
        private MailMergeDataSource mailMergeDataSource;
        private Lists.ListManager listManager;
        private bool measuring;
        private bool hasDifferentEvenAndOddHeadersFooters;
        private readonly DocumentProperties properties;
        private readonly StyleCollection styleRepository;
        private int stylesUpdateSuspended;
        private int suspendInvalidatePermissions;
        private readonly RadDocumentEditor documentEditor;
        private string currentEditingStyleName;
        private bool isInHeaderFooterEditMode;
        private Themes.Theme theme;

        #region Obsolete Methods
        /// <summary>
        /// Inserts text in the document at the current CaretPosition.
        /// </summary>
        /// <param name="text">The text to insert.</param>
        /// <param name="selectedSpanStyle">The style used to style the new span..</param>
        [Obsolete("Use Insert(string text, StyleDefinition style) of RadDocument.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void InsertAtCaretPosition(string text, Span selectedSpanStyle)
        {
            // Only the locally set properties of the sample span are turned into a style; the span
            // itself is never inserted.
            StyleDefinition spanStyle = selectedSpanStyle.ExtractStyleFromLocalProperties();
            this.InsertPublicSubstitute(text, spanStyle);
        }

        /// <summary>
        /// Deletes the previous or next character from the backing stream.
        /// </summary>
        /// <param name="documentPosition">The position from which an element will be deleted.</param>
        /// <param name="deletePrevious">Indicates whether it should delete the element on the left of the caret position.</param>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use Delete method of RadDocument.")]
        public void DeleteAtDocumentPosition(DocumentPosition documentPosition, bool deletePrevious)
        {
            this.Delete(deletePrevious, documentPosition);
        }

        /// <summary>
        /// Gets or sets the view margin here, the document is displayed.
        /// </summary>
        [Browsable(false)]
        [Obsolete("Use Section.PageMargin property of the corresponding document section.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SizeF PageViewMargin { get; set; }

        /// <summary>
        ///  Inserts a specified inline to the given position.
        /// </summary>
        /// <param name="inline"> The Inline to be inserted.</param>
        /// <param name="position"> The position where the Inline should be inserted.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This method is deprecated.")]
        [Browsable(false)]
        public void InsertInline(Inline inline, DocumentPosition position)
        {
            // The inline is wrapped in a one-item fragment so it goes through the same style, list
            // and caret handling as a full fragment insertion.
            this.ClearStackIfDirectChange(false);
            DocumentFragment doc = new DocumentFragment();
            doc.Add(inline);
            this.InsertFragment(doc, position);
        }

        /// <summary>
        /// Inserts the specified document document fragment to the specified position.
        /// </summary>
        /// <param name="fragment">The document fragment.</param>
        /// <param name="position">The position.</param>
        [Obsolete("Use RadDocumentEditor.InsertFramgment(DocumentFragment, DocumentPosition) method instead.")]
        public void InsertFragment(DocumentFragment fragment, DocumentPosition position)
        {
            // A fresh map is installed before FixListStyles so list ids from the fragment are
            // remapped only within this insertion; it is reset to null at the end, so an exception
            // in between leaves the map in place for the next call.
            this.ListManager.UsedDocumentListIdToNewDocumentListIds = new Dictionary<int, int>();
            this.FixListStyles(fragment);

            // Missing styles must be in the repository before the fragment's content is inserted,
            // or its paragraphs and spans would refer to style names the document does not know.
            this.BeginStylesUpdate();
            foreach (var styleDefinition in fragment.Styles.Values)
            {
                // A style that already exists under the same name is kept as is, so the document's
                // own definition wins over the fragment's; only unknown names are added.
                StyleDefinition existingStyle = this.styleRepository.GetValueOrNull(styleDefinition.Name, true);
                if (existingStyle == null)
                {
                    // A copy is added rather than the fragment's instance, so the fragment and the
                    // document never share one style object.
                    this.styleRepository.Add(new StyleDefinition(styleDefinition));
                }
            }
            // Each BeginStylesUpdate needs a matching EndStylesUpdate; the style loop has no
            // try/finally, so an exception while adding leaves style updates suspended.
            this.EndStylesUpdate();

            // The direct-change check runs only after the styles are merged, so the style
            // additions happen before it and outside the structure change that wraps the content
            // insertion.
            this.ClearStackIfDirectChange(false);
            // The insertion is bracketed by Begin/EndStructureChange; passing true on the end
            // call, as Delete does, while the style update calls pass false.
            this.BeginStructureChange();
            this.InsertFragmentInternal(position, fragment, false);
            this.EndStructureChange(true);
            // The caret is placed from the given position after the structure change ends, so it
            // reflects the layout produced by the insertion rather than the state before it.
            this.CaretPosition.MoveToInline(position.GetCurrentInlineBox(), position.GetCurrentPositionInSpan(), true);

            this.ListManager.UsedDocumentListIdToNewDocumentListIds = null;
        }

        /// <summary>
        /// Gets or sets the page settings indicating the size and orientation of the pages in the current document.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This property is deprecated. Please use RadDocument.SectionDefaultPageSize instead.")]
        public PageLayoutSettings DefaultPageLayoutSettings
        {
            get
            {
                // Created lazily on first read, so the getter never returns null while the field
                // is unset.
                if (this.pageLayoutSettings == null)
                {
                    this.pageLayoutSettings = new PageLayoutSettings(this);
                }

                return this.pageLayoutSettings;
            }
            set
            {
                // Assigning the instance already held is a no-op, which avoids calling
                // SetOwnerDocument again on it.
                if (this.pageLayoutSettings == value)
                {
                    return;
                }

                this.pageLayoutSettings = value;
                // The new settings are bound to this document; a null value would fail here with a
                // NullReferenceException.
                this.pageLayoutSettings.SetOwnerDocument(this);
            }
        }

        /// <summary>
        /// Performs the provided update operation on the currently selected spans or if there are no selected spans on the spans at the caret position and its neighborhood.
        /// </summary>
        /// <param name="updateSpan">The delegate which may modify the currently selected span.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use RadDocumentEditor methods instead.")]
        public void UpdateSelectedSpansStyle(UpdateDocumentElementDelegate<Span> updateSpan)
        {
            this.UpdateSelectedSpansStylePublicSubstitute(updateSpan);
        }

        /// <summary>
        /// Performs the provided update operation on the currently selected paragraphs or if there are no selected paragraphs on the paragraph at the caret position and its neighborhood.
        /// </summary>
        /// <param name="updateParagraph">The delegate which may modify the currently selected paragraph.</param>
        [Obsolete("Use RadDocumentEditor methods instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void UpdateSelectedParagraphsStyle(UpdateDocumentElementDelegate<Paragraph> updateParagraph)
        {
            this.ClearStackIfDirectChange(false);

            // With no selection only the paragraph that owns the caret's inline box is updated;
            // otherwise every paragraph the selection touches is passed to the delegate once.
            if (this.Selection.IsEmpty)
            {
                Layout.InlineLayoutBox currentPosition = this.CaretPosition.GetCurrentInlineBox();

                // The cast assumes the caret's inline box always sits in a box whose element is a
                // Paragraph; any other parent throws an InvalidCastException.
                Paragraph paragraph = (Paragraph)currentPosition.Parent.AssociatedDocumentElement;
                this.BeginStructureChange();

                // The delegate runs inside the structure change, so all its edits are taken as one
                // change; an exception from it skips EndStructureChange.
                updateParagraph.Invoke(paragraph);
                // false is passed here and in the other style updates, unlike the insert and
                // delete paths, which pass true.
                this.EndStructureChange(false);
            }
            else
            {
                this.BeginStructureChange();

                foreach (var paragraph in this.Selection.GetSelectedParagraphs())
                {
                    updateParagraph.Invoke(paragraph);
                }

                this.EndStructureChange(false);
            }
        }

        /// <summary>
        /// Performs the provided update operation on the current selected sections.
        /// </summary>
        /// <param name="sections">The sections to update.</param>
        /// <param name="updateSection">The delegate which may modify the current selected section.</param>
        [Obsolete("Use RadDocumentEditor methods instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void UpdateSectionsStyle(IEnumerable<Section> sections, UpdateDocumentElementDelegate<Section> updateSection)
        {
            this.ClearStackIfDirectChange(false);

            this.BeginStructureChange();

            // An empty sequence still opens and closes a structure change but calls the delegate
            // no times.
            foreach (var section in sections)
            {
                updateSection.Invoke(section);
            }

            this.EndStructureChange(false);

        }

        /// <summary>
        /// Performs the provided update operation on the selected sections or the section where the caret position is.
        /// </summary>
        /// <param name="updateSection">The delegate which may modify the current selected section.</param>
        [Obsolete("Use RadDocumentEditor methods instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void UpdateSelectedSectionsStyle(UpdateDocumentElementDelegate<Section> updateSection)
        {
            // The target sections come from GetSelectedSections, which the summary describes as
            // the selected sections or the caret's section.
            this.UpdateSectionsStyle(this.GetSelectedSections(), updateSection);
        }

        /// <summary>
        /// Inserts a page break on the current caret position.
        /// </summary>
        [Obsolete("Use RadDocumentEditor methods instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InsertPageBreak()
        {
            this.ClearStackIfDirectChange(false);
            // A page break is inserted as an ordinary inline through the same path as
            // InsertInline.
            this.InsertInlinePublicSubstitute(new Break(BreakType.PageBreak));
        }

        /// <summary>
        /// Inserts a line break on the current caret position.
        /// </summary>
        [Obsolete("Use RadDocumentEditor methods instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InsertLineBreak()
        {
            this.ClearStackIfDirectChange(false);
            this.InsertInlinePublicSubstitute(new Break(BreakType.LineBreak));
        }

        /// <summary>
        /// Inserts a read-only region between the provided position.
        /// </summary>
        /// <param name="startPosition">Marks the beginning of the read-only region.</param>
        /// <param name="endPosition">Marks the end of the read-only region.</param>
        /// <returns>
        /// The read-only range created after the operation.
        /// </returns>
        [Obsolete("Use RadDocumentEditor.InsertReadOnlyRange method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ReadOnlyRangeStart InsertReadOnlyRange(DocumentPosition startPosition, DocumentPosition endPosition)
        {
            // Start and end markers are created fresh here; InsertAnnotationRange places them, and
            // only the start is returned as the handle for later deletion.
            ReadOnlyRangeStart readOnlyRangeStart = new ReadOnlyRangeStart();
            ReadOnlyRangeEnd readOnlyRangeEnd = new ReadOnlyRangeEnd();
            this.InsertAnnotationRange(startPosition, endPosition, readOnlyRangeStart, readOnlyRangeEnd);

            return readOnlyRangeStart;
        }

        /// <summary>
        /// Removes the provided read-only range.
        /// </summary>
        /// <param name="readOnlyRangeStart">The read-only range which should be removed.</param>
        [Obsolete("Use RadDocumentEditor.DeleteReadOnlyRange method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void DeleteReadOnlyRange(ReadOnlyRangeStart readOnlyRangeStart)
        {
            this.DeleteAnnotationRangePublicSubstitute(readOnlyRangeStart);
        }

        /// <summary>
        /// Deletes a given comment.
        /// </summary>
        /// <param name="commentStart">Comment range start.</param>
        [Obsolete("Use RadDocumentEditor.DeleteComment method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void DeleteComment(CommentRangeStart commentStart)
        {
            this.DeleteAnnotationRangePublicSubstitute(commentStart);
        }

        /// <summary>
        /// Inserts a comment at selection or current cursor position.
        /// </summary>
        /// <param name="comment">Comment to insert.</param>
        [Obsolete("Use RadDocumentEditor.InsertComment method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public CommentRangeStart InsertComment(Comment comment)
        {
            DocumentPosition start, end;
            // Start and end are worked out from the current selection or caret before the
            // range-based overload is used.
            this.GetCommentStartEndPosition(out start, out end);

            return this.InsertComment(start, end, comment);
        }

        /// <summary>
        /// Inserts a comment on the given range.
        /// </summary>
        /// <param name="startPosition">Comment range start position.</param>
        /// <param name="endPosition">Comment range end position.</param>
        /// <param name="comment">Comment to insert.</param>
        [Obsolete("Use RadDocumentEditor.InsertComment method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public CommentRangeStart InsertComment(DocumentPosition startPosition, DocumentPosition endPosition, Comment comment)
        {
            return this.InsertCommentPublicSubstitute(startPosition, endPosition, comment);
        }

        /// <summary>
        /// Deletes a portion of the document. The portion can be defined with a document position parameter.
        /// </summary>
        /// <param name="deletePrevious">Indicates whether the text before or after the caret is affected.</param>
        /// <param name="documentPosition">The document position specifying the location at which the portion of the document is deleted.</param>
        [Obsolete("Use RadDocumentEditor.Delete method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void Delete(bool deletePrevious, DocumentPosition documentPosition)
        {
            // Unlike Delete(bool), this overload deletes at the given position, not at the caret
            // or selection, wrapping DeleteInternal in one structure change.
            this.ClearStackIfDirectChange(false);
            this.BeginStructureChange();
            this.DeleteInternal(documentPosition, deletePrevious);
            this.EndStructureChange(true);
        }

        /// <summary>
        /// Deletes the selected text or the text in the current caret position.
        /// </summary>
        /// <param name="deletePrevious">Indicates whether it should delete the element on the left of the caret position or the selected text.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use RadDocumentEditor.Delete method instead.")]
        public void Delete(bool deletePrevious)
        {
            this.DeletePublicSubstitute(deletePrevious);
        }

        /// <summary>
        /// Deletes the items between two document positions. The current implementation requires that the two positions are direct or indirect siblings (the first one is after the second one).
        /// </summary>
        /// <param name="fromPosition">The position after which the content will be deleted (excluded).</param>
        /// <param name="toPosition">The last position in the document which will be removed (included).</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use RadDocumentEditor.Delete method with appropriate document selection instead.")]
        public void DeleteRange(DocumentPosition fromPosition, DocumentPosition toPosition)
        {
            this.DeleteRangePublicSubstitute(fromPosition, toPosition);
        }

        /// <summary>
        /// Inserts the specified document fragment on the current caret position.
        /// </summary>
        /// <param name="fragment">The document fragment.</param>
        [Obsolete("Use RadDocumentEditor.InsertFragment method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InsertFragment(DocumentFragment fragment)
        {
            this.InsertFragmentPublicSubstitute(fragment);
        }

        /// <summary>
        /// Inserts an inline at the current cursor position.
        /// </summary>
        /// <param name="inline">The Inline which is inserted. Can be: an inline Span, Hyperlink, Chart, Break.</param>
        [Obsolete("Use RadDocumentEditor.InsertInline method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InsertInline(Inline inline)
        {
            this.InsertInlinePublicSubstitute(inline);
        }

        /// <summary>
        /// Inserts a text of the specified style to the backing stream on the specified position.
        /// </summary>
        /// <param name="text">The desired text.</param>
        /// <param name="style">The desired span style.</param>
        /// <param name="position">The position at which the text will be inserted.</param>
        [Obsolete("Use RadDocumentEditor.InsertInline method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void Insert(string text, Styles.StyleDefinition style, DocumentPosition position)
        {
            this.InsertInternal(text, style, position);
        }

        /// <summary>
        /// Inserts a text of the specified style on the current cursor position.
        /// </summary>
        /// <param name="text">The desired text.</param>
        /// <param name="style">The desired span style.</param>
        [Obsolete("Use RadDocumentEditor.InsertInline method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void Insert(string text, Styles.StyleDefinition style)
        {
            this.InsertPublicSubstitute(text, style);
        }

        /// <summary> 
        /// Insert a foot note at current caret position. 
        /// </summary> 
        [Obsolete("Use RadDocumentEditor.InsertFootnote method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InsertFootnote()
        {
            this.InsertFootnotePublicSubstitute();
        }

        /// <summary>
        /// Insert a foot note at current caret position. 
        /// </summary>
        /// <param name="footnote">The Footnote that should be inserted.</param>
        [Obsolete("Use RadDocumentEditor.InsertFootnote method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InsertFootnote(Notes.Note footnote)
        {
            this.InsertFootnotePublicSubstitute(footnote);
        }

        /// <summary> 
        /// Insert an end note at current caret position. 
        /// </summary> 
        [Obsolete("Use RadDocumentEditor.InsertEndnote method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InsertEndnote()
        {
            this.InsertEndnotePublicSubstitute();
        }

        /// <summary>
        /// Insert an end note at current caret position. 
        /// </summary>
        /// <param name="endnote">The Endnote that should be inserted.</param>
        [Obsolete("Use RadDocumentEditor.InsertEndnote method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InsertEndnote(Notes.Note endnote)
        {
            this.InsertEndnotePublicSubstitute(endnote);
        }

        /// <summary>
        /// Inserts a range between the provided position that contains information for users to which parties are allowed to edit it.
        /// </summary>
        /// <param name="startPosition">The start position from where the range to begin.</param>
        /// <param name="endPosition">The end position to begin.</param>
        /// <param name="permissionInfo">The permission info to insert as owner of the range.</param>
        /// <returns>The permission range start created after the operation.</returns>
        [Obsolete("Use RadDocumentEditor.InsertPermissionRange method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public PermissionRangeStart InsertPermissionRange(DocumentPosition startPosition, DocumentPosition endPosition, PermissionRangeInfo permissionInfo)
        {
            return this.InsertPermissionRangePublicSubstitute(startPosition, endPosition, permissionInfo);
        }

        /// <summary>
        /// Removes the provided permission range.
        /// </summary>
        /// <param name="permissionRangeStart">The permission range which to remove.</param>
        [Obsolete("Use RadDocumentEditor.DeletePermissionRange method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void DeletePermissionRange(PermissionRangeStart permissionRangeStart)
        {
            this.DeleteAnnotationRangePublicSubstitute(permissionRangeStart);
        }

        /// <summary>
        /// Removes the provided custom annotation range.
        /// </summary>
        /// <param name="rangeStart">Range start of the annotation to remove.</param>
        [Obsolete("Use RadDocumentEditor.DeleteAnnotationRange method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void DeleteCustomAnnotationRange(AnnotationRangeStart rangeStart)
        {
            this.DeleteAnnotationRangePublicSubstitute(rangeStart);
        }

        /// <summary>
        /// Insert a custom annotation range.
        /// </summary>
        /// <param name="startPosition">The start position from where the range starts.</param>
        /// <param name="endPosition">The end position from where the range ends.</param>
        /// <param name="rangeStart">The range start.</param>
        /// <param name="rangeEnd">The range end.</param>
        [Obsolete("Use RadDocumentEditor.InsertAnnotationRange method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InsertCustomAnnotationRange(DocumentPosition startPosition, DocumentPosition endPosition, AnnotationRangeStart rangeStart, AnnotationRangeEnd rangeEnd)
        {
            this.InsertAnnotationRange(startPosition, endPosition, rangeStart, rangeEnd);
        }

        /// <summary>
        /// Replaces all permission ranges in the document with the ones from the permissionsToAdd collection and removes ones from the permissionsToRemove collection.
        /// </summary>
        /// <param name="permissionsToAdd">All permission ranges which should be applied to the document.</param>
        /// <param name="permissionsToRemove">All permission ranges which should be removed from the document.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use RadDocumentEditor.UpdatePermissionRanges method instead.")]
        public void UpdatePermissionRanges(IEnumerable<PermissionRangeInfo> permissionsToAdd, IEnumerable<PermissionRangeInfo> permissionsToRemove)
        {
            // The editor call is run through ExecuteDirectChange; the lambda always returns true.
            this.ExecuteDirectChange(() =>
                {
                    this.documentEditor.UpdatePermissionRanges(permissionsToAdd, permissionsToRemove);
                    return true;
                } );
        }

        /// <summary>
        /// Inserts a named bookmark in the provided range.
        /// </summary>
        /// <param name="startPosition">The start position where the bookmark will start.</param>
        /// <param name="endPosition">The end position where the bookmark will end.</param>
        /// <param name="bookmarkName">The new bookmark name.</param>
        /// <returns>The bookmark range start created after the operation.</returns>
        [Obsolete("Use RadDocumentEditor.InsertBookmark method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public BookmarkRangeStart InsertBookmark(DocumentPosition startPosition, DocumentPosition endPosition, string bookmarkName)
        {
            return this.InsertBookmarkPublicSubstitute(startPosition, endPosition, bookmarkName);
        }

        /// <summary>
        /// Removes the bookmark with the specified name.
        /// </summary>
        /// <param name="bookmarkName">The bookmark name which should be removed.</param>
        [Obsolete("Use RadDocumentEditor.DeleteBookmark method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void DeleteBookmark(string bookmarkName)
        {
            // The name is resolved to its range start first; if GetBookmarkByName returns null for
            // an unknown name, that null is passed on to the range-based overload.
            BookmarkRangeStart bookmarkToDelete = this.GetBookmarkByName(bookmarkName);
            this.DeleteBookmark(bookmarkToDelete);
        }

        /// <summary>
        /// Removes the provided bookmark range.
        /// </summary>
        /// <param name="bookmarkRangeStart">The bookmark which should be removed.</param>
        [Obsolete("Use RadDocumentEditor.DeleteBookmark method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void DeleteBookmark(BookmarkRangeStart bookmarkRangeStart)
        {
            this.DeleteAnnotationRangePublicSubstitute(bookmarkRangeStart);
        }

        /// <summary>
        /// Insert hyperlink to the next position/input/inline.
        /// </summary> 
        /// <param name="startPosition">The start document position of the range where the hyperlink should be inserted.</param>
        /// <param name="endPosition">The end document position of the range where the hyperlink should be inserted.</param>
        /// <param name="hyperlinkInfo">The hyperlink info.</param>
        /// <returns>The inserted hyperlink range start.</returns>
        [Obsolete("Use RadDocumentEditor.InsertHyperlink method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public HyperlinkRangeStart InsertHyperlink(DocumentPosition startPosition, DocumentPosition endPosition, HyperlinkInfo hyperlinkInfo)
        {
            return this.InsertHyperlinkPublicSubstitute(startPosition, endPosition, hyperlinkInfo);
        }

        /// <summary>
        /// Insert hyperlink for the specific inlines.
        /// </summary>
        /// <param name="hyperlinkInfo">The hyperlink info.</param>
        /// <param name="hyperlinkInlines">The inlines where the hyperlink should be created.</param>
        /// <returns>The inserted hyperlink range start.</returns>
        [Obsolete("Use RadDocumentEditor.InsertHyperlink method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public HyperlinkRangeStart InsertHyperlink(HyperlinkInfo hyperlinkInfo, IEnumerable<Inline> hyperlinkInlines)
        {
            return this.InsertHyperlinkPublicSubstitute(hyperlinkInfo, hyperlinkInlines);
        }

        /// <summary>
        /// Toggles the fields codes and the display results of certain field. 
        /// </summary>
        /// <param name="fieldStart">The field range start for the field which should be updated.</param>
        [Obsolete("Use RadDocumentEditor.ToggleFieldCodes method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ToggleFieldCodes(FieldRangeStart fieldStart)
        {
            // Null is rejected before the Field property is read.
            Guard.ThrowExceptionIfNull(fieldStart, "fieldStart");
            FieldDisplayMode fieldDisplayMode;
            // A field showing its codes switches to the document-wide display mode, or to
            // DisplayName when that mode is also Code; a field in any other mode always goes
            // to Code. For example, Code with document mode Result gives Result, and Code
            // with document mode Code gives DisplayName.
            if (fieldStart.Field.DisplayMode == FieldDisplayMode.Code)
            {
                // The document-wide mode is read from the field's own document, which need not be
                // this instance.
                fieldDisplayMode = fieldStart.Field.Document.FieldsDisplayMode;

                if (fieldDisplayMode == FieldDisplayMode.Code)
                {
                    fieldDisplayMode = FieldDisplayMode.DisplayName;
                }
            }
            else
            {
                fieldDisplayMode = FieldDisplayMode.Code;
            }

            this.ChangeFieldDisplayModePublicSubstitute(fieldStart, fieldDisplayMode);
        }

        /// <summary>
        /// Inserts the provided field at the current caret position.
        /// </summary>
        /// <param name="field">The Field object to insert.</param>
        /// <returns>True if the field was inserted; otherwise, false.</returns>
        [Obsolete("Use RadDocumentEditor.InsertField method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool InsertField(Field field)
        {
            return this.InsertFieldPublicSubstitute(field);
        }

        /// <summary>
        /// Inserts the provided field at the current caret position.
        /// </summary>
        /// <param name="field">The Field object to insert.</param>
        /// <param name="displayMode">Indicates the display mode to use when inserting the field.</param>
        /// <returns>True if the field was inserted; otherwise, false.</returns>
        [Obsolete("Use RadDocumentEditor.InsertField method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool InsertField(Field field, FieldDisplayMode displayMode)
        {
            return this.InsertFieldPublicSubstitute(field, displayMode);
        }

        /// <summary>
        /// Updates the provided field.
        /// </summary>
        /// <param name="fieldStart">The field range start for the field which should be updated.</param>
        [Obsolete("Use RadDocumentEditor.UpdateField method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void UpdateField(FieldRangeStart fieldStart)
        {
            this.UpdateFieldPublicSubstitute(fieldStart);
        }

        /// <summary>
        /// Updates all fields in the document. 
        /// </summary>
        [Obsolete("Use RadDocumentEditor.UpdateAllFields method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void UpdateAllFields()
        {
            this.UpdateAllFieldsPublicSubstitute();
        }

        /// <summary>
        /// Updates all fields in the document.
        /// </summary>
        /// <param name="displayMode">Forces a display mode for all fields.</param>
        [Obsolete("Use RadDocumentEditor.UpdateAllFields method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void UpdateAllFields(FieldDisplayMode displayMode)
        {
            this.UpdateAllFieldsPublicSubstitute(displayMode);
        }

        /// <summary>
        /// Changes the display mode of the provided field.
        /// </summary>
        /// <param name="fieldStart">The field range start for the field which should be updated.</param>
        /// <param name="displayMode">The display mode that should be changed to.</param>
        [Obsolete("Use RadDocumentEditor.ChangeFieldDisplayMode method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ChangeFieldDisplayMode(FieldRangeStart fieldStart, FieldDisplayMode displayMode)
        {
            this.ChangeFieldDisplayModePublicSubstitute(fieldStart, displayMode);
        }

        /// <summary>
        /// Changes the display mode of all fields in the document.
        /// </summary>
        /// <param name="displayMode">The display mode that should be changed to.</param>
        [Obsolete("Use RadDocumentEditor.ChangeAllFieldsDisplayMode method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ChangeAllFieldsDisplayMode(FieldDisplayMode displayMode)
        {
            this.ChangeAllFieldsDisplayModePublicSubstitute(displayMode);
        }

        /// <summary>
        /// Changes the bibliographic style throughout the document.
        /// </summary>
        /// <param name="newBibliographicStyle">The bibliographic reference style that should be applied.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use RadDocumentEditor.ChangeBibliographicStyle method instead.")]
        public void ChangeBibliographicStyle(BibliographicReferenceStyleBase newBibliographicStyle)
        {
            // Same wrapper as UpdatePermissionRanges: the change runs through the editor, and the
            // lambda always returns true.
            this.ExecuteDirectChange(() =>
            {
                this.documentEditor.ChangeBibliographicStyle(newBibliographicStyle);
                return true;
            });
        }

        #endregion
    }
}
