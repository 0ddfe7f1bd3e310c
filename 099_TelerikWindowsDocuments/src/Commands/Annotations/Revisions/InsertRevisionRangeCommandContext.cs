using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;

namespace Telerik.Windows.Documents.Commands.Annotations.Revisions
{
    /// <summary>
    /// The range that a revision marks and the revision's author and date.
    /// </summary>
    internal class InsertRevisionRangeCommandContext : InsertAnnotationRangeCommandContext
    {
        public InsertRevisionRangeCommandContext(RadDocument document, DocumentPosition startPosition, DocumentPosition endPosition, RevisionInfo revisionInfo)
            : base(document, startPosition, endPosition, null, null)
        {
            this.RangeRevisionInfo = revisionInfo;
        }

        public RevisionInfo RangeRevisionInfo { get; private set; }
    }
}
