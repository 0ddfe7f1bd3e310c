using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Spans
{
    /// <summary>
    /// Gives the selected spans the character style named in the context.
    /// </summary>
    internal class ChangeSpanStyleNameCommand : ChangeSpanStyleCommandBase<ChangeSpanStylePropertyCommandContext<string>>
    {
        protected override void PreserveStateBeforeExecute(ChangeSpanStylePropertyCommandContext<string> context)
        {
            SpanLayoutBox spanBox = context.Document.CaretPosition.GetCurrentSpanBox();
            context.OldCaretSpanValue = spanBox == null ? null : new ValueBox<string>(spanBox.AssociatedSpan.StyleName);
        }

        protected override UpdateDocumentElementDelegate<Span> GetUpdateSpanDelegate(ChangeSpanStylePropertyCommandContext<string> context)
        {
            return span => span.StyleName = context.Value;
        }

        protected override UpdateDocumentElementDelegate<Span> GetUndoWithEmptySelectionDelegate(ChangeSpanStylePropertyCommandContext<string> context)
        {
            ValueBox<string> oldValue = context.OldCaretSpanValue;
            return oldValue == null ? (UpdateDocumentElementDelegate<Span>)null : span => span.StyleName = oldValue.Value;
        }
    }
}
