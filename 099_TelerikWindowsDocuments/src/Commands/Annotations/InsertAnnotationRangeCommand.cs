using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Annotations
{
    /// <summary>
    /// Puts a start and an end marker around the context's range; undo removes both again and keeps them, so that
    /// a redo inserts copies of them at the same positions.
    /// </summary>
    internal class InsertAnnotationRangeCommand : UndoableDocumentCommandBase<InsertAnnotationRangeCommandContext>
    {
        protected override void PreserveStateBeforeExecute(InsertAnnotationRangeCommandContext context)
        {
        }

        protected override void ExecuteOverride(InsertAnnotationRangeCommandContext context)
        {
            context.StartPosition.RestorePositionFromBoxIndex();
            context.EndPosition.RestorePositionFromBoxIndex();

            if (!context.IsFirstExecution)
            {
                context.RangeStart = (AnnotationRangeStart)context.RangeStart.CreateElementCopy();
                context.RangeEnd = (AnnotationRangeEnd)context.RangeEnd.CreateElementCopy();
            }

            context.Document.InsertAnnotationRange(context.StartPosition, context.EndPosition, context.RangeStart, context.RangeEnd);
            context.Document.UpdateGlobalProperties();

            context.RangeStartIndex = HierarchicalIndex.GetHierarchicalIndexByBox(context.RangeStart.FirstLayoutBox, 0);
        }

        protected override void UndoOverride(InsertAnnotationRangeCommandContext context)
        {
            AnnotationRangeStart rangeStart = context.RangeStartIndex.GetElement<AnnotationRangeStart>(context.Document);
            context.Document.DeleteAnnotationRangePublicSubstitute(rangeStart);
            context.Document.UpdateGlobalProperties();
        }
    }
}
