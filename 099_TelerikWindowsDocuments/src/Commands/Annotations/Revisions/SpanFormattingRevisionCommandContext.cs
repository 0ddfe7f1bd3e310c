/*
 * Holds the choice between accepting and rejecting formatting revisions. It is fixed at
 * construction and read by the span update delegate on every execution.
 */
using Telerik.Windows.Documents.Commands.Styles.Spans;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Annotations.Revisions
{
    internal class SpanFormattingRevisionCommandContext : ChangeSpanStyleCommandBaseContext
    {
        public SpanFormattingRevisionCommandContext(RadDocument document, bool acceptChanges)
            : base(document)
        {
            this.AcceptChanges = acceptChanges;
        }

        public bool AcceptChanges { get; private set; }
    }
}
