namespace Telerik.Windows.Documents.FormatProviders.Html.Parsing
{
    /// <summary>
    /// Something the parser met in the markup and mended or skipped (a stray end tag, an unclosed comment).
    /// </summary>
    public class HtmlParserMessage
    {
        public HtmlParserMessage(int position, string text)
        {
            this.Position = position;
            this.Text = text;
        }

        /// <summary>
        /// The character offset in the input where the parser met it.
        /// </summary>
        public int Position { get; private set; }

        public string Text { get; private set; }

        public override string ToString()
        {
            return this.Position + ": " + this.Text;
        }
    }
}
