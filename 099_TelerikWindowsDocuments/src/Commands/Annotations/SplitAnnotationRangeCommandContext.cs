/*
 * Holds the state for splitting an annotation range: the split position, whether the caret must be
 * put back afterwards, and the range start. The start element is passed in as an object. The
 * initialization hook turns it into a hierarchical index and drops the reference, so the command
 * always finds the start in the current document through that index.
 */
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Annotations
{
    internal class SplitAnnotationRangeCommandContext<T> : DocumentCommandContextBase
            where T : AnnotationRangeStart
    {
        public SplitAnnotationRangeCommandContext(RadDocument document, T rangeStart)
            : base(document)
        {
            this.RangeStart = rangeStart;
            // The split happens at the caret itself, so there is no other caret location to
            // restore.
            this.SplitPosition = new DocumentPosition(document.CaretPosition);
            this.SplitPosition.AnchorToCurrentBoxIndex();
            this.ShouldPreserveCaretPosition = false;
        }

        public SplitAnnotationRangeCommandContext(RadDocument document, T rangeStart, DocumentPosition position)
            : base(document)
        {
            this.RangeStart = rangeStart;
            // The given position is copied and anchored so the split point can later be restored
            // from its box index.
            this.SplitPosition = new DocumentPosition(position);
            this.SplitPosition.AnchorToCurrentBoxIndex();
            this.ShouldPreserveCaretPosition = true;
        }

        public DocumentPosition SplitPosition
        {
            get;
            set;
        }

        public bool ShouldPreserveCaretPosition
        {
            get;
            private set;
        }

        private T RangeStart
        {
            get;
            set;
        }

        /// <summary>
        /// ExecuteOverride reads this index, so it must be set before the command runs.
        /// </summary>
        public HierarchicalIndex RangeStartIndex
        {
            get;
            set;
        }

        public DocumentPosition SplitPositionAfter
        {
            get;
            set;
        }

        protected override void InitializeContextBeforeFirstExecute()
        {
            T rangeStart = this.RangeStart;
            this.RangeStartIndex = HierarchicalIndex.GetHierarchicalIndexByBox(rangeStart.FirstLayoutBox);
            // Clearing the reference leaves RangeStartIndex as the only way to reach the start.
            this.RangeStart = null;
        }
    }
}
