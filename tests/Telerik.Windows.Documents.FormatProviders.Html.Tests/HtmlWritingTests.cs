using System.IO;
using System.Text;
using System.Xml;
using Telerik.Windows.Documents.FormatProviders.Html.Export;
using Xunit;

namespace Telerik.Windows.Documents.FormatProviders.Html.Tests
{
    public class HtmlWritingTests
    {
        private static string WriteFragment(System.Action<HtmlWriter> write)
        {
            StringWriter output = new StringWriter();
            XmlWriterSettings settings = new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment, OmitXmlDeclaration = true };
            using (XmlWriter xmlWriter = XmlWriter.Create(output, settings))
            {
                write(new HtmlWriter(xmlWriter));
                xmlWriter.Flush();
            }

            return output.ToString();
        }

        [Fact]
        public void TagsAttributesAndTextAreWrittenAsXhtml()
        {
            string html = WriteFragment(w =>
            {
                w.StartTag("p").AddAttribute("class", "a&b");
                w.WriteValue("x < y");
                w.StartTag("br").EndTag();
                w.StartTag("span");
                w.WriteRawValue("&nbsp;");
                w.EndTag();
                w.StartTag("a");
                w.EndTagNoSelfClose();
                w.EndTag();
            });

            Assert.Equal("<p class=\"a&amp;b\">x &lt; y<br /><span>&nbsp;</span><a></a></p>", html);
        }

        [Theory]
        [InlineData("a b", "a b")]
        [InlineData("a   b", "a &nbsp;&nbsp;b")]
        [InlineData(" a ", "&nbsp;a&nbsp;")]
        [InlineData("<x>", "&lt;x&gt;")]
        public void SpanTextKeepsItsSpaces(string text, string written)
        {
            Assert.Equal(written, WriteFragment(w => w.WriteSpanValue(text)));
        }
    }
}
