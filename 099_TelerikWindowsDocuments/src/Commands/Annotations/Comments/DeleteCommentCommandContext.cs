using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Annotations.Comments
{
    /// <summary>
    /// The comment whose markers are removed.
    /// </summary>
    internal class DeleteCommentCommandContext : DeleteAnnotationRangeCommandContext
    {
        public DeleteCommentCommandContext(RadDocument document, CommentRangeStart commentRangeStart)
            : base(document, commentRangeStart)
        {
        }
    }
}
