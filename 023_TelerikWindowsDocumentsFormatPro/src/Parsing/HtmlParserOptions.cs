namespace Telerik.Windows.Documents.FormatProviders.Html.Parsing
{
    public class HtmlParserOptions
    {
        public HtmlParserOptions()
        {
            this.CharEncoding = CharEncoding.UTF8;
        }

        public CharEncoding CharEncoding { get; set; }
    }
}
