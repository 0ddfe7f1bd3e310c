/*
 * Groups the document elements that make up one tracked change and works out, on demand, where
 * that change sits in the document. The Type chosen at construction decides which of four stores
 * counts: a list of revision range starts, a list of formatted elements, a list of table rows, or
 * a single paragraph. RevisionInfo, IsEmpty, RevisionElements and the selection all read only the
 * store that matches Type. The selection range and its DocumentSelection are computed lazily and
 * cached, and each list-adding method clears that cache so the next read recomputes it.
 * RevisionCollection builds instances through the internal Add methods and then sorts them by
 * their selection range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Model.Revisions
{
    /// <summary>
    /// Represents particular revision.
    /// </summary>
    public class Revision
    {
        /// <summary>
        /// False until CalculateSelectionRange runs, and set back to false by each list-adding
        /// method; while it is false, both SelectionRange and Selection recompute before returning.
        /// </summary>
        private bool isSelectionRangeValid;
        /// <summary>
        /// Cached range built by CalculateSelectionRange; it is null until the first calculation.
        /// </summary>
        private SelectionRange selectionRange;
        /// <summary>
        /// Cached selection that wraps selectionRange and is rebuilt together with it.
        /// </summary>
        private DocumentSelection selection;

        /// <summary>
        /// Gets the type of the revision.
        /// </summary>
        public RevisionType Type { get; private set; }

        /// <summary>
        /// Used only when Type is Structure; the list is created by the first AddFirstRevisionRange
        /// or AddLastRevisionRange call, so it is null until then.
        /// </summary>
        internal LinkedList<RevisionRangeStart> RevisionRanges { get; private set; }

        /// <summary>
        /// Used only when Type is Formatting; the list is created by the first formatted-element
        /// add, so it is null until then.
        /// </summary>
        internal LinkedList<DocumentElement> FormattedElements { get; private set; }

        /// <summary>
        /// Used only when Type is Table; the list is created by the first AddLastRevisionedRow
        /// call.
        /// </summary>
        internal LinkedList<TableRow> RevisionedRows { get; private set; }

        /// <summary>
        /// Used only when Type is Paragraph; it is set by AddRevisionedParagraph.
        /// </summary>
        internal Paragraph RevisionedParagraph { get; private set; }

        /// <summary>
        /// Gets the selection range.
        /// </summary>
        public SelectionRange SelectionRange
        {
            get
            {
                // Recompute only when nothing has been computed yet or an add call has invalidated
                // the cache.
                if (!this.isSelectionRangeValid)
                {
                    this.CalculateSelectionRange();
                }

                return this.selectionRange;
            }
        }

        internal DocumentSelection Selection
        {
            get
            {
                // Shares the cache check with SelectionRange, so reading either one fills both
                // cached fields.
                if (!this.isSelectionRangeValid)
                {
                    this.CalculateSelectionRange();
                }

                return this.selection;
            }
        }

        /// <summary>
        /// Gets the revision information.
        /// </summary>
        public RevisionInfo RevisionInfo
        {
            get
            {
                // The info comes from the first item of the store that matches Type; an absent or
                // empty store, or a Type outside the four handled kinds, yields null.
                RevisionInfo result = null;

                if (this.Type == RevisionType.Structure)
                {
                    if (this.RevisionRanges != null && this.RevisionRanges.Any())
                    {
                        result = this.RevisionRanges.First.Value.RevisionInfo;
                    }
                }
                else if (this.Type == RevisionType.Formatting)
                {
                    if (this.FormattedElements != null && this.FormattedElements.Any())
                    {
                        result = this.FormattedElements.First.Value.RevisionInfo;
                    }
                }
                else if (this.Type == RevisionType.Table)
                {
                    if (this.RevisionedRows != null && this.RevisionedRows.Any())
                    {
                        // Table rows carry their info one level deeper, in ElementRevisionInfo,
                        // and the paragraph branch below does the same.
                        result = this.RevisionedRows.First.Value.ElementRevisionInfo.RevisionInfo;
                    }
                }
                else if (this.Type == RevisionType.Paragraph)
                {
                    if (this.RevisionedParagraph != null)
                    {
                        result = this.RevisionedParagraph.ElementRevisionInfo.RevisionInfo;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Only the store matching Type counts: a Formatting revision that holds range
                // starts but no formatted elements still reports itself as empty.
                if (this.Type == RevisionType.Structure && this.RevisionRanges != null && this.RevisionRanges.Any())
                {
                    return false;
                }
                if (this.Type == RevisionType.Formatting && this.FormattedElements != null && this.FormattedElements.Any())
                {
                    return false;
                }
                if (this.Type == RevisionType.Table && this.RevisionedRows != null && this.RevisionedRows.Any())
                {
                    return false;
                }
                if (this.Type == RevisionType.Paragraph && this.RevisionedParagraph != null)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Gets the revision elements.
        /// </summary>
        public IEnumerable<DocumentElement> RevisionElements
        {
            get
            {
                // Returns null when the store for Type was never created, or when Type is not one
                // of the four handled kinds.
                if (this.Type == RevisionType.Structure && this.RevisionRanges != null)
                {
                    // CastCovariant presents the typed list as a sequence of DocumentElement.
                    return this.RevisionRanges.CastCovariant<RevisionRangeStart, DocumentElement>();
                }
                else if (this.Type == RevisionType.Formatting && this.FormattedElements != null)
                {
                    return this.FormattedElements;
                }
                else if (this.Type == RevisionType.Table && this.RevisionedRows != null)
                {
                    return this.RevisionedRows.CastCovariant<TableRow, DocumentElement>();
                }
                else if (this.Type == RevisionType.Paragraph && this.RevisionedParagraph != null)
                {
                    // Wraps the single paragraph in a one-item list so this branch returns the
                    // same kind of sequence as the others.
                    LinkedList<Paragraph> paragraphList = new LinkedList<Paragraph>();
                    paragraphList.AddLast(this.RevisionedParagraph);

                    return paragraphList.CastCovariant<Paragraph, DocumentElement>();
                }

                return null;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Revision"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        public Revision(RevisionType type)
        {
            this.Type = type;
        }

        /// <summary>
        /// Rebuilds the range from the first and last items of the store for Type, wraps it in a
        /// new DocumentSelection, and marks the cache valid.
        /// </summary>
        private void CalculateSelectionRange()
        {
            if (this.Type == RevisionType.Structure)
            {
                this.selectionRange = new SelectionRange();
                if (this.RevisionRanges != null)
                {
                    // The range runs from the first start marker to the end marker paired with the
                    // last start; with a single range, both ends come from the same pair.
                    RevisionRangeStart start = this.RevisionRanges.First();
                    RevisionRangeEnd end = (RevisionRangeEnd)this.RevisionRanges.Last().End;

                    RadDocument document = start.GetRootDocument();

                    this.selectionRange.StartPosition = new DocumentPosition(document);
                    this.selectionRange.StartPosition.MoveToInline(start);

                    this.selectionRange.EndPosition = new DocumentPosition(document);
                    this.selectionRange.EndPosition.MoveToInline(end);
                    // Step past the end marker so that the marker itself lies inside the range.
                    this.selectionRange.EndPosition.MoveToNext();

                    // If that step lands on the end of a deleted paragraph, the paragraph mark
                    // belongs to the deletion, so the range is flagged to include it.
                    if (DocumentPosition.IsAtParagraphEnd(this.selectionRange.EndPosition) &&
                        this.selectionRange.EndPosition.GetCurrentParagraphBox().AssociatedParagraph.IsDeleted)
                    {
                        this.selectionRange.IsLastParagraphSymbolSelected = true;
                    }
                }
            }
            else if (this.Type == RevisionType.Formatting)
            {
                this.selectionRange = new SelectionRange();
                if (this.FormattedElements != null)
                {
                    DocumentElement startElement = this.FormattedElements.First();
                    DocumentElement endElement = this.FormattedElements.Last();

                    RadDocument document = startElement.GetRootDocument();

                    this.selectionRange.StartPosition = new DocumentPosition(document);
                    this.selectionRange.StartPosition.MoveToStartOfDocumentElement(startElement);

                    this.selectionRange.EndPosition = new DocumentPosition(document);
                    // Ending at the start of the element after the last one means the last element
                    // is fully covered.
                    this.selectionRange.EndPosition.MoveToStartOfNextDocumentElement(endElement);
                }
            }
            else if (this.Type == RevisionType.Table)
            {
                this.selectionRange = new SelectionRange();
                if (this.RevisionedRows != null)
                {
                    TableRow start = this.RevisionedRows.First();
                    TableRow end = this.RevisionedRows.Last();

                    RadDocument document = start.GetRootDocument();

                    this.selectionRange.StartPosition = new DocumentPosition(document);
                    // The range runs from the start of the first row to the end of the last row,
                    // which covers every row in between.
                    this.selectionRange.StartPosition.MoveToStartOfDocumentElement(start);

                    this.selectionRange.EndPosition = new DocumentPosition(document);
                    this.selectionRange.EndPosition.MoveToEndOfDocumentElement(end);
                }
            }
            else if (this.Type == RevisionType.Paragraph)
            {
                this.selectionRange = new SelectionRange();
                if (this.RevisionedParagraph != null)
                {
                    RadDocument document = this.RevisionedParagraph.GetRootDocument();

                    this.selectionRange.StartPosition = new DocumentPosition(document);
                    // Both positions sit at the paragraph end, giving a zero-length range at the
                    // paragraph mark.
                    this.selectionRange.StartPosition.MoveToEndOfDocumentElement(this.RevisionedParagraph);

                    this.selectionRange.EndPosition = new DocumentPosition(document);
                    this.selectionRange.EndPosition.MoveToEndOfDocumentElement(this.RevisionedParagraph);
                }
            }

            // If Type is none of the four handled kinds on the first calculation, selectionRange
            // is still null and no selection is built.
            this.selection = null;
            if (this.selectionRange != null)
            {
                // The selection is tied to the document that owns the start position.
                this.selection = new DocumentSelection(this.selectionRange.StartPosition.DocumentBox.AssociatedDocument);
                this.selection.AddSelectionRange(this.selectionRange);
            }

            // This is set last, so an exception during the calculation leaves the cache invalid
            // and the next read tries again.
            this.isSelectionRangeValid = true;
        }

        private void InvalidateSelectionrange()
        {
            this.isSelectionRangeValid = false;
        }

        internal void AddFirstRevisionRange(RevisionRangeStart start)
        {
            // Invalidate before changing the list so the next SelectionRange read reflects the new
            // first item.
            this.InvalidateSelectionrange();

            if (this.RevisionRanges == null)
            {
                this.RevisionRanges = new LinkedList<RevisionRangeStart>();
            }

            // Prepends the start, making this range the new beginning of the revision and the
            // source of RevisionInfo.
            this.RevisionRanges.AddFirst(start);
        }

        internal void AddLastRevisionRange(RevisionRangeStart start)
        {
            this.InvalidateSelectionrange();

            if (this.RevisionRanges == null)
            {
                this.RevisionRanges = new LinkedList<RevisionRangeStart>();
            }

            // Appends the start, making its paired end marker the new end of the selection range.
            this.RevisionRanges.AddLast(start);
        }

        internal void AddLastFormattedElement(DocumentElement element)
        {
            this.InvalidateSelectionrange();

            if (this.FormattedElements == null)
            {
                this.FormattedElements = new LinkedList<DocumentElement>();
            }

            // Appends the element, so it becomes the end of the selection range; the matching add
            // below prepends instead.
            this.FormattedElements.AddLast(element);
        }

        internal void AddFirstFormattedElement(DocumentElement element)
        {
            this.InvalidateSelectionrange();

            if (this.FormattedElements == null)
            {
                this.FormattedElements = new LinkedList<DocumentElement>();
            }

            this.FormattedElements.AddFirst(element);
        }

        internal void AddLastRevisionedRow(TableRow row)
        {
            this.InvalidateSelectionrange();

            if (this.RevisionedRows == null)
            {
                this.RevisionedRows = new LinkedList<TableRow>();
            }

            // Rows need to be added from top to bottom, because the selection uses the first and
            // last row as its ends.
            this.RevisionedRows.AddLast(row);
        }

        /// <summary>
        /// Decides whether element can join this Formatting revision; calling it on a revision of
        /// any other Type throws InvalidOperationException.
        /// </summary>
        internal bool IsSameFromattingRevision(DocumentElement element)
        {
            if (this.Type != RevisionType.Formatting)
            {
                throw new InvalidOperationException("Cannot add formatting element to a revision of type: " + this.Type);
            }

            // An empty revision accepts any element, so the first element always starts a new
            // group.
            if (this.FormattedElements == null || !this.FormattedElements.Any())
            {
                return true;
            }

            // Compares against the first stored element, not the most recently added one, using
            // HasSameChange on their properties.
            DocumentElement lastElement = this.FormattedElements.First.Value;

            bool result = DocumentElementPropertiesBase.HasSameChange(lastElement.Properties, element.Properties);
            return result;
        }

        internal void AddRevisionedParagraph(Paragraph paragraph)
        {
            // Replaces any previous paragraph, so a revision holds at most one paragraph.
            this.RevisionedParagraph = paragraph;
        }
    }
}
