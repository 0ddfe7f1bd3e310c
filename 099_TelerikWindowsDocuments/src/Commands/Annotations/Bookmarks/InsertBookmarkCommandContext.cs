using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Annotations.Bookmarks
{
    /// <summary>
    /// The name of the new bookmark and the range it marks.
    /// </summary>
    internal class InsertBookmarkCommandContext : InsertAnnotationRangeCommandContext
    {
        public InsertBookmarkCommandContext(RadDocument document, string bookmarkName, DocumentPosition startPosition, DocumentPosition endPosition)
            : base(document, startPosition, endPosition, null, null)
        {
            this.BookmarkName = bookmarkName;
        }

        public string BookmarkName { get; private set; }
    }
}
