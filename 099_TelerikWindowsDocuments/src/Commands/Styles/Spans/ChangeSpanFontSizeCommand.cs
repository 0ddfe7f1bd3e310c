using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Spans
{
    /// <summary>
    /// Gives the selected spans the font size of the context.
    /// </summary>
    internal class ChangeSpanFontSizeCommand : ChangeSpanStyleCommandBase<ChangeSpanStylePropertyCommandContext<double>>
    {
        protected override void PreserveStateBeforeExecute(ChangeSpanStylePropertyCommandContext<double> context)
        {
            context.PreserveCaretSpanValue(Span.FontSizeProperty, span => span.FontSize);
        }

        protected override UpdateDocumentElementDelegate<Span> GetUpdateSpanDelegate(ChangeSpanStylePropertyCommandContext<double> context)
        {
            return span => span.FontSize = context.Value;
        }

        protected override UpdateDocumentElementDelegate<Span> GetUndoWithEmptySelectionDelegate(ChangeSpanStylePropertyCommandContext<double> context)
        {
            return context.GetRestoreCaretSpanValueDelegate(Span.FontSizeProperty, (span, value) => span.FontSize = value);
        }
    }
}
