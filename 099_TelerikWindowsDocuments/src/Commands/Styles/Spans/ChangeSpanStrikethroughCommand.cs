using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Spans
{
    /// <summary>
    /// Gives the selected spans the strikethrough of the context.
    /// </summary>
    internal class ChangeSpanStrikethroughCommand : ChangeSpanStyleCommandBase<ChangeSpanStylePropertyCommandContext<bool>>
    {
        protected override void PreserveStateBeforeExecute(ChangeSpanStylePropertyCommandContext<bool> context)
        {
            context.PreserveCaretSpanValue(Span.StrikethroughProperty, span => span.Strikethrough);
        }

        protected override UpdateDocumentElementDelegate<Span> GetUpdateSpanDelegate(ChangeSpanStylePropertyCommandContext<bool> context)
        {
            return span => span.Strikethrough = context.Value;
        }

        protected override UpdateDocumentElementDelegate<Span> GetUndoWithEmptySelectionDelegate(ChangeSpanStylePropertyCommandContext<bool> context)
        {
            return context.GetRestoreCaretSpanValueDelegate(Span.StrikethroughProperty, (span, value) => span.Strikethrough = value);
        }
    }
}
