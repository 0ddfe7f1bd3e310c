namespace Telerik.Windows.Documents.Commands.Annotations.Bookmarks
{
    /// <summary>
    /// Removes a bookmark's markers; undo puts copies of them back, as for any annotation range.
    /// </summary>
    internal class DeleteBookmarkCommand : DeleteAnnotationRangeCommand
    {
    }
}
