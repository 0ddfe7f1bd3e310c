using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Annotations.Comments
{
    /// <summary>
    /// Inserts the context's comment around its range (a redo inserts the same comment again); undo removes its
    /// markers as any annotation range.
    /// </summary>
    internal class InsertCommentCommand : InsertAnnotationRangeCommand
    {
        protected override void ExecuteOverride(InsertAnnotationRangeCommandContext context)
        {
            context.StartPosition.RestorePositionFromBoxIndex();
            context.EndPosition.RestorePositionFromBoxIndex();

            CommentRangeStart commentStart = context.Document.InsertCommentPublicSubstitute(context.StartPosition, context.EndPosition, ((InsertCommentCommandContext)context).Comment);
            context.Document.UpdateGlobalProperties();

            context.RangeStartIndex = HierarchicalIndex.GetHierarchicalIndexByBox(commentStart.FirstLayoutBox, 0);
        }
    }
}
