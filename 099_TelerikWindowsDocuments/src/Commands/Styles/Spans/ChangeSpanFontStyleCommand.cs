using System.Windows;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Spans
{
    /// <summary>
    /// Gives the selected spans the font style of the context.
    /// </summary>
    internal class ChangeSpanFontStyleCommand : ChangeSpanStyleCommandBase<ChangeSpanStylePropertyCommandContext<FontStyle>>
    {
        protected override void PreserveStateBeforeExecute(ChangeSpanStylePropertyCommandContext<FontStyle> context)
        {
            context.PreserveCaretSpanValue(Span.FontStyleProperty, span => span.FontStyle);
        }

        protected override UpdateDocumentElementDelegate<Span> GetUpdateSpanDelegate(ChangeSpanStylePropertyCommandContext<FontStyle> context)
        {
            return span => span.FontStyle = context.Value;
        }

        protected override UpdateDocumentElementDelegate<Span> GetUndoWithEmptySelectionDelegate(ChangeSpanStylePropertyCommandContext<FontStyle> context)
        {
            return context.GetRestoreCaretSpanValueDelegate(Span.FontStyleProperty, (span, value) => span.FontStyle = value);
        }
    }
}
