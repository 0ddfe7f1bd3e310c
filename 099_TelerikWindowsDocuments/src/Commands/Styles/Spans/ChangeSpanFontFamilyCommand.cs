using System.Windows.Media;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Spans
{
    /// <summary>
    /// Gives the selected spans the font family of the context.
    /// </summary>
    internal class ChangeSpanFontFamilyCommand : ChangeSpanStyleCommandBase<ChangeSpanStylePropertyCommandContext<FontFamily>>
    {
        protected override void PreserveStateBeforeExecute(ChangeSpanStylePropertyCommandContext<FontFamily> context)
        {
            context.PreserveCaretSpanValue(Span.FontFamilyProperty, span => span.FontFamily);
        }

        protected override UpdateDocumentElementDelegate<Span> GetUpdateSpanDelegate(ChangeSpanStylePropertyCommandContext<FontFamily> context)
        {
            return span => span.FontFamily = context.Value;
        }

        protected override UpdateDocumentElementDelegate<Span> GetUndoWithEmptySelectionDelegate(ChangeSpanStylePropertyCommandContext<FontFamily> context)
        {
            return context.GetRestoreCaretSpanValueDelegate(Span.FontFamilyProperty, (span, value) => span.FontFamily = value);
        }
    }
}
