/*
 * Merges two adjacent revision ranges into one and undoes the merge. Execution expects a
 * RevisionRangeStart at the merge position directly after a RevisionRangeEnd. It pairs the later
 * range's end with the earlier range's start and deletes the two inner markers. It records the
 * position just before the removed markers and the merged start's hierarchical index, and undo
 * uses both to split the range again with copied markers.
 */
using Telerik.Windows.Documents.Commands.Styles.Spans;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Commands.Annotations.Revisions
{
    internal class MergeRevisionRangesCommand : UndoableDocumentCommandBase<MergeRevisionRangesCommandContext>
    {
        protected override void PreserveStateBeforeExecute(MergeRevisionRangesCommandContext context)
        {
        }

        protected override void ExecuteOverride(MergeRevisionRangesCommandContext context)
        {
            // The position is rebuilt from its stored box index and anchored again before the
            // inlines around it are read, so a redo finds the same spot after the layout changes.
            context.MergePosition.RestorePositionFromBoxIndex();
            context.MergePosition.AnchorToCurrentBoxIndex();

            RevisionRangeStart start = context.MergePosition.GetCurrentInline() as RevisionRangeStart;
            RevisionRangeEnd end = (RevisionRangeEnd)start.End;
            RevisionRangeEnd previousEnd = context.MergePosition.GetPreviousInline() as RevisionRangeEnd;
            RevisionRangeStart previousStart = (RevisionRangeStart)previousEnd.Start;

            context.MergePositionAfter = new DocumentPosition(context.MergePosition);
            context.MergePositionAfter.MoveToPrevious();
            context.MergePositionAfter.AnchorToCurrentBoxIndex();

            // After this the later end closes the merged range, so deleting the earlier end and
            // the later start leaves a single range.
            end.PairWithStart(previousStart);

            context.Document.BeginStructureChange();
            context.Document.DeleteAnnotationMarker(previousEnd);
            context.Document.DeleteAnnotationMarker(start);
            context.Document.EndStructureChange();
            context.Document.UpdateGlobalProperties();

            context.MergePositionAfter.RestorePositionFromBoxIndex();
            context.Document.CaretPosition.MoveToPosition(context.MergePositionAfter);
            context.MergePositionAfter.AnchorToCurrentBoxIndex();

            context.MergedRangeStartIndex = HierarchicalIndex.GetHierarchicalIndexByBox(previousStart.FirstLayoutBox);
        }

        protected override void UndoOverride(MergeRevisionRangesCommandContext context)
        {
            RevisionRangeStart start = context.MergedRangeStartIndex.GetElement<RevisionRangeStart>(context.Document);
            RevisionRangeEnd end = (RevisionRangeEnd)start.End;

            // The copies carry the merged markers' data: nextEnd closes the first range, and
            // nextStart opens the second one, which keeps the old end.
            RevisionRangeStart nextStart = start.CreateElementCopy() as RevisionRangeStart;
            RevisionRangeEnd nextEnd = start.End.CreateElementCopy() as RevisionRangeEnd;

            nextEnd.PairWithStart(start);
            end.PairWithStart(nextStart);

            context.MergePositionAfter.RestorePositionFromBoxIndex();
            context.Document.CaretPosition.MoveToPosition(context.MergePositionAfter);

            // Inserting the end and then the start at the recorded position puts the two markers
            // back between the ranges.
            context.Document.BeginStructureChange();
            context.Document.InsertAnnotationMarker(nextEnd);
            context.Document.InsertAnnotationMarker(nextStart);
            context.Document.EndStructureChange();
            context.Document.UpdateGlobalProperties();
        }

        private void VerifyRange(RevisionRangeStart start, RevisionRangeEnd end)
        {
            DocumentPosition startPosition = new DocumentPosition(start.GetRootDocument());
            startPosition.MoveToInline(start);

            DocumentPosition endPosition = new DocumentPosition(end.GetRootDocument());
            endPosition.MoveToInline(end);
        }
    }
}
