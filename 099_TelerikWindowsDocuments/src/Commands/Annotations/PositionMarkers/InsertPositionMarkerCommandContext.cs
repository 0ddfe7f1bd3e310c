/*
 * Carries the marker index that the insert command sets, and a copy of the caret position taken
 * once before the first execution.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Annotations.PositionMarkers
{
    class InsertPositionMarkerCommandContext : DocumentCommandContextBase
    {
        public HierarchicalIndex InsertIndex { get; set; }

        public DocumentPosition InsertPosition { get; private set; }

        public InsertPositionMarkerCommandContext(RadDocument document)
            : base(document)
        {
        }

        protected override void InitializeContextBeforeFirstExecute()
        {
            // The position is built with new DocumentPosition from the caret rather than by
            // storing the live caret object.
            this.InsertPosition = new DocumentPosition(this.Document.CaretPosition);
        }
    }
}
