using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Commands.Styles.Spans
{
    /// <summary>
    /// Copies the span properties of the context's style onto the selected spans.
    /// </summary>
    internal class ApplySpanStyleCommand : ChangeSpanStyleCommandBase<ChangeSpanStylePropertyCommandContext<StyleDefinition>>
    {
        protected override UpdateDocumentElementDelegate<Span> GetUpdateSpanDelegate(ChangeSpanStylePropertyCommandContext<StyleDefinition> context)
        {
            return span => span.Properties.CopyPropertiesFrom(context.Value.SpanProperties);
        }

        protected override UpdateDocumentElementDelegate<Span> GetUndoWithEmptySelectionDelegate(ChangeSpanStylePropertyCommandContext<StyleDefinition> context)
        {
            // The span's earlier properties are in the fragments the base class saved; nothing is kept for one span.
            return null;
        }
    }
}
