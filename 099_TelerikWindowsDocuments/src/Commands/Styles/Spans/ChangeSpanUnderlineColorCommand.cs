using System.Windows.Media;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Spans
{
    /// <summary>
    /// Gives the selected spans the underline color of the context.
    /// </summary>
    internal class ChangeSpanUnderlineColorCommand : ChangeSpanStyleCommandBase<ChangeSpanStylePropertyCommandContext<Color>>
    {
        protected override void PreserveStateBeforeExecute(ChangeSpanStylePropertyCommandContext<Color> context)
        {
            context.PreserveCaretSpanValue(Span.UnderlineColorProperty, span => span.UnderlineColor);
        }

        protected override UpdateDocumentElementDelegate<Span> GetUpdateSpanDelegate(ChangeSpanStylePropertyCommandContext<Color> context)
        {
            return span => span.UnderlineColor = context.Value;
        }

        protected override UpdateDocumentElementDelegate<Span> GetUndoWithEmptySelectionDelegate(ChangeSpanStylePropertyCommandContext<Color> context)
        {
            return context.GetRestoreCaretSpanValueDelegate(Span.UnderlineColorProperty, (span, value) => span.UnderlineColor = value);
        }
    }
}
