using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Spans
{
    /// <summary>
    /// Gives the selected spans the underline decoration of the context.
    /// </summary>
    internal class ChangeSpanUnderlineDecorationCommand : ChangeSpanStyleCommandBase<ChangeSpanStylePropertyCommandContext<IUnderlineUIDecorationProvider>>
    {
        protected override void PreserveStateBeforeExecute(ChangeSpanStylePropertyCommandContext<IUnderlineUIDecorationProvider> context)
        {
            context.PreserveCaretSpanValue(Span.UnderlineDecorationProperty, span => span.UnderlineDecoration);
        }

        protected override UpdateDocumentElementDelegate<Span> GetUpdateSpanDelegate(ChangeSpanStylePropertyCommandContext<IUnderlineUIDecorationProvider> context)
        {
            return span => span.UnderlineDecoration = context.Value;
        }

        protected override UpdateDocumentElementDelegate<Span> GetUndoWithEmptySelectionDelegate(ChangeSpanStylePropertyCommandContext<IUnderlineUIDecorationProvider> context)
        {
            return context.GetRestoreCaretSpanValueDelegate(Span.UnderlineDecorationProperty, (span, value) => span.UnderlineDecoration = value);
        }
    }
}
