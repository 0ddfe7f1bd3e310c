/*
 * Shows the contents of a named bookmark, or with relative display "above" or "below" the
 * bookmark's position relative to the field, optionally wrapped in an anchor hyperlink. The
 * bookmark is looked up in the evaluation context's main document, or in the context's own
 * document when there is no main document. An empty or unknown name gives the shared not-found
 * text.
 */
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Model
{
    public class ReferenceField : ReferenceFieldBase
    {
        public static readonly string FieldType = "REF";

        public override string FieldTypeName
        {
            get
            {
                return ReferenceField.FieldType;
            }
        }

        protected override DocumentFragment GetResultFragment()
        {
            RadDocument mainDocument = this.EvaluationContext.MainDocument ?? this.EvaluationContext.Document;

            if (string.IsNullOrEmpty(this.BookmarkName))
            {
                return this.CreateFragmentFromText(ReferenceFieldBase.ReferenceSourceNotFoundError);
            }

            BookmarkRangeStart bookmark = mainDocument.GetBookmarkByName(this.BookmarkName);
            if (bookmark == null)
            {
                return this.CreateFragmentFromText(ReferenceFieldBase.ReferenceSourceNotFoundError);
            }

            DocumentFragment fragment;
            if (this.ShouldDisplayRelativePosition)
            {
                DocumentPosition bookmarkPosition = new DocumentPosition(mainDocument);
                bookmarkPosition.MoveToStartOfDocumentElement(bookmark);

                DocumentPosition fieldPosition = new DocumentPosition(mainDocument);
                fieldPosition.MoveToStartOfDocumentElement(this.FieldStart);

                fragment = this.GetRelativePositionString(bookmarkPosition, fieldPosition);
            }
            else
            {
                // Selects the bookmark's annotation range and copies it with field results
                // included. Revisions are then stripped, so the copy shows the content without
                // tracked changes.
                DocumentSelection selection = new DocumentSelection(mainDocument);
                selection.SelectAnnotationRange(bookmark);

                fragment = selection.CopySelectedDocumentElementsWithFieldResults(true);
                fragment = fragment.CreateFragmentWithoutRevisions();
            }

            if (this.ShouldCreateHyperlink)
            {
                fragment = this.MakeHyperlinkFragment(fragment, new HyperlinkInfo() { IsAnchor = true, NavigateUri = this.BookmarkName });
            }

            return fragment;
        }

        public override Field CreateInstance()
        {
            return new ReferenceField();
        }
    }
}
