/*
 * Undoably inserts a new position marker at the caret. Execute inserts it, updates global
 * properties and moves the caret to the start of the next element. On the first run Execute also
 * records the marker's hierarchical index. Undo looks the marker up by that index, moves the caret
 * off it and deletes it.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;

namespace Telerik.Windows.Documents.Commands.Annotations.PositionMarkers
{
    class InsertPositionMarkerCommand : UndoableDocumentCommandBase<InsertPositionMarkerCommandContext>
    {
        protected override void PreserveStateBeforeExecute(InsertPositionMarkerCommandContext context)
        {
        }

        protected override void ExecuteOverride(InsertPositionMarkerCommandContext context)
        {
            PositionMarker marker = new PositionMarker();
            context.Document.InsertAnnotationMarker(marker);
            context.Document.UpdateGlobalProperties();
            context.Document.CaretPosition.MoveToStartOfNextDocumentElement(marker);
            if (context.IsFirstExecution)
            {
                // The index is taken after insertion, so it points at the new marker's first
                // layout box; redo does not overwrite it.
                context.InsertIndex = HierarchicalIndex.GetHierarchicalIndexByBox(marker.FirstLayoutBox, 0);
            }
        }

        protected override void UndoOverride(InsertPositionMarkerCommandContext context)
        {
            // Undo depends on the InsertIndex recorded during the first execution.
            PositionMarker marker = context.InsertIndex.GetElement<PositionMarker>(context.Document);
            context.Document.CaretPosition.MoveToStartOfNextDocumentElement(marker);
            context.Document.DeleteAnnotationMarker(marker);
            context.Document.UpdateGlobalProperties();
        }
    }
}
