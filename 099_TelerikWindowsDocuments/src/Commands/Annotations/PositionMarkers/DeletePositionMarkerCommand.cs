/*
 * Undoably removes a position marker that is located through a hierarchical index captured before
 * the first run. Execute finds the marker, moves the caret to the start of the next element,
 * deletes the marker and refreshes global properties. On the first run it also records the caret
 * position, anchored to its box index. Undo restores that position, puts the caret there and
 * inserts a new PositionMarker.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Commands.Annotations.PositionMarkers
{
    class DeletePositionMarkerCommand : UndoableDocumentCommandBase<DeletePositionMarkerCommandContext>
    {
        /// <summary>
        /// No state is kept here; the context already holds DeleteIndex, and the base class saves
        /// the caret and the selection.
        /// </summary>
        protected override void PreserveStateBeforeExecute(DeletePositionMarkerCommandContext context)
        {
        }

        protected override void ExecuteOverride(DeletePositionMarkerCommandContext context)
        {
            PositionMarker marker = context.DeleteIndex.GetElement<PositionMarker>(context.Document);
            context.Document.CaretPosition.MoveToStartOfNextDocumentElement(marker);
            context.Document.DeleteAnnotationMarker(marker);
            context.Document.UpdateGlobalProperties();
            // Only the first run records the position after the delete; a redo keeps the position
            // stored then.
            if (context.IsFirstExecution)
            {
                context.PositionAfterDelete = new DocumentPosition(context.Document.CaretPosition);
                context.PositionAfterDelete.AnchorToCurrentBoxIndex();
            }
        }

        /// <summary>
        /// The anchored position is restored from its box index and anchored again so it can be
        /// used on later cycles. The marker inserted at the caret is a new instance, not the
        /// deleted object.
        /// </summary>
        protected override void UndoOverride(DeletePositionMarkerCommandContext context)
        {
            context.PositionAfterDelete.RestorePositionFromBoxIndex();
            context.PositionAfterDelete.AnchorToCurrentBoxIndex();
            context.Document.CaretPosition.MoveToPosition(context.PositionAfterDelete);

            PositionMarker marker = new PositionMarker();
            context.Document.InsertAnnotationMarker(marker);
            context.Document.UpdateGlobalProperties();
        }
    }
}
