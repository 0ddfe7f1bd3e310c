using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Spans
{
    /// <summary>
    /// Gives the selected spans the baseline alignment of the context.
    /// </summary>
    internal class ChangeSpanBaselineAlignmentCommand : ChangeSpanStyleCommandBase<ChangeSpanStylePropertyCommandContext<BaselineAlignment>>
    {
        protected override void PreserveStateBeforeExecute(ChangeSpanStylePropertyCommandContext<BaselineAlignment> context)
        {
            context.PreserveCaretSpanValue(Span.BaselineAlignmentProperty, span => span.BaselineAlignment);
        }

        protected override UpdateDocumentElementDelegate<Span> GetUpdateSpanDelegate(ChangeSpanStylePropertyCommandContext<BaselineAlignment> context)
        {
            return span => span.BaselineAlignment = context.Value;
        }

        protected override UpdateDocumentElementDelegate<Span> GetUndoWithEmptySelectionDelegate(ChangeSpanStylePropertyCommandContext<BaselineAlignment> context)
        {
            return context.GetRestoreCaretSpanValueDelegate(Span.BaselineAlignmentProperty, (span, value) => span.BaselineAlignment = value);
        }
    }
}
