/*
 * Groups the annotation-range, field, mail-merge and protection operations of the document, along
 * with the style hand-off between a document and its main document. Most insert methods build a
 * start/end marker pair and pass it to InsertAnnotationRange, and the field methods wrap editor
 * calls in ExecuteDirectChange. Queries read the revisions cache, the annotation cache and the
 * bookmarks cache; the revisions cache is rebuilt on demand, and the bookmarks cache is read only
 * after the document has been measured and arranged. Mail merge deep-copies the document once per
 * data record, replaces every field with its evaluated result, and then moves the sections of each
 * copy into one new document. Protection stores a salt and a password hash in ProtectionSettings,
 * and unprotecting recomputes the hash from the given password and compares it with the stored
 * one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents a document with section - main document layout model building block. The section can contain paragraphs, tables and inline objects - the document content. The content can take different layout. The section content is separated into pages depending on size of the selected page. If the section page properties are not specified, the size of a A4 page is used by default. The section can also have different headers, footers and layout properties. Closely associated with the document are the history that keeps track of all performed editing operations, the styles defined in the document and document collection defining content layout and associated with the document.
    /// <br></br>
    /// Together with <see cref="T:Telerik.Windows.Documents.Layout.DocumentLayout"/> object, the <see cref="RadDocument"/> is the main source of information before and after layout is performed.
    /// </summary>
    public partial class RadDocument : DocumentElement, ISupportShouldSerialize, System.ComponentModel.ISupportInitialize, INotifyPropertyChanged
    {
        #region Revisions

        /// <summary>
        /// Gets the previous revision relative to the caret or selection position of the document. If none exists, returns null.
        /// </summary>
        public Revision GetPreviousRevision()
        {
            // Holds the last revision found before the reference position, and stays null when the
            // first cached revision already fails the test.
            Revision previousRevision = null;

            // Rebuilds the cached revision list if it was invalidated, so that the loop sees the
            // current content in document order.
            this.revisionsCache.AssureValid();

            DocumentPosition finalCaretPosition = this.CaretPosition;

            // With a non-empty selection, the reference point becomes the start of the last
            // selection range instead of the caret.
            if (!this.Selection.IsEmpty)
            {
                finalCaretPosition = this.Selection.Ranges.Last.StartPosition;
            }

            // The loop relies on the cache being in document order and stops at the first revision
            // that does not start before the reference point, or whose ranges equal the selection.
            // For example, with revisions starting at 5, 10 and 20 and the caret at 15, the
            // revisions at 5 and 10 are kept in turn and the one at 20 breaks the loop, so the
            // revision at 10 is returned.
            foreach (Revision revision in this.revisionsCache.Revisions)
            {
                if (revision.SelectionRange.StartPosition < finalCaretPosition && !this.RevisionMatchesSelection(revision))
                {
                    previousRevision = revision;
                }
                else
                {
                    break;
                }
            }

            return previousRevision;
        }

        /// <summary>
        /// Gets all revisions of the documents in the order they appear in the document.
        /// </summary>
        public IEnumerable<Revision> GetAllRevisions()
        {
            // Returns the cached sequence itself after making sure it is valid; no copy is made
            // here.
            this.revisionsCache.AssureValid();
            return this.revisionsCache.Revisions;
        }

        /// <summary>
        /// True only when the selection is non-empty, has as many ranges as the revision's
        /// selection, and every pair of ranges at the same index has equal start and end positions.
        /// </summary>
        private bool RevisionMatchesSelection(Revision revision)
        {
            if (this.Selection.IsEmpty)
            {
                return false;
            }

            if (revision.Selection.Ranges.Count != this.Selection.Ranges.Count)
            {
                return false;
            }

            // Both range collections are copied into lists so that they can be compared by index.
            List<SelectionRange> selectionRanges = Selection.Ranges.ToList();
            List<SelectionRange> revesionSelectionRanges = revision.Selection.Ranges.ToList();

            for (int i = 0; i < this.Selection.Ranges.Count; i++)
            {
                if (selectionRanges[i].StartPosition != revesionSelectionRanges[i].StartPosition ||
                    selectionRanges[i].EndPosition != revesionSelectionRanges[i].EndPosition)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only the start marker carries the RevisionInfo; the start marker is returned as the
        /// handle for the new range.
        /// </summary>
        internal DeleteRangeStart InsertDeleteRevisionRange(DocumentPosition startPosition, DocumentPosition endPosition, RevisionInfo revisionInfo)
        {
            DeleteRangeStart rangeStart = new DeleteRangeStart();
            DeleteRangeEnd rangeEnd = new DeleteRangeEnd();

            rangeStart.RevisionInfo = revisionInfo;

            this.InsertAnnotationRange(startPosition, endPosition, rangeStart, rangeEnd);

            return rangeStart;
        }

        internal InsertRangeStart InsertInsertRevisionRange(DocumentPosition startPosition, DocumentPosition endPosition, RevisionInfo revisionInfo)
        {
            InsertRangeStart rangeStart = new InsertRangeStart();
            InsertRangeEnd rangeEnd = new InsertRangeEnd();

            rangeStart.RevisionInfo = revisionInfo;

            this.InsertAnnotationRange(startPosition, endPosition, rangeStart, rangeEnd);

            return rangeStart;
        }

        /// <summary>
        /// Joins two revision ranges by pairing the end of the next range with the start of the
        /// previous one, so one range spans from the first start to the last end. The two inner
        /// markers then have their layout boxes removed. Both arguments must be paired with
        /// revision markers, because the "as" casts yield null for any other marker type.
        /// </summary>
        internal void MergeRevisionRanges(RevisionRangeEnd prevRangeEnd, RevisionRangeStart nextRangeStart)
        {
            RevisionRangeStart start = prevRangeEnd.Start as RevisionRangeStart;
            RevisionRangeEnd end = nextRangeStart.End as RevisionRangeEnd;

            end.PairWithStart(start);

            this.RemoveAnnotationMarkerLayoutBox((AnnotationMarkerLayoutBox)prevRangeEnd.FirstLayoutBox);
            this.RemoveAnnotationMarkerLayoutBox((AnnotationMarkerLayoutBox)nextRangeStart.FirstLayoutBox);
        }

        /// <summary>
        /// Only marks the cache stale; it is rebuilt on the next call to GetPreviousRevision or
        /// GetAllRevisions.
        /// </summary>
        internal void InvalidateRevisionsCache()
        {
            this.revisionsCache.Invalidate();
        }
        #endregion Revisions

        #region Permissions

        /// <summary>
        /// Returns all permission that exist in the text.
        /// </summary>
        public IEnumerable<PermissionRangeInfo> GetAllPermissionInfos()
        {
            // A HashSet is used so that an info shared by several permission ranges appears once,
            // by the equality rules of PermissionRangeInfo.
            IEnumerable<PermissionRangeStart> permissionRangeStarts = this.cache.GetAnnotationMarkersOfType<PermissionRangeStart>();
            return new HashSet<PermissionRangeInfo>(permissionRangeStarts.Select(s => s.Info));
        }

        /// <summary>
        /// Produces the positions for a new permission range: both are set from the caret when
        /// nothing is selected, and otherwise they come from the last selection range, or from its
        /// parent range when it has one.
        /// </summary>
        internal void GetPermissionStartEndPosition(out DocumentPosition startPosition, out DocumentPosition endPosition)
        {
            startPosition = null;
            endPosition = null;

            if (this.Selection.IsEmpty)
            {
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

        internal PermissionRangeStart InsertPermissionRangePublicSubstitute(DocumentPosition startPosition, DocumentPosition endPosition, PermissionRangeInfo permissionInfo)
        {
            // The permission info is stored on the start marker only, in the same way as the
            // revision inserts.
            PermissionRangeStart rangeStart = new PermissionRangeStart() { Info = permissionInfo };

            PermissionRangeEnd rangeEnd = new PermissionRangeEnd();
            this.InsertAnnotationRange(startPosition, endPosition, rangeStart, rangeEnd);

            return rangeStart;
        }

        /// <summary>
        /// Gets a collection of the permissions applied on the specified inline.
        /// </summary>
        public IEnumerable<PermissionRangeInfo> GetPermissions(Inline inline)
        {
            // A set, so that an info reached through more than one containing range is returned
            // once.
            HashSet<PermissionRangeInfo> structurePermissions = new HashSet<PermissionRangeInfo>();
            HierarchicalIndex.GetHierarchicalIndexByBox(inline.FirstLayoutBox, 0);
            IEnumerable<PermissionRangeStart> permissionsStart = this.cache.GetContainingAnnotationRanges<PermissionRangeStart>(inline, true);
            foreach (PermissionRangeStart p in permissionsStart)
            {
                structurePermissions.Add(p.Info);
            }

            return structurePermissions;
        }

        /// <summary>
        /// Gets a collection of the current permissions applied at the selected position or on the selected text.
        /// </summary>
        public IEnumerable<PermissionRangeInfo> GetCurrentPermissions()
        {
            // With no selection, the result is the set of permissions of the inline at the caret.
            if (this.Selection.IsEmpty)
            {
                return this.GetPermissions(this.CaretPosition.GetCurrentInline());
            }
            else
            {
                // Otherwise a permission is reported only if it covers every selected inline: the
                // count of distinct inlines per permission is compared with totalCount.
                Dictionary<PermissionRangeInfo, int> permissionsCount = new Dictionary<PermissionRangeInfo, int>();

                // Records which inlines have been counted, so that an inline split over several
                // layout boxes adds to totalCount once. Annotation marker boxes are skipped and
                // never count as selected content.
                HashSet<Inline> blockedInlines = new HashSet<Inline>();

                int totalCount = 0;
                IEnumerable<InlineLayoutBox> selectedBoxes = this.Selection.GetSelectedBoxes();
                foreach (InlineLayoutBox box in selectedBoxes)
                {
                    if (!(box is AnnotationMarkerLayoutBox) && blockedInlines.Add(box.AssociatedInline))
                    {
                        totalCount++;
                        IEnumerable<PermissionRangeInfo> permissions = this.GetPermissions(box.AssociatedInline);
                        foreach (PermissionRangeInfo permission in permissions)
                        {
                            int permissionCount;
                            // TryGetValue leaves zero when the key is missing, so the first
                            // occurrence stores 1.
                            permissionsCount.TryGetValue(permission, out permissionCount);
                            permissionCount++;
                            permissionsCount[permission] = permissionCount;
                        }
                    }
                }

                // For example, with three selected inlines, if permission A covers all three
                // (count 3) and B covers two (count 2), only A is returned. When no box qualifies,
                // totalCount stays 0 and the dictionary is empty, so the result is empty.
                return permissionsCount.Where(p => p.Value == totalCount).Select(p => p.Key);
            }
        }
        #endregion Permissions

        #region Bookmarks
        /// <summary>
        /// A name now used by a real bookmark no longer needs to stay reserved in the list of
        /// generated but unused names.
        /// </summary>
        internal BookmarkRangeStart InsertBookmarkPublicSubstitute(DocumentPosition startPosition, DocumentPosition endPosition, string bookmarkName)
        {
            BookmarkRangeStart bookmark = new BookmarkRangeStart(bookmarkName);

            this.generatedUnusedBookmarkNames.Remove(bookmarkName);

            BookmarkRangeEnd bookmarkEnd = new BookmarkRangeEnd();
            this.InsertAnnotationRange(startPosition, endPosition, bookmark, bookmarkEnd);

            return bookmark;
        }

        /// <summary>
        /// Gets the available bookmark starts from the Document.
        /// The user should ensure that the Document is layed out, if it has been changed, prior to calling the method.
        /// </summary>
        public IEnumerable<BookmarkRangeStart> GetAllBookmarks()
        {
            // The bookmarks cache is read after measuring and arranging, and a new list is
            // returned rather than the cache's value collection.
            this.EnsureDocumentMeasuredAndArranged();
            List<BookmarkRangeStart> list = new List<BookmarkRangeStart>();
            list.AddRange(this.bookmarksCache.Values);

            return list;
        }

        /// <summary>
        /// Gets the bookmark start on the specified name.
        /// The user should ensure that the Document is layed out, if it has been changed, prior to calling the method.
        /// </summary>
        public BookmarkRangeStart GetBookmarkByName(string bookmarkName)
        {
            this.EnsureDocumentMeasuredAndArranged();

            BookmarkRangeStart bookmarkStart = null;
            // TryGetValue leaves the result null for an unknown name.
            this.bookmarksCache.TryGetValue(bookmarkName, out bookmarkStart);

            return bookmarkStart;
        }

        /// <summary>
        /// Sets the selection to the bookmark on the specified name.
        /// The user should ensure that the Document is layed out, if it has been changed, prior to calling the method.
        /// </summary>
        public void GoToBookmark(string bookmarkName)
        {
            // An unknown name is ignored, with no exception and no caret change.
            BookmarkRangeStart bookmarkStart = this.GetBookmarkByName(bookmarkName);
            if (bookmarkStart != null)
            {
                this.GoToBookmark(bookmarkStart);
            }
        }

        /// <summary>
        /// Sets the selection to the bookmark on the specified name.
        /// The user should ensure that the Document is layed out, if it has been changed, prior to calling the method.
        /// </summary>
        public void GoToBookmark(BookmarkRangeStart bookmarkStart)
        {
            // Validation is suspended while the caret passes through intermediate marker
            // positions, and it is resumed in the finally block even if a move throws.
            this.CaretPosition.SuspendPositionValidation();
            try
            {
                // The caret visits the end marker first and then the start marker, so the move
                // from the start is the last one made.
                this.CaretPosition.MoveToStartOfDocumentElement(bookmarkStart.End);
                this.CaretPosition.MoveToStartOfDocumentElement(bookmarkStart);
                //Add the selection at the other end of the bookmark so that it is considered as a selected bookmark.
                this.CaretPosition.MoveToNext();
            }
            finally
            {
                this.CaretPosition.ResumePositionValidation();
            }
        }

        /// <summary>
        /// Builds a name from the prefix plus the number of whole seconds between a fixed reference
        /// date and now, then counts upward until the name is neither an existing bookmark nor
        /// already reserved. For example, with prefix "B" and a difference of 1000 seconds, "B1000"
        /// is tried first, and "B1001" is tried if "B1000" is taken. Each check calls
        /// GetBookmarkByName, which may lay the document out.
        /// </summary>
        internal string GenerateBookmarkName(string prefix)
        {
            //Do not use DateTime.Now.Ticks
            //Word will crash if the produced document is saved and reopened again. 
            //(block is damaged, file too big).
            DateTime oldDate = new DateTime(2012, 1, 1);
            TimeSpan diff = (oldDate - DateTime.Now);
            // The absolute value keeps the suffix positive, because the reference date lies in the
            // past and the subtraction is negative.
            int totalSeconds = Math.Abs((int)diff.TotalSeconds);

            string generatedName = prefix + totalSeconds.ToString();
            while (this.GetBookmarkByName(generatedName) != null || this.generatedUnusedBookmarkNames.Contains(generatedName))
            {
                totalSeconds++;
                totalSeconds = Math.Abs(totalSeconds);
                generatedName = prefix + totalSeconds.ToString();
            }

            // Reserving the name keeps two generated names from colliding before either bookmark
            // is inserted; InsertBookmarkPublicSubstitute releases the reservation.
            this.generatedUnusedBookmarkNames.Add(generatedName);
            return generatedName;
        }
        #endregion Bookmarks

        #region Hyperlinks
        internal HyperlinkRangeStart InsertHyperlinkPublicSubstitute(DocumentPosition startPosition, DocumentPosition endPosition, HyperlinkInfo hyperlinkInfo)
        {
            HyperlinkRangeStart hyperlinkRangeStart = new HyperlinkRangeStart();
            HyperlinkRangeEnd hyperlinkRangeEnd = new HyperlinkRangeEnd();

            // The hyperlink target lives on the start marker, which is also what the method
            // returns.
            hyperlinkRangeStart.HyperlinkInfo = hyperlinkInfo;

            this.InsertAnnotationRange(startPosition, endPosition, hyperlinkRangeStart, hyperlinkRangeEnd);

            return hyperlinkRangeStart;
        }

        /// <summary>
        /// Builds a fragment of start marker, inlines and end marker, and inserts it at the current
        /// position. The markers are paired here because this path does not go through
        /// InsertAnnotationRange.
        /// </summary>
        internal HyperlinkRangeStart InsertHyperlinkPublicSubstitute(HyperlinkInfo hyperlinkInfo, IEnumerable<Inline> hyperlinkInlines)
        {
            HyperlinkRangeStart hyperlinkRangeStart = new HyperlinkRangeStart();
            HyperlinkRangeEnd hyperlinkRangeEnd = new HyperlinkRangeEnd();

            hyperlinkRangeStart.HyperlinkInfo = hyperlinkInfo;

            hyperlinkRangeEnd.PairWithStart(hyperlinkRangeStart);

            DocumentFragment fragment = new DocumentFragment();

            fragment.Add(hyperlinkRangeStart);
            foreach (Inline inline in hyperlinkInlines)
            {
                // Hyperlink markers already present among the inlines are dropped, so they do not
                // end up inside the new hyperlink range.
                if (!(inline is IHyperlinkRangeMarker))
                {
                    if (inline is Span)
                    {
                        Span span = (Span)inline;
                        // Each span takes the hyperlink style, and its local fore color and
                        // underline are cleared so that the style decides how the link looks.
                        span.StyleName = RadDocumentDefaultStyles.HyperlinkStyleName;
                        span.ClearValue(Span.ForeColorProperty);
                        span.ClearValue(Span.UnderlineDecorationProperty);
                    }

                    fragment.Add(inline);
                }
            }
            fragment.Add(hyperlinkRangeEnd);

            // The fragment insert is bracketed by the structure-change calls on the document.
            this.BeginStructureChange();

            this.InsertFragmentPublicSubstitute(fragment);

            this.EndStructureChange(true);

            return hyperlinkRangeStart;
        }
        #endregion Hyperlinks

        #region Fields

        internal bool InsertFieldPublicSubstitute(Field field)
        {
            // Uses the document-wide FieldsDisplayMode as the display mode for the new field.
            return this.InsertFieldPublicSubstitute(field, this.FieldsDisplayMode);
        }

        internal bool InsertFieldPublicSubstitute(Field field, FieldDisplayMode displayMode)
        {
            // ExecuteDirectChange returns the editor's result here; the other field methods always
            // return true from their lambdas.
            return this.ExecuteDirectChange(() =>
                {
                    return this.documentEditor.InsertField(field, displayMode);
                });
        }

        internal void UpdateFieldPublicSubstitute(FieldRangeStart fieldStart)
        {
            // The null check runs before ExecuteDirectChange, so a null argument throws before any
            // change begins.
            Utils.Guard.ThrowExceptionIfNull(fieldStart, "fieldStart");
            this.ExecuteDirectChange(() =>
                {
                    this.documentEditor.UpdateField(fieldStart);
                    return true; 
                });
        }

        internal void UpdateAllFieldsPublicSubstitute()
        {
            this.ExecuteDirectChange(() =>
                {
                    this.documentEditor.UpdateAllFields(); 
                    return true;
                });
        }

        internal void UpdateAllFieldsPublicSubstitute(FieldDisplayMode displayMode)
        {
            this.ExecuteDirectChange(() => 
                {
                    this.documentEditor.UpdateAllFields(displayMode); 
                    return true;
                });
        }

        /// <summary>
        /// Called by PrepareAsHeaderFooter when a header or footer body is tied to a page.
        /// </summary>
        internal void UpdateAllFieldsOnHeaderFooterShowing()
        {
            this.ExecuteDirectChange(() =>
                {
                    this.documentEditor.UpdateAllFieldsOnHeaderFooterShowing(); 
                    return true; 
                });
        }

        internal void ChangeFieldDisplayModePublicSubstitute(FieldRangeStart fieldStart, FieldDisplayMode displayMode)
        {
            // Same guard as in UpdateFieldPublicSubstitute, so a null start marker is rejected up
            // front.
            Utils.Guard.ThrowExceptionIfNull(fieldStart, "fieldStart");
            this.ExecuteDirectChange(() => 
                {
                    this.documentEditor.ChangeFieldDisplayMode(fieldStart, displayMode);
                    return true; 
                });
        }

        internal void ChangeAllFieldsDisplayModePublicSubstitute(FieldDisplayMode displayMode)
        {
            this.ExecuteDirectChange(() =>
                {
                    this.documentEditor.ChangeAllFieldsDisplayMode(displayMode);
                    return true; 
                });
        }

        #endregion Fields

        #region MailMerge
        /// <summary>
        /// Applies all specified merge instructions and replaces the resulted fields with its corresponding value from the data source.
        /// </summary>
        /// <param name="startEachRecordOnNewPage">True if each value from the data source should start on new page, false otherwise.</param>
        /// <returns>Returns a new <see cref="RadDocument"/> instance with the merge values.</returns>
        public RadDocument MailMerge(bool startEachRecordOnNewPage = true)
        {
            // The current record index is saved so that it can be restored after the loop walks
            // all records.
            int currentItemIndex = this.MailMergeDataSource.CurrentItemIndex;

            List<RadDocument> mergedDocuments = new List<RadDocument>();
            // The do-while loop merges the first record before MoveToNext is checked, and it
            // produces one merged copy per record.
            this.MailMergeDataSource.MoveToFirst();
            do
            {
                mergedDocuments.Add(this.MailMergeCurrentRecord());
            }
            while (this.MailMergeDataSource.MoveToNext());

            // Puts the data source back on the record that was current before MailMerge was
            // called.
            this.MailMergeDataSource.MoveToIndex(currentItemIndex);

            // The output document starts with this document's properties, styles and exact list
            // definitions, and then receives the sections of every record copy.
            RadDocument mergedDocument = new RadDocument();
            mergedDocument.CopyPropertiesFrom(this);
            mergedDocument.CloneStylesFrom(this);
            DocumentList.CopyExactLists(this, mergedDocument);

            //Splitting sections does not work because of the styles, so moving them actually works best.
            for (int i = 0; i < mergedDocuments.Count; i++)
            {
                RadDocument targetDocument = mergedDocuments[i];

                // For each record, every list of this document gets a new list in the output with
                // a copy of its style; the old-to-new ID map is then applied to the moved sections
                // by VisitElement.
                Dictionary<int, int> documentListIdsMapping = new Dictionary<int, int>();
                foreach (DocumentList oldDocumentList in this.DocumentLists.Values)
                {
                    DocumentList newDocumentList = new DocumentList(new ListStyle(oldDocumentList.Style), mergedDocument);
                    documentListIdsMapping.Add(oldDocumentList.ID, newDocumentList.ID);
                }

                targetDocument.DocumentLayoutBox.DocumentCollection.MergeContainers();

                // ToArray takes a snapshot, because Detach changes the Sections collection during
                // the loop.
                foreach (Section item in targetDocument.Sections.ToArray())
                {
                    targetDocument.Sections.Detach(item);
                    mergedDocument.Sections.Add(item);
                    // The moved sections still hold style objects from the record copy;
                    // ClearSectionStyles reduces them to style names.
                    this.ClearSectionStyles(item);
                    DocumentList.VisitElement(item, documentListIdsMapping);
                }
            }

            return mergedDocument;
        }

        /// <summary>
        /// For paragraphs, spans and tables that hold a Style object, drops the object and keeps
        /// only its RealStyleName; all other elements are left as they are.
        /// </summary>
        private void ClearSectionStyles(Section section)
        {
            foreach (DocumentElement element in section.EnumerateChildrenOfType<DocumentElement>())
            {
                if (element is Paragraph || element is Span || element is Table)
                {
                    if (element.Style != null)
                    {
                        string realStyleName = element.RealStyleName;
                        element.Style = null;
                        element.StyleName = realStyleName;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the value of the current record from the data source.
        /// </summary>
        /// <returns>Returns a new <see cref="RadDocument"/> with the merge values.</returns>
        public RadDocument MailMergeCurrentRecord()
        {
            return this.MailMergeCurrentRecordInternal();
        }

        /// <summary>
        /// With isHeaderFooter false, the work is done on a deep copy of the main document; with
        /// true, it is done in place on a header or footer body, which is itself a RadDocument.
        /// </summary>
        private RadDocument MailMergeCurrentRecordInternal(bool isHeaderFooter = false)
        {
            bool isMainDocument = !isHeaderFooter;

            RadDocument result = isHeaderFooter ? this : this.CreateDeepCopy(true);
            // History is off while fields are replaced, so the merge edits are not recorded; it is
            // turned back on at the end on both paths.
            result.History.IsEnabled = false;
            if (isMainDocument)
            {
                // While the copy is being merged, its stream-resolving requests are forwarded to
                // this document's handlers; the handler is detached afterwards.
                result.StreamFromUriResolving += this.Result_StreamFromUriResolving;
            }

            // Layout is done before the field positions and selections below are built.
            result.MeasureAndArrangeInDefaultSize();
            // The copy's data source is narrowed to a one-item array holding the current record,
            // so every field in it evaluates against that record.
            result.MailMergeDataSource.ItemsSource = new object[] { this.MailMergeDataSource.CurrentItem };

            if (!isHeaderFooter)
            {
                // Each header or footer body receives the same one-record source and is merged in
                // place through the header/footer path.
                Action<HeaderFooterBase> applyMailMergeForHeaderFooter = (headerFooter) =>
                    {
                        if (headerFooter != null
                            && headerFooter.Body != null)
                        {
                            if (headerFooter.Body.MailMergeDataSource != null)
                            {
                                headerFooter.Body.MailMergeDataSource.ItemsSource = result.MailMergeDataSource.ItemsSource;
                            }

                            headerFooter.Body.MailMergeCurrentRecordInternal(true);
                        }
                    };

                foreach (var section in result.Sections)
                {
                    applyMailMergeForHeaderFooter(section.Headers.Default);
                    applyMailMergeForHeaderFooter(section.Footers.Default);

                    // First-page headers and footers are merged only when the section uses them,
                    // and even-page ones only when the document uses them.
                    if (section.HasDifferentFirstPageHeaderFooter)
                    {
                        applyMailMergeForHeaderFooter(section.Headers.First);
                        applyMailMergeForHeaderFooter(section.Footers.First);
                    }

                    if (result.HasDifferentEvenAndOddHeadersFooters)
                    {
                        applyMailMergeForHeaderFooter(section.Headers.Even);
                        applyMailMergeForHeaderFooter(section.Footers.Even);
                    }
                }
            }

            // The fields are collected into a list first, because the loop deletes and inserts
            // content as it goes.
            List<FieldRangeStart> fields = new List<FieldRangeStart>(result.EnumerateChildrenOfType<FieldRangeStart>());

            // Working from the last field back means that each replacement changes content only
            // after the fields still waiting in the list.
            fields.Reverse();

            // Updates, structure changes, caret validation and caret events are suspended for the
            // whole loop and resumed in the reverse order afterwards.
            result.BeginUpdate();
            result.BeginStructureChange();

            result.CaretPosition.SuspendPositionValidation();
            result.CaretPosition.SuspendChangeEvents();
            foreach (FieldRangeStart fieldRangeStart in fields)
            {
                // The anchor is placed just after the start marker and the focus at the end
                // marker, so the selection covers the field's current content without its markers.
                DocumentPosition anchorPosition = new DocumentPosition(result);
                anchorPosition.MoveToStartOfNextDocumentElement(fieldRangeStart);
                DocumentPosition focusPosition = new DocumentPosition(result);
                focusPosition.MoveToStartOfDocumentElement(fieldRangeStart.End);

                result.Selection.Clear();
                result.Selection.AddSelectionStart(anchorPosition);
                result.Selection.AddSelectionEnd(focusPosition);

                // That content is copied and stored as the field's fragment for its display mode
                // before the field is re-evaluated.
                DocumentFragment deepCopyOfEndFragment = result.Selection.CopySelectedDocumentElements(false);

                fieldRangeStart.Field.SetFragmentByDisplayMode(fieldRangeStart.Field.DisplayMode, deepCopyOfEndFragment);

                result.CaretPosition.MoveToStartOfDocumentElement(fieldRangeStart);

                // Update computes the field against the one-record data source, which yields the
                // ResultFragment read next.
                fieldRangeStart.Field.Update();

                DocumentFragment fragment = fieldRangeStart.Field.ResultFragment;

                // The whole field range, markers included, is selected and deleted, and the result
                // fragment is inserted in its place, so the merged copy holds plain content where
                // the field was.
                result.Selection.SelectAnnotationRange(fieldRangeStart);
                RadDocumentEditor editor = new RadDocumentEditor(result);
                editor.Delete(false);
                editor.InsertFragment(fragment);
            }
            result.CaretPosition.ResumeChangeEvents(false);
            result.CaretPosition.ResumePositionValidation();

            result.EndStructureChange(false);
            result.EndUpdate();

            if (isMainDocument)
            {
                result.StreamFromUriResolving -= this.Result_StreamFromUriResolving;
            }

            // History is turned back on in both the main-document and the header/footer paths.
            result.History.IsEnabled = true;

            return result;
        }

        private void Result_StreamFromUriResolving(object sender, StreamFromUriResolvingEventArgs e)
        {
            // Re-raises the copy's stream-resolving request on this document.
            this.OnStreamFromUriResolving(e);
        }
        #endregion MailMerge

        protected override DocumentElement CreateNewElementInstance()
        {
            // Supplies a new empty document when this element is cloned.
            return new RadDocument();
        }

        public override LayoutBox CreateLayoutBox(DocumentStructureCollection documentCollection)
        {
            // Returns the document's existing layout box instead of creating a new one.
            return this.documentLayoutBox;
        }

        /// <summary>
        /// Copies the document-level settings. ProtectionSettings and the document variables are
        /// rebuilt as new instances from the other document, while the other values are assigned
        /// directly.
        /// </summary>
        protected override void CopyPropertiesFromOverride(DocumentElement element)
        {
            this.ClearStackIfDirectChange(true);

            RadDocument other = (RadDocument)element;

            this.ShouldUseMainDocumentStyleProperties = other.ShouldUseMainDocumentStyleProperties;
            this.AssociatedLayoutBoxInMainDocument = other.AssociatedLayoutBoxInMainDocument;
            this.Properties.CopyPropertiesFrom(other.Properties);

            this.ParagraphDefaultSpacingBefore = other.ParagraphDefaultSpacingBefore;
            this.ParagraphDefaultSpacingAfter = other.ParagraphDefaultSpacingAfter;

            this.HasDifferentEvenAndOddHeadersFooters = other.HasDifferentEvenAndOddHeadersFooters;

            this.DocumentContentChangedInterval = other.DocumentContentChangedInterval;
            this.FieldsDisplayMode = other.FieldsDisplayMode;
            this.FlowModePadding = other.FlowModePadding;
            this.HyperlinkNavigationMode = other.HyperlinkNavigationMode;
            this.HyperlinkToolTipFormatString = other.HyperlinkToolTipFormatString;
            this.LayoutMode = other.LayoutMode;
            this.LineSpacing = other.LineSpacing;
            this.LineSpacingType = other.LineSpacingType;
            this.ProtectionSettings = new DocumentProtectionSettings(other.ProtectionSettings);
            this.documentVariables = new DocumentVariableCollection(other, other.documentVariables);
            this.ShowBookmarks = other.ShowBookmarks;
            this.ShowFormattingSymbols = other.ShowFormattingSymbols;
            this.ShowMergeFieldsHighlight = other.ShowMergeFieldsHighlight;
            this.ShowReadOnlyRangesHighlight = other.ShowReadOnlyRangesHighlight;

            this.IsStrictLineBreakingRuleEnabled = other.IsStrictLineBreakingRuleEnabled;
            this.LineBreakingRuleLanguage = other.LineBreakingRuleLanguage;
            this.NoLineBreaksAfterRule = other.NoLineBreaksAfterRule;
            this.NoLineBreaksBeforeRule = other.NoLineBreaksBeforeRule;
        }

        internal void HeadersFootersChanged()
        {
            this.ClearStackIfDirectChange(true);
        }

        /// <summary>
        /// Gives the header/footer body the page number of its section layout box as the first page
        /// number, links the body to that box, and then updates its fields.
        /// </summary>
        internal void PrepareAsHeaderFooter(SectionLayoutBox sectionLayoutBox)
        {
            this.Sections.First.FirstPageNumber = sectionLayoutBox.PageNumber;
            this.AssociatedLayoutBoxInMainDocument = sectionLayoutBox;
            this.UpdateAllFieldsOnHeaderFooterShowing();
        }

        #region Protection
        /// <summary>
        /// Throws only when protection is both enabled and enforced. A null password enables
        /// protection with no salt or hash, which CanUnprotectDocument and UnprotectDocument treat
        /// as openable with any password. An empty string is not null, so it is hashed.
        /// </summary>
        public void ProtectDocument(DocumentProtectionMode protectionMode, string password)
        {
            if (this.ProtectionSettings.EnableDocumentProtection &&
                this.ProtectionSettings.Enforce)
            {
                throw new InvalidOperationException("Cannot protect a document that is already protected.");
            }

            this.ProtectionSettings.EnableDocumentProtection = true;
            // New protection always uses SHA1 with the default spin count, whatever algorithm the
            // settings held before.
            this.ProtectionSettings.HashingAlgorithm = HashingAlgorithm.SHA1;
            this.ProtectionSettings.HashingSpinCount = DocumentDefaultSettings.PROTECTION_HASH_SPIN_COUNT;
            this.ProtectionSettings.ProtectionMode = protectionMode;
            this.ProtectionSettings.Enforce = true;

            if (password == null)
            {
                this.ProtectionSettings.Salt = null;
                this.ProtectionSettings.PasswordHash = null;
                return;
            }

            // A fresh salt is generated on each call and then used to hash the password.
            this.ProtectionSettings.Salt = ProtectionHelper.GenerateSaltBase64();
            this.ProtectionSettings.PasswordHash = ProtectionHelper.GeneratePasswordHashBase64(this.ProtectionSettings.Salt, password, HashingAlgorithm.SHA1, this.ProtectionSettings.HashingSpinCount);
        }

        /// <summary>
        /// Returns false when protection is not enforced or its algorithm is unsupported, and true
        /// when no hash or salt is stored. Otherwise it recomputes the hash with the stored salt,
        /// algorithm and spin count and compares it with the stored hash as a string.
        /// </summary>
        public bool CanUnprotectDocument(string password)
        {
            if (!this.ProtectionSettings.EnableDocumentProtection || !this.ProtectionSettings.Enforce)
            {
                return false;
            }

            if (!this.ProtectionSettings.IsHashingAlgorithmSupported)
            {
                return false;
            }

            if (this.ProtectionSettings.PasswordHash == null || this.ProtectionSettings.Salt == null)
            {
                return true;
            }


            string calculatedPasswordHash = ProtectionHelper.GeneratePasswordHashBase64(this.ProtectionSettings.Salt, password, this.ProtectionSettings.HashingAlgorithm, this.ProtectionSettings.HashingSpinCount);
            if (this.ProtectionSettings.PasswordHash == calculatedPasswordHash)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike CanUnprotectDocument, this throws when the document is not protected, and it does
        /// not check algorithm support. On success all four protection values are cleared; a wrong
        /// password returns false and leaves the settings unchanged.
        /// </summary>
        public bool UnprotectDocument(string password)
        {
            if (!this.ProtectionSettings.EnableDocumentProtection || !this.ProtectionSettings.Enforce)
            {
                throw new InvalidOperationException("Cannot unprotect a document that is not protected.");
            }

            if (this.ProtectionSettings.PasswordHash == null || this.ProtectionSettings.Salt == null)
            {
                this.ProtectionSettings.EnableDocumentProtection = false;
                this.ProtectionSettings.Enforce = false;
                this.ProtectionSettings.Salt = null;
                this.ProtectionSettings.PasswordHash = null;
                return true;
            }

            string calculatedPasswordHash = ProtectionHelper.GeneratePasswordHashBase64(this.ProtectionSettings.Salt, password, this.ProtectionSettings.HashingAlgorithm, this.ProtectionSettings.HashingSpinCount);
            if (this.ProtectionSettings.PasswordHash == calculatedPasswordHash)
            {
                this.ProtectionSettings.EnableDocumentProtection = false;
                this.ProtectionSettings.Enforce = false;
                this.ProtectionSettings.Salt = null;
                this.ProtectionSettings.PasswordHash = null;
                return true;
            }

            return false;
        }

        /// <summary>
        /// A nesting counter: InvalidatePermissions raises its change only when the counter is
        /// zero, so every Suspend call needs a matching Resume.
        /// </summary>
        internal void SuspendInvalidatePermissions()
        {
            this.suspendInvalidatePermissions++;
        }

        internal void ResumeInvalidatePermissions()
        {
            this.suspendInvalidatePermissions--;
        }

        /// <summary>
        /// The settings are replaced while the counter is raised, so the invalidation this triggers
        /// does not raise a presentation change; the finally block restores the counter.
        /// </summary>
        internal void SetProtectionSettingsSilently(DocumentProtectionSettings documentProtectionSettings)
        {
            this.SuspendInvalidatePermissions();
            try
            {
                this.ProtectionSettings = documentProtectionSettings;
            }
            finally
            {
                this.ResumeInvalidatePermissions();
            }
        }

        /// <summary>
        /// Selection caches are always invalidated, but the presentation and content change is
        /// raised only when layout boxes exist and invalidation is not suspended.
        /// </summary>
        internal void InvalidatePermissions()
        {
            this.Selection.InvalidateCaches();
            if (this.DocumentLayoutBox.AreLayoutBoxesCreatedFromContent && this.suspendInvalidatePermissions == 0)
            {
                this.documentLayoutBox.OwnerDocument.RaisePresentationAndContentChange(true);
            }
        }
        #endregion Protection

        /// <summary>
        /// When this document is attached to a main document, its styles that the main document
        /// lacks are copied there first. Then every element of this document, apart from the
        /// RadDocument itself, that still refers to this document's style objects is notified and
        /// re-resolved through OnDocumentElementStyleNameChanged. Finally, elements still waiting
        /// for a style are handed to the main repository.
        /// </summary>
        private void OnMainDocumentChanged()
        {
            if (this.mainDocument == null)
            {
                return;
            }

            this.mainDocument.StyleRepository.CopyMissingStylesFrom(styleRepository);

            foreach (StyleDefinition style in this.styleRepository)
            {
                // ToArray takes a snapshot, because the calls inside the loop can change the
                // referenced elements.
                foreach (IElementWithStyle reference in style.ReferencedElements.ToArray())
                {
                    DocumentElementPropertiesBase elementProperties = reference as DocumentElementPropertiesBase;
                    if (elementProperties != null && elementProperties.OwnerDocumentElement.GetType() != typeof(RadDocument))
                    {
                        reference.OnStyleRemovedFromDocument();
                        this.OnDocumentElementStyleNameChanged(reference);
                    }
                }
            }

            this.styleRepository.MoveElementsWaitingForStyleToCollection(this.mainDocument.StyleRepository);
        }

        /// <summary>
        /// Before detaching from the main document, moves style bookkeeping back into this
        /// document's own repository. mainDocument is nulled during the work and restored at the
        /// end, and style updates on the old document are batched.
        /// </summary>
        private void OnMainDocumentChanging()
        {
            if (this.mainDocument == null)
            {
                return;
            }

            RadDocument oldDocument = this.mainDocument;
            this.mainDocument = null;

            oldDocument.BeginStylesUpdate();

            foreach (DocumentElement documentElement in this.EnumerateChildrenOfType<DocumentElement>())
            {
                // Elements that have a style name but no resolved style are moved from the old
                // repository's waiting list to this one's; documents and sections are skipped.
                if (!(documentElement is RadDocument) &&
                    !(documentElement is Section) &&
                    documentElement.Style == null &&
                    !string.IsNullOrEmpty(documentElement.StyleName))
                {
                    oldDocument.StyleRepository.UnregisterElementWaitingForStyle(documentElement.Properties);
                    this.styleRepository.RegisterElementWaitingForStyle(documentElement.Properties);
                }
            }

            foreach (StyleDefinition style in oldDocument.styleRepository)
            {
                foreach (IElementWithStyle reference in style.ReferencedElements.ToArray())
                {
                    DocumentElementPropertiesBase elementProperties = reference as DocumentElementPropertiesBase;
                    // Elements of this document that point at the old document's style objects are
                    // detached from them, keep only the style name, and wait for a style in this
                    // repository.
                    if (elementProperties != null && 
                        elementProperties.OwnerDocumentElement != null && 
                        elementProperties.OwnerDocumentElement.GetRootDocument() == this)
                    {
                        style.ReferencedElements.Remove(elementProperties);
                        string styleName = elementProperties.Style.Name;
                        elementProperties.Style = null;
                        // The name-changed notification is turned off while the name is set again,
                        // so restoring the same name does not trigger a style lookup.
                        elementProperties.DisableDocumentElementStyleNameChanged();
                        elementProperties.StyleName = styleName;
                        elementProperties.EnableDocumentElementStyleNameChanged();
                        this.styleRepository.RegisterElementWaitingForStyle(reference);
                    }
                }
            }

            oldDocument.EndStylesUpdate();
            this.mainDocument = oldDocument;
        }

        /// <summary>
        /// Registers the default "Figure" and "Table" caption definitions, both marked default and
        /// numbered with Arabic numerals, keyed by their labels.
        /// </summary>
        private void InitializeCaptionDefinitions()
        { 
            this.CaptionDefinitions = new Dictionary<string, CaptionDefinition>();
            CaptionDefinition figureCaptionDefinition = new CaptionDefinition("Figure", NumberingFormat.Arabic);
            figureCaptionDefinition.IsDefault = true;
            this.CaptionDefinitions.Add(figureCaptionDefinition.Label, figureCaptionDefinition);
            CaptionDefinition tableCaptionDefinition = new CaptionDefinition("Table", NumberingFormat.Arabic);
            tableCaptionDefinition.IsDefault = true;
            this.CaptionDefinitions.Add(tableCaptionDefinition.Label, tableCaptionDefinition);
        }

        private void AddStyleDefinitions()
        {
            // The flag is set only while the built-in default document style, with 12 points of
            // paragraph spacing after, is assigned.
            this.IsDocumentDefaultStyleLoad = true;
            StyleDefinition defaultDocumentStyle = new StyleDefinition(StyleType.Default);
            defaultDocumentStyle.IsCustom = false;
            defaultDocumentStyle.Name = RadDocumentDefaultStyles.DefaultDocumentStyleName;
            defaultDocumentStyle.ParagraphProperties.SpacingAfter = 12;
            this.Style = defaultDocumentStyle;
            this.IsDocumentDefaultStyleLoad = false;

            // Makes sure the Normal paragraph style and the default normal table style exist in
            // the repository.
            this.StyleRepository.EnsureBuiltInStyleRegistered(RadDocumentDefaultStyles.NormalStyleName);
            this.StyleRepository.EnsureBuiltInStyleRegistered(RadDocumentDefaultStyles.DefaultNormalTableStyleName);
        }
    }
}
