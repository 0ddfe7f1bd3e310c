using System.Windows.Media;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Spans
{
    /// <summary>
    /// Gives the selected spans the fore color of the context.
    /// </summary>
    internal class ChangeSpanForeColorCommand : ChangeSpanStyleCommandBase<ChangeSpanStylePropertyCommandContext<Color>>
    {
        protected override void PreserveStateBeforeExecute(ChangeSpanStylePropertyCommandContext<Color> context)
        {
            context.PreserveCaretSpanValue(Span.ForeColorProperty, span => span.ForeColor);
        }

        protected override UpdateDocumentElementDelegate<Span> GetUpdateSpanDelegate(ChangeSpanStylePropertyCommandContext<Color> context)
        {
            return span => span.ForeColor = context.Value;
        }

        protected override UpdateDocumentElementDelegate<Span> GetUndoWithEmptySelectionDelegate(ChangeSpanStylePropertyCommandContext<Color> context)
        {
            return context.GetRestoreCaretSpanValueDelegate(Span.ForeColorProperty, (span, value) => span.ForeColor = value);
        }
    }
}
