/*
 * Carries the state of a revision-range merge between execute and undo. The merge position is
 * anchored to its box index before the first run. Execution fills MergePositionAfter and
 * MergedRangeStartIndex, and undo reads them to split the range again.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Annotations.Revisions
{
    internal class MergeRevisionRangesCommandContext : DocumentCommandContextBase
    {
        public MergeRevisionRangesCommandContext(RadDocument document, DocumentPosition mergePosition)
            : base(document)
        {
            this.MergePosition = mergePosition;
        }

        public DocumentPosition MergePosition { get; set; }

        public DocumentPosition MergePositionAfter { get; set; }

        public HierarchicalIndex MergedRangeStartIndex { get; set; }

        protected override void InitializeContextBeforeFirstExecute()
        {
            this.MergePosition.AnchorToCurrentBoxIndex();
        }
    }
}
