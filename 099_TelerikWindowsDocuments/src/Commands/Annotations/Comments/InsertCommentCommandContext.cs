using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Annotations.Comments
{
    /// <summary>
    /// The comment to insert and the range it is about.
    /// </summary>
    internal class InsertCommentCommandContext : InsertAnnotationRangeCommandContext
    {
        public InsertCommentCommandContext(RadDocument document, DocumentPosition startPosition, DocumentPosition endPosition, Comment comment)
            : base(document, startPosition, endPosition, null, null)
        {
            this.Comment = comment;
        }

        public Comment Comment { get; private set; }
    }
}
