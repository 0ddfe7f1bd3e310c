using System.Linq;
using Telerik.Windows.Documents.Model;
using Xunit;

namespace Telerik.Windows.Documents.FormatProviders.Html.Tests
{
    // The HTML format provider's job: an HTML fragment with a styled paragraph and a table becomes a document, and
    // the document written back as HTML reads in again to the same content.
    public class HtmlRoundTripTests
    {
        private const string Fragment =
            "<html><head><style>" +
            ".Note { doc-style-type: paragraph; doc-style-name: Note; color: #FF0000; font-weight: bold }" +
            "</style></head><body>" +
            "<p class=\"Note\">Hello</p>" +
            "<table><tr><td>A</td><td>B</td></tr></table>" +
            "</body></html>";

        [Fact]
        public void ImportsAndExportsParagraphTableAndStyle()
        {
            HtmlFormatProvider provider = new HtmlFormatProvider();

            RadDocument document = provider.Import(Fragment);

            Paragraph note = document.EnumerateChildrenOfType<Paragraph>().First(p => p.EnumerateChildrenOfType<Span>().Any(s => s.Text == "Hello"));
            Assert.Equal("Note", note.StyleName);
            Assert.NotNull(document.StyleRepository.GetValueOrNull("Note"));
            Table table = document.EnumerateChildrenOfType<Table>().Single();
            Assert.Equal(new[] { "A", "B" }, table.Rows.First.Cells.Select(c => string.Concat(c.EnumerateChildrenOfType<Span>().Select(s => s.Text))));

            string html = provider.Export(document);
            Assert.Contains("Hello", html);
            Assert.Contains("<table", html);
            Assert.Contains("Note", html);

            RadDocument again = provider.Import(html);
            Assert.Equal(
                document.EnumerateChildrenOfType<Span>().Select(s => s.Text),
                again.EnumerateChildrenOfType<Span>().Select(s => s.Text));
            Assert.Equal("Note", again.EnumerateChildrenOfType<Paragraph>().First(p => p.EnumerateChildrenOfType<Span>().Any(s => s.Text == "Hello")).StyleName);
            Assert.Single(again.EnumerateChildrenOfType<Table>());
        }
    }
}
