namespace Telerik.Windows.Documents.Commands.Annotations.Comments
{
    /// <summary>
    /// Removes a comment's markers; undo puts copies of them, with the comment, back where they were.
    /// </summary>
    internal class DeleteCommentCommand : DeleteAnnotationRangeCommand
    {
    }
}
