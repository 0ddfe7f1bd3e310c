using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Spans
{
    /// <summary>
    /// Moves the font size of each selected span one step (DocumentDefaultSettings.INCREMENT_FONT_SIZE_STEP) up or
    /// down from its own size.
    /// </summary>
    internal class IncrementalChangeSpanFontSizeCommand : ChangeSpanStyleCommandBase<IncrementalChangeSpanFontSizeCommandContext>
    {
        protected override UpdateDocumentElementDelegate<Span> GetUpdateSpanDelegate(IncrementalChangeSpanFontSizeCommandContext context)
        {
            double step = context.IsIncrement ? DocumentDefaultSettings.INCREMENT_FONT_SIZE_STEP : -DocumentDefaultSettings.INCREMENT_FONT_SIZE_STEP;
            return span => span.FontSize = span.FontSize + step;
        }

        protected override UpdateDocumentElementDelegate<Span> GetUndoWithEmptySelectionDelegate(IncrementalChangeSpanFontSizeCommandContext context)
        {
            double step = context.IsIncrement ? -DocumentDefaultSettings.INCREMENT_FONT_SIZE_STEP : DocumentDefaultSettings.INCREMENT_FONT_SIZE_STEP;
            return span => span.FontSize = span.FontSize + step;
        }
    }
}
