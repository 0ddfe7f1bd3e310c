using System.Xml;

namespace Telerik.Windows.Documents.FormatProviders.Html.Export
{
    /// <summary>
    /// Writes the exported HTML as XHTML through an XmlWriter: tags, attributes of the tag just started, text and raw markup.
    /// </summary>
    internal class HtmlWriter
    {
        private const string XhtmlDocType = "-//W3C//DTD XHTML 1.0 Transitional//EN";
        private const string XhtmlSystemId = "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd";

        private readonly XmlWriter writer;

        public HtmlWriter(XmlWriter writer)
        {
            this.writer = writer;
        }

        /// <summary>
        /// Writes the XHTML document type.
        /// </summary>
        public void WriteStartDocument()
        {
            this.writer.WriteDocType("html", XhtmlDocType, XhtmlSystemId, null);
        }

        public HtmlWriter StartTag(string name)
        {
            this.writer.WriteStartElement(name);
            return this;
        }

        public HtmlWriter StartTag(string name, string namespaceUri)
        {
            this.writer.WriteStartElement(name, namespaceUri);
            return this;
        }

        /// <summary>
        /// Adds an attribute to the tag just started; must come before its content.
        /// </summary>
        public HtmlWriter AddAttribute(string name, string value)
        {
            this.writer.WriteAttributeString(name, value);
            return this;
        }

        /// <summary>
        /// Closes the innermost open tag, as &lt;tag /&gt; when it has no content.
        /// </summary>
        public void EndTag()
        {
            this.writer.WriteEndElement();
        }

        /// <summary>
        /// Closes the innermost open tag with a separate end tag even when it has no content, as elements such as
        /// td, a and style need.
        /// </summary>
        public void EndTagNoSelfClose()
        {
            this.writer.WriteFullEndElement();
        }

        /// <summary>
        /// Writes text, encoding the characters that markup gives a meaning.
        /// </summary>
        public void WriteValue(string value)
        {
            this.writer.WriteString(value);
        }

        /// <summary>
        /// Writes the text of a span so that it shows as typed: spaces that HTML would collapse (at the start,
        /// at the end and after another space) become non-breaking spaces.
        /// </summary>
        public void WriteSpanValue(string value)
        {
            int start = 0;
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == ' ' && (i == 0 || i == value.Length - 1 || value[i - 1] == ' '))
                {
                    if (i > start)
                    {
                        this.writer.WriteString(value.Substring(start, i - start));
                    }

                    this.writer.WriteRaw("&nbsp;");
                    start = i + 1;
                }
            }

            if (start < value.Length)
            {
                this.writer.WriteString(value.Substring(start));
            }
        }

        /// <summary>
        /// Writes markup as it is.
        /// </summary>
        public void WriteRawValue(string value)
        {
            this.writer.WriteRaw(value);
        }

        public void WriteComment(string text)
        {
            this.writer.WriteComment(text);
        }

        public void Flush()
        {
            this.writer.Flush();
        }
    }
}
