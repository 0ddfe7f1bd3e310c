using System.Windows;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Spans
{
    /// <summary>
    /// Gives the selected spans the font weight of the context.
    /// </summary>
    internal class ChangeSpanFontWeightCommand : ChangeSpanStyleCommandBase<ChangeSpanStylePropertyCommandContext<FontWeight>>
    {
        protected override void PreserveStateBeforeExecute(ChangeSpanStylePropertyCommandContext<FontWeight> context)
        {
            context.PreserveCaretSpanValue(Span.FontWeightProperty, span => span.FontWeight);
        }

        protected override UpdateDocumentElementDelegate<Span> GetUpdateSpanDelegate(ChangeSpanStylePropertyCommandContext<FontWeight> context)
        {
            return span => span.FontWeight = context.Value;
        }

        protected override UpdateDocumentElementDelegate<Span> GetUndoWithEmptySelectionDelegate(ChangeSpanStylePropertyCommandContext<FontWeight> context)
        {
            return context.GetRestoreCaretSpanValueDelegate(Span.FontWeightProperty, (span, value) => span.FontWeight = value);
        }
    }
}
