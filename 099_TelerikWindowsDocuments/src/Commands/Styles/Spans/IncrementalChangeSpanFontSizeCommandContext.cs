using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Spans
{
    /// <summary>
    /// Whether the font size of the selected spans goes one step up or down.
    /// </summary>
    internal class IncrementalChangeSpanFontSizeCommandContext : ChangeSpanStyleCommandBaseContext
    {
        public IncrementalChangeSpanFontSizeCommandContext(RadDocument document, bool isIncrement)
            : base(document)
        {
            this.IsIncrement = isIncrement;
        }

        public bool IsIncrement { get; private set; }
    }
}
