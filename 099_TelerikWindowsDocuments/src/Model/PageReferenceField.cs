/*
 * Shows the page of a named bookmark. It can show this as "above" or "below" when the bookmark is
 * on the field's page, or as "on page N" otherwise, and it can wrap the result in an anchor
 * hyperlink to the bookmark. The page number and a same-page flag are gathered into a private
 * PageReferenceFieldState. SaveState can compute that state ahead of time, and RestoreState hands
 * it to the next GetResultFragment call, which uses it once. Bookmarks are looked up in the
 * evaluation context's main document, or in the context's own document when there is no main
 * document.
 */
using System.Collections.Generic;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Model
{
    using Telerik.Windows.Documents.Model.Fields;

    public class PageReferenceField : ReferenceFieldBase
    {
        public static readonly string FieldType = "PAGEREF";
        /// <summary>
        /// The placeholder receives the formatted page number, for example "on page 7".
        /// </summary>
        public static readonly string RelativePageFormat = "on page {0}";

        private const string CachedPageReferenceFieldStateKey = "CachedPageReferenceFieldState";
        private PageReferenceFieldState cachedPageReferenceFieldState;

        public override string FieldTypeName
        {
            get
            {
                return PageReferenceField.FieldType;
            }
        }

        protected override DocumentFragment GetResultFragment()
        {
            // An empty name and a bookmark that is not found both give the same error text.
            if (string.IsNullOrEmpty(this.BookmarkName))
            {
                return this.CreateFragmentFromText(ReferenceFieldBase.ReferenceSourceNotFoundError);
            }

            RadDocument document = this.GetDocument();
            BookmarkRangeStart bookmark = this.GetReferencedBookmarkRangeStart(document);

            if (bookmark == null)
            {
                return this.CreateFragmentFromText(ReferenceFieldBase.ReferenceSourceNotFoundError);
            }

            // Both positions are computed even when a cached state is used, because the
            // above/below text compares them.
            DocumentPosition bookmarkPosition = new DocumentPosition(document);
            bookmarkPosition.MoveToStartOfDocumentElement(bookmark);

            DocumentPosition fieldPosition = new DocumentPosition(document);
            fieldPosition.MoveToStartOfDocumentElement(this.FieldStart);

            PageReferenceFieldState state;
            // A saved state is used for the next evaluation only, then cleared.
            if (this.cachedPageReferenceFieldState != null)
            {
                state = this.cachedPageReferenceFieldState;
                this.cachedPageReferenceFieldState = null;
            }
            else
            {
                state = this.GetPageReferenceFieldState(bookmarkPosition, fieldPosition);
            }

            DocumentFragment fragment;
            // Example: the bookmark is on page 3 and the field is on page 5. With relative display
            // on, the result is "on page 3". With it off, the result is "3". On the same page, the
            // result is "above" or "below".
            if (this.ShouldDisplayRelativePosition)
            {
                if (state.IsOnSamePage)
                {
                    fragment = this.GetRelativePositionString(bookmarkPosition, fieldPosition);
                }
                else
                {
                    string pateNumber = this.GetNumberResultWithFormatting(state.PageNumber);
                    fragment = this.CreateFragmentFromText(string.Format(PageReferenceField.RelativePageFormat, pateNumber));
                }
            }
            else
            {
                string pageNumber = this.GetNumberResultWithFormatting(state.PageNumber);
                fragment = this.CreateFragmentFromText(pageNumber);
            }

            if (this.ShouldCreateHyperlink)
            {
                // The anchor's NavigateUri is the bookmark name itself.
                fragment = this.MakeHyperlinkFragment(fragment, new HyperlinkInfo() { IsAnchor = true, NavigateUri = this.BookmarkName });
            }

            return fragment;
        }

        public override Field CreateInstance()
        {
            return new PageReferenceField();
        }

        internal override void SaveState(Dictionary<string, object> state, bool savePaginationInformation)
        {
            if (savePaginationInformation)
            {
                RadDocument document = this.GetDocument();
                BookmarkRangeStart bookmark = this.GetReferencedBookmarkRangeStart(document);

                // When the bookmark is missing, no state is saved. GetResultFragment then reports
                // the error on its own.
                if (bookmark != null)
                {
                    DocumentPosition bookmarkPosition = new DocumentPosition(document);
                    bookmarkPosition.MoveToStartOfDocumentElement(bookmark);

                    DocumentPosition fieldPosition = new DocumentPosition(document);
                    fieldPosition.MoveToStartOfDocumentElement(this.FieldStart);

                    state[PageReferenceField.CachedPageReferenceFieldStateKey] = this.GetPageReferenceFieldState(bookmarkPosition, fieldPosition);
                }
            }
        }

        internal override void RestoreState(Dictionary<string, object> state)
        {
            if (state.ContainsKey(PageReferenceField.CachedPageReferenceFieldStateKey))
            {
                this.cachedPageReferenceFieldState = (PageReferenceFieldState)state[PageReferenceField.CachedPageReferenceFieldStateKey];
            }

            state.Clear();
        }

        private BookmarkRangeStart GetReferencedBookmarkRangeStart(RadDocument document)
        {
            BookmarkRangeStart bookmark = document.GetBookmarkByName(this.BookmarkName);
            return bookmark;
        }

        private RadDocument GetDocument()
        {
            RadDocument mainDocument = this.EvaluationContext.MainDocument ?? this.EvaluationContext.Document;
            return mainDocument;
        }

        /// <summary>
        /// The same-page flag is computed only with relative display on, and is false otherwise.
        /// The two positions count as the same page when GetCurrentSectionBox returns the same box
        /// instance.
        /// </summary>
        private PageReferenceFieldState GetPageReferenceFieldState(DocumentPosition bookmarkPosition, DocumentPosition fieldPosition)
        {
            SectionLayoutBox bookmarkSection = bookmarkPosition.GetCurrentSectionBox();
            bool isOnSamePage = false;
            if (this.ShouldDisplayRelativePosition)
            {
                SectionLayoutBox fieldSectionBox = fieldPosition.GetCurrentSectionBox();
                isOnSamePage = bookmarkSection == fieldSectionBox;
            }

            return new PageReferenceFieldState(bookmarkSection.PageNumber, isOnSamePage);
        }

        /// <summary>
        /// Holds a page number and a same-page flag. Both are set only by the constructor.
        /// </summary>
        private class PageReferenceFieldState
        {
            public PageReferenceFieldState(int pageNumber, bool isOnSamePage)
            {
                this.PageNumber = pageNumber;
                this.IsOnSamePage = isOnSamePage;
            }

            public int PageNumber { get; private set; }

            public bool IsOnSamePage { get; private set; }
        }
    }
}
