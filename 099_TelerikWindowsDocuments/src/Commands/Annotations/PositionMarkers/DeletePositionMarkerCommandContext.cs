/*
 * Holds the marker only until the first execution, then keeps its hierarchical index and, once the
 * command has run, the caret position after the delete.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;

namespace Telerik.Windows.Documents.Commands.Annotations.PositionMarkers
{
    class DeletePositionMarkerCommandContext : DocumentCommandContextBase
    {
        private PositionMarker Marker { get; set; }

        public DocumentPosition PositionAfterDelete { get; set; }

        public HierarchicalIndex DeleteIndex { get; set; }

        public DeletePositionMarkerCommandContext(RadDocument document, PositionMarker marker)
            : base(document)
        {
            this.Marker = marker;
        }

        /// <summary>
        /// The base context calls this once, on the first OnExecuting. It replaces the marker
        /// reference with the index of its first layout box at offset 0, so every run, undo and
        /// redo finds the marker by index.
        /// </summary>
        protected override void InitializeContextBeforeFirstExecute()
        {
            this.DeleteIndex = HierarchicalIndex.GetHierarchicalIndexByBox(this.Marker.FirstLayoutBox, 0);
            this.Marker = null;
        }
    }
}
