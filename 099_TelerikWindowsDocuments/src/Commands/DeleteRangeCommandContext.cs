/*
 * Holds the range to delete, the fragment saved for undo, and two values worked out before the
 * first execution. If the range takes in a paragraph symbol and the next position stays under the
 * same parent, it sets a move-end flag and clears ContainsParagraphSymbolBeforeTable. When the
 * range ends in the empty first paragraph of a later section, the range used for the undo copy
 * stops one position earlier.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Commands
{
    class DeleteRangeCommandContext : DocumentCommandContextBase
    {
        public DeleteRangeCommandContext(RadDocument document, SelectionRange range)
            : base(document)
        {
            this.SelectionRange = range;
        }
        public SelectionRange SelectionRange
        {
            get;
            private set;
        }
        public DocumentFragment DeletedFragment
        {
            get;
            set;
        }
        public bool ShouldEndPositionOfSelectionRangeMoveToNext
        {
            get;
            set;
        }
        public SelectionRange SelectionRangeForDeletedFragment
        {
            get;
            set;
        }
        protected override void InitializeContextBeforeFirstExecute()
        {
            // The flag is only ever set to true here, never cleared.
            if (ShouldEndPositionOfSelectionRangeBeMovedToNext(this.SelectionRange))
            {
                this.ShouldEndPositionOfSelectionRangeMoveToNext = true;
                this.SelectionRange.ContainsParagraphSymbolBeforeTable = false;
            }
            if(this.ShouldExcludeLastEmptyParagraphFromDeletedFragment(this.SelectionRange))
            {
                // New positions, created with false, are used so that stepping the end back does
                // not move the real range. The end then leaves the empty paragraph, and the flags
                // mark the last paragraph and its symbol as selected.
                this.SelectionRangeForDeletedFragment = new SelectionRange();
                this.SelectionRangeForDeletedFragment.StartPosition = new DocumentPosition(this.SelectionRange.StartPosition, false);
                this.SelectionRangeForDeletedFragment.EndPosition = new DocumentPosition(this.SelectionRange.EndPosition, false);
                this.SelectionRangeForDeletedFragment.EndPosition.MoveToPrevious();
                this.SelectionRangeForDeletedFragment.IsLastParagraphInSectionSelected = true;
                this.SelectionRangeForDeletedFragment.IsLastParagraphSymbolSelected = true;
                this.SelectionRangeForDeletedFragment.IsLastRange = this.SelectionRange.IsLastRange;
            }
            else
            {
                this.SelectionRangeForDeletedFragment = this.SelectionRange;
            }
        }
        /// <summary>
        /// True only for a non-empty range that is not the last range and ends in an empty
        /// paragraph which is the first child of a section other than the start's section, as when
        /// a selection in section 1 ends at the empty first paragraph of section 2.
        /// </summary>
        bool ShouldExcludeLastEmptyParagraphFromDeletedFragment(SelectionRange selectionRange)
        {
            if (selectionRange.StartPosition == selectionRange.EndPosition || selectionRange.IsLastRange)
            {
                return false;
            }

            Paragraph paragraph = selectionRange.EndPosition.GetCurrentParagraphBox().AssociatedParagraph;

            if (!paragraph.IsEmpty)
            {
                return false;
            }

            if (paragraph.ChildIndex > 0)
            {
                return false;
            }

            Section section = paragraph.Parent as Section;
            if (section != null && section != selectionRange.StartPosition.GetCurrentSectionBox().AssociatedSection)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// True only when the range takes in a paragraph symbol (before a table, or the last one),
        /// its end is not at document end, and the position after the end is in a paragraph with
        /// the same parent as the end paragraph.
        /// </summary>
        internal static bool ShouldEndPositionOfSelectionRangeBeMovedToNext(SelectionRange selectionRange)
        {
            if ((!selectionRange.ContainsParagraphSymbolBeforeTable && !selectionRange.IsLastParagraphSymbolSelected) ||
                DocumentPosition.IsAtDocumentEnd(selectionRange.EndPosition))
            {
                return false;
            }

            Paragraph endParagraph = selectionRange.EndPosition.GetCurrentParagraphBox().AssociatedParagraph;

            DocumentPosition endPositionCopy = new DocumentPosition(selectionRange.EndPosition, false);
            endPositionCopy.MoveToNext();
            Paragraph nextParagraph = endPositionCopy.GetCurrentParagraphBox().AssociatedParagraph;

            return endParagraph.Parent == nextParagraph.Parent;
        }

    }
}
