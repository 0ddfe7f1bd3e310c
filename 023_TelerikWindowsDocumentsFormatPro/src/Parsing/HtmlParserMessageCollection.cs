using System.Collections.ObjectModel;

namespace Telerik.Windows.Documents.FormatProviders.Html.Parsing
{
    public class HtmlParserMessageCollection : Collection<HtmlParserMessage>
    {
    }
}
