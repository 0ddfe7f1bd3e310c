using System.Windows.Media;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Spans
{
    /// <summary>
    /// Gives the selected spans the highlight color of the context.
    /// </summary>
    internal class ChangeSpanHighlightColorCommand : ChangeSpanStyleCommandBase<ChangeSpanStylePropertyCommandContext<Color>>
    {
        protected override void PreserveStateBeforeExecute(ChangeSpanStylePropertyCommandContext<Color> context)
        {
            context.PreserveCaretSpanValue(Span.HighlightColorProperty, span => span.HighlightColor);
        }

        protected override UpdateDocumentElementDelegate<Span> GetUpdateSpanDelegate(ChangeSpanStylePropertyCommandContext<Color> context)
        {
            return span => span.HighlightColor = context.Value;
        }

        protected override UpdateDocumentElementDelegate<Span> GetUndoWithEmptySelectionDelegate(ChangeSpanStylePropertyCommandContext<Color> context)
        {
            return context.GetRestoreCaretSpanValueDelegate(Span.HighlightColorProperty, (span, value) => span.HighlightColor = value);
        }
    }
}
