using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Annotations.Bookmarks
{
    /// <summary>
    /// The bookmark to remove.
    /// </summary>
    internal class DeleteBookmarkCommandContext : DeleteAnnotationRangeCommandContext
    {
        public DeleteBookmarkCommandContext(RadDocument document, BookmarkRangeStart bookmarkRangeStart)
            : base(document, bookmarkRangeStart)
        {
        }
    }
}
