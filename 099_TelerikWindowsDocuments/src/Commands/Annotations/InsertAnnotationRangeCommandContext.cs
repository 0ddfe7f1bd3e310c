using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Annotations
{
    /// <summary>
    /// The range to mark and the markers to put around it. The positions are anchored to box indexes at once, so
    /// that a redo finds them again; the start marker's index is taken on the first execution, for undo.
    /// </summary>
    internal class InsertAnnotationRangeCommandContext : DocumentCommandContextBase
    {
        public InsertAnnotationRangeCommandContext(RadDocument document, DocumentPosition startPosition, DocumentPosition endPosition, AnnotationRangeStart rangeStart, AnnotationRangeEnd rangeEnd)
            : base(document)
        {
            this.StartPosition = new DocumentPosition(startPosition);
            this.StartPosition.AnchorToCurrentBoxIndex();
            this.EndPosition = new DocumentPosition(endPosition);
            this.EndPosition.AnchorToCurrentBoxIndex();
            this.RangeStart = rangeStart;
            this.RangeEnd = rangeEnd;
        }

        public DocumentPosition StartPosition { get; private set; }

        public DocumentPosition EndPosition { get; private set; }

        public AnnotationRangeStart RangeStart { get; set; }

        public AnnotationRangeEnd RangeEnd { get; set; }

        public HierarchicalIndex RangeStartIndex { get; set; }
    }
}
