using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Annotations
{
    /// <summary>
    /// The range whose markers are removed. Before the first execution the markers are replaced by the start
    /// marker's index and copies of both markers, the execution anchors the positions of the markers, so that undo
    /// puts copies back around the same content.
    /// </summary>
    internal class DeleteAnnotationRangeCommandContext : DocumentCommandContextBase
    {
        private AnnotationRangeStart rangeStart;

        public DeleteAnnotationRangeCommandContext(RadDocument document, AnnotationRangeStart rangeStart)
            : base(document)
        {
            this.rangeStart = rangeStart;
        }

        public HierarchicalIndex RangeStartIndex { get; private set; }

        public AnnotationRangeStart RangeStartCopy { get; private set; }

        public AnnotationRangeEnd RangeEndCopy { get; private set; }

        public DocumentPosition StartPosition { get; set; }

        public DocumentPosition EndPosition { get; set; }

        protected override void InitializeContextBeforeFirstExecute()
        {
            base.InitializeContextBeforeFirstExecute();
            this.RangeStartIndex = HierarchicalIndex.GetHierarchicalIndexByBox(this.rangeStart.FirstLayoutBox, 0);
            this.RangeStartCopy = (AnnotationRangeStart)this.rangeStart.CreateElementCopy();
            this.RangeEndCopy = (AnnotationRangeEnd)this.rangeStart.End.CreateElementCopy();
            this.rangeStart = null;
        }
    }
}
