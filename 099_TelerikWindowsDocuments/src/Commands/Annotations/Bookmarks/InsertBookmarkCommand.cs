using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Annotations.Bookmarks
{
    /// <summary>
    /// Inserts a bookmark of the context's name around its range (the document takes the name off its reserved
    /// names); undo removes it as any annotation range.
    /// </summary>
    internal class InsertBookmarkCommand : InsertAnnotationRangeCommand
    {
        protected override void ExecuteOverride(InsertAnnotationRangeCommandContext context)
        {
            context.StartPosition.RestorePositionFromBoxIndex();
            context.EndPosition.RestorePositionFromBoxIndex();

            BookmarkRangeStart bookmark = context.Document.InsertBookmarkPublicSubstitute(context.StartPosition, context.EndPosition, ((InsertBookmarkCommandContext)context).BookmarkName);
            context.Document.UpdateGlobalProperties();

            context.RangeStartIndex = HierarchicalIndex.GetHierarchicalIndexByBox(bookmark.FirstLayoutBox, 0);
        }
    }
}
