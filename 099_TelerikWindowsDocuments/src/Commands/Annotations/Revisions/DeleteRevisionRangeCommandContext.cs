using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;

namespace Telerik.Windows.Documents.Commands.Annotations.Revisions
{
    /// <summary>
    /// The revision range whose markers are removed.
    /// </summary>
    internal class DeleteRevisionRangeCommandContext : DeleteAnnotationRangeCommandContext
    {
        public DeleteRevisionRangeCommandContext(RadDocument document, RevisionRangeStart rangeStart)
            : base(document, rangeStart)
        {
        }
    }
}
