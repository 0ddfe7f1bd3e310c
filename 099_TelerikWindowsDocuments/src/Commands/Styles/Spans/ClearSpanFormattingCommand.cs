using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Spans
{
    /// <summary>
    /// Clears the span properties of the selected spans, so that they take their values from their style again.
    /// </summary>
    internal class ClearSpanFormattingCommand : ChangeSpanStyleCommandBase<ChangeSpanStyleCommandBaseContext>
    {
        protected override UpdateDocumentElementDelegate<Span> GetUpdateSpanDelegate(ChangeSpanStyleCommandBaseContext context)
        {
            return span => span.Properties.ClearProperties();
        }

        protected override UpdateDocumentElementDelegate<Span> GetUndoWithEmptySelectionDelegate(ChangeSpanStyleCommandBaseContext context)
        {
            return null;
        }
    }
}
