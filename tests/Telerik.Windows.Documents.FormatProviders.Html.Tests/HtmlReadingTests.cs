using System.IO;
using System.Linq;
using System.Text;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Html.CSS;
using Telerik.Windows.Documents.FormatProviders.Html.Parsing;
using Telerik.Windows.Documents.FormatProviders.Html.Parsing.Dom;
using Xunit;

namespace Telerik.Windows.Documents.FormatProviders.Html.Tests
{
    // The HTML import reads a page as the importer does: the DOM from the parser, the body and the style
    // elements by tag name, the rules of each style element, its declarations as style class properties.
    public class HtmlReadingTests
    {
        private const string Fragment =
            "<style>p.note { color: #336699; font-size: 12pt !important } td { border: 1px solid black }</style>" +
            "<p class=\"note\">Hello &amp; welcome</p>" +
            "<table><tr><td>a<td>b</table>";

        private static IDocument Parse(string html, HtmlParserMessageCollection messages = null)
        {
            HtmlParser parser = new HtmlParser();
            parser.Options.CharEncoding = CharEncoding.UTF8;
            using (MemoryStream input = new MemoryStream(Encoding.UTF8.GetBytes(html)))
            {
                return parser.ParseDom(input, messages ?? new HtmlParserMessageCollection());
            }
        }

        private static string Write(INode node)
        {
            StringBuilder sb = new StringBuilder();
            node.ToString(sb);
            return sb.ToString();
        }

        [Fact]
        public void FragmentWithStyleParagraphAndTableIsReadAndWrittenBack()
        {
            IDocument dom = Parse(Fragment);

            INodeList body = dom.GetElementsByTagName("body");
            Assert.Equal(1, body.Length);
            Assert.Equal(
                "<body><p class=\"note\">Hello &amp; welcome</p><table><tr><td>a</td><td>b</td></tr></table></body>",
                Write(body.Item(0)));

            INodeList styles = dom.GetElementsByTagName("style");
            INode style = styles.Children().Single();
            Assert.Equal("head", style.ParentNode.NodeName);

            RuleSet[] ruleSets = Parser.ParseStyleNodeValue(style.FirstChild.NodeValue).ToArray();
            Assert.Equal(2, ruleSets.Length);
            SelectorPart part = ruleSets[0].Selectors.Single().SelectorParts.Single();
            Assert.Equal("p", part.ElementName);
            Assert.Equal("note", part.Class);
            Assert.Equal("note", body.Item(0).FirstChild.GetAttributeValue("class"));

            StyleClassPropertyParsedDeclaration[] declarations = ruleSets[0].Declarations
                .Select(d => new StyleClassPropertyParsedDeclaration(d)).ToArray();
            Assert.Equal(new[] { "color", "font-size" }, declarations.Select(d => d.Name));
            Assert.Equal(new[] { false, true }, declarations.Select(d => d.Important));
            Assert.Equal("#336699", declarations[0].PropertyValue.Value);
            Assert.Equal("12pt", declarations[1].NotParsedValueString);
        }

        [Fact]
        public void ParsedDeclarationExposesOneTermByIndex()
        {
            Declaration border = Parser.ParseDeclarations("border: 1px solid black").Single();

            StyleClassPropertyParsedDeclaration style = new StyleClassPropertyParsedDeclaration(border, 1);
            Assert.Equal("solid", style.PropertyValue.Value);
            Assert.Equal("1px solid black", style.NotParsedValueString);

            StyleClassPropertyParsedDeclaration width = new StyleClassPropertyParsedDeclaration(border, 0);
            EvaluatorPropertyValueParsed term = (EvaluatorPropertyValueParsed)width.PropertyValue;
            Assert.Equal("1", term.Value);
            Assert.Equal(Unit.PX, term.ParsedValue.Unit);

            // A replaced term is read back, but the unparsed text still comes from the CSS.
            style.PropertyValue = new EvaluatorPropertyValue("dotted");
            Assert.Equal("dotted", style.PropertyValue.Value);
            Assert.Equal("1px solid black", style.NotParsedValueString);
        }

        [Fact]
        public void ParsedDeclarationPastItsTermsReadsNullAndRefusesAValue()
        {
            Declaration color = Parser.ParseDeclarations("color: red").Single();
            StyleClassPropertyParsedDeclaration declaration = new StyleClassPropertyParsedDeclaration(color, 2);

            Assert.Null(declaration.PropertyValue);
            Assert.Throws<System.InvalidOperationException>(() => declaration.PropertyValue = new EvaluatorPropertyValue("blue"));
        }

        [Fact]
        public void DeclarationGivenByTheImporterHoldsOneValue()
        {
            StyleClassPropertyDeclaration declaration = new StyleClassPropertyDeclaration("color", System.Drawing.Color.Blue);

            Assert.Equal(System.Drawing.Color.Blue, declaration.NotParsedValueString);
            Assert.False(declaration.Important);
            declaration.SetImportant(true);
            Assert.True(declaration.Important);

            declaration.PropertyValue = new EvaluatorPropertyValue(System.Drawing.Color.Red);
            Assert.Equal(System.Drawing.Color.Red, declaration.NotParsedValueString);
        }

        [Fact]
        public void MissingAttributeIsNullAndEmptyOneIsEmpty()
        {
            INode image = Parse("<p><img src=a.png alt=\"\"></p>").GetElementsByTagName("img").Item(0);

            Assert.Equal("a.png", image.GetAttributeValue("src"));
            Assert.Equal(string.Empty, image.GetAttributeValue("alt"));
            Assert.Null(image.GetAttributeValue("title"));
            Assert.Equal(0, image.ChildNodes.Length);
        }

        [Theory]
        [InlineData("<ul><li>one<li>two</ul>", "<body><ul><li>one</li><li>two</li></ul></body>")]
        [InlineData("<p>one<p>two<div>three</div>", "<body><p>one</p><p>two</p><div>three</div></body>")]
        [InlineData("<p>one<li>two", "<body><p>one</p><li>two</li></body>")]
        [InlineData("<table><thead><tr><th>h<tbody><tr><td>b</table>", "<body><table><thead><tr><th>h</th></tr></thead><tbody><tr><td>b</td></tr></tbody></table></body>")]
        [InlineData("<dl><dt>t<dd>d<dt>u</dl>", "<body><dl><dt>t</dt><dd>d</dd><dt>u</dt></dl></body>")]
        [InlineData("<select><option>a<option>b</select>", "<body><select><option>a</option><option>b</option></select></body>")]
        [InlineData("<p>a<br/>b<br>c</p>", "<body><p>a<br></br>b<br></br>c</p></body>")]
        [InlineData("<P ALIGN=center>x</P>", "<body><p align=\"center\">x</p></body>")]
        [InlineData("<script>if (a < b) {}</script><p>x</p>", "<body><p>x</p></body>")]
        [InlineData("<!DOCTYPE html><html><head><title>t</title></head><body><!-- c --><b>x</b></body></html>", "<body><b>x</b></body>")]
        public void MarkupIsMendedAsBrowsersDo(string html, string body)
        {
            Assert.Equal(body, Write(Parse(html).GetElementsByTagName("body").Item(0)));
        }

        [Fact]
        public void StrayEndTagIsSkippedWithAMessage()
        {
            HtmlParserMessageCollection messages = new HtmlParserMessageCollection();
            IDocument dom = Parse("<p>a</span>b</p>", messages);

            Assert.Equal("<body><p>ab</p></body>", Write(dom.GetElementsByTagName("body").Item(0)));
            Assert.Contains("</span>", messages.Single().Text);
        }

        [Fact]
        public void CommentsAndProcessingInstructionsAreNodesThatWriteNothing()
        {
            INode p = Parse("<p><?php echo 1 ?>a<!-- note -->b</p>").GetElementsByTagName("p").Item(0);

            NodeType[] kinds = p.Children().Select(n => n.NodeType).ToArray();
            Assert.Equal(new[] { NodeType.PROCESSING_INSTRUCTION_NODE, NodeType.TEXT_NODE, NodeType.COMMENT_NODE, NodeType.TEXT_NODE }, kinds);
            Assert.Equal("<p>ab</p>", Write(p));
        }
    }
}
