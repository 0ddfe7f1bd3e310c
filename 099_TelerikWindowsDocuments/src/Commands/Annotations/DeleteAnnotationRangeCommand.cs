using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Annotations
{
    /// <summary>
    /// Removes the start and end markers of an annotation range; undo inserts copies of them where they were.
    /// </summary>
    internal class DeleteAnnotationRangeCommand : UndoableDocumentCommandBase<DeleteAnnotationRangeCommandContext>
    {
        protected override void PreserveStateBeforeExecute(DeleteAnnotationRangeCommandContext context)
        {
        }

        protected override void ExecuteOverride(DeleteAnnotationRangeCommandContext context)
        {
            AnnotationRangeStart rangeStart = context.RangeStartIndex.GetElement<AnnotationRangeStart>(context.Document);

            // Each position is put on the inline after its marker, which stays when the markers go; an empty
            // range has both markers before the same inline.
            DocumentPosition endPosition = new DocumentPosition(context.Document);
            endPosition.MoveToInline((InlineLayoutBox)rangeStart.End.FirstLayoutBox, 0);
            endPosition.MoveToNextInline();
            DocumentPosition startPosition = new DocumentPosition(endPosition);
            if (rangeStart.NextSibling != rangeStart.End)
            {
                startPosition.MoveToInline((InlineLayoutBox)rangeStart.FirstLayoutBox, 0);
                startPosition.MoveToNextInline();
            }

            context.Document.DeleteAnnotationRangePublicSubstitute(rangeStart);
            context.Document.UpdateGlobalProperties();

            startPosition.AnchorToCurrentBoxIndex();
            endPosition.AnchorToCurrentBoxIndex();
            context.StartPosition = startPosition;
            context.EndPosition = endPosition;
        }

        protected override void UndoOverride(DeleteAnnotationRangeCommandContext context)
        {
            context.StartPosition.RestorePositionFromBoxIndex();
            context.EndPosition.RestorePositionFromBoxIndex();

            AnnotationRangeStart rangeStart = (AnnotationRangeStart)context.RangeStartCopy.CreateElementCopy();
            AnnotationRangeEnd rangeEnd = (AnnotationRangeEnd)context.RangeEndCopy.CreateElementCopy();
            context.Document.InsertAnnotationRange(context.StartPosition, context.EndPosition, rangeStart, rangeEnd);
            context.Document.UpdateGlobalProperties();
        }
    }
}
