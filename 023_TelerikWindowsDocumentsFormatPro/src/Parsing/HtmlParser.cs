using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Telerik.Windows.Documents.FormatProviders.Html.Parsing.Dom;

namespace Telerik.Windows.Documents.FormatProviders.Html.Parsing
{
    /// <summary>
    /// Reads HTML, well-formed or not, into a DOM tree as browsers do: the document always holds an html
    /// element with a head and a body, elements that belong in the head go there, void elements take no
    /// children, a paragraph, list item, definition term or description, option, row, cell or table section
    /// is closed by the start of the next one, and stray end tags are skipped. Tag and attribute names are
    /// lower-cased and character references are decoded.
    /// </summary>
    public class HtmlParser
    {
        private static readonly HashSet<string> VoidElements = new HashSet<string>(StringComparer.Ordinal)
        {
            "area", "base", "br", "col", "embed", "hr", "img", "input", "link", "meta", "param", "source", "track", "wbr"
        };

        private static readonly HashSet<string> RawTextElements = new HashSet<string>(StringComparer.Ordinal)
        {
            "script", "style", "textarea", "title"
        };

        private static readonly HashSet<string> HeadElements = new HashSet<string>(StringComparer.Ordinal)
        {
            "base", "link", "meta", "script", "style", "title"
        };

        private static readonly HashSet<string> ClosesParagraph = new HashSet<string>(StringComparer.Ordinal)
        {
            "address", "blockquote", "div", "dl", "fieldset", "form", "h1", "h2", "h3", "h4", "h5", "h6",
            "hr", "li", "ol", "p", "pre", "table", "ul"
        };

        // Text that is only white space is not content inside these elements.
        private static readonly HashSet<string> NoTextElements = new HashSet<string>(StringComparer.Ordinal)
        {
            "html", "head", "table", "thead", "tbody", "tfoot", "tr", "ul", "ol", "colgroup"
        };

        private string text;
        private int position;
        private HtmlParserMessageCollection messages;
        private DomDocumentImpl document;
        private DomNodeImpl html;
        private DomNodeImpl head;
        private DomNodeImpl body;
        private bool inBody;
        private List<DomNodeImpl> openElements;

        public HtmlParser()
        {
            this.Options = new HtmlParserOptions();
        }

        public HtmlParserOptions Options { get; private set; }

        public IDocument ParseDom(Stream input, HtmlParserMessageCollection messages)
        {
            using (StreamReader reader = new StreamReader(input, this.GetEncoding(), true))
            {
                return this.ParseDom(reader.ReadToEnd(), messages);
            }
        }

        public IDocument ParseDom(string html, HtmlParserMessageCollection messages)
        {
            this.text = html ?? string.Empty;
            this.position = 0;
            this.messages = messages ?? new HtmlParserMessageCollection();
            this.document = new DomDocumentImpl();
            this.html = new DomNodeImpl(NodeType.ELEMENT_NODE, "html", null);
            this.head = new DomNodeImpl(NodeType.ELEMENT_NODE, "head", null);
            this.body = new DomNodeImpl(NodeType.ELEMENT_NODE, "body", null);
            this.document.AppendChild(this.html);
            this.html.AppendChild(this.head);
            this.html.AppendChild(this.body);
            this.inBody = false;
            this.openElements = new List<DomNodeImpl>();

            while (this.position < this.text.Length)
            {
                if (this.text[this.position] == '<' && this.position + 1 < this.text.Length)
                {
                    char next = this.text[this.position + 1];
                    if (next == '!')
                    {
                        this.ReadDeclarationOrComment();
                        continue;
                    }

                    if (next == '?')
                    {
                        this.ReadProcessingInstruction();
                        continue;
                    }

                    if (next == '/')
                    {
                        this.ReadEndTag();
                        continue;
                    }

                    if (char.IsLetter(next))
                    {
                        this.ReadStartTag();
                        continue;
                    }
                }

                this.ReadText();
            }

            return this.document;
        }

        private Encoding GetEncoding()
        {
            switch (this.Options.CharEncoding)
            {
                case CharEncoding.Unicode:
                    return Encoding.Unicode;
                case CharEncoding.ASCII:
                    return Encoding.ASCII;
                default:
                    return new UTF8Encoding(false);
            }
        }

        private DomNodeImpl CurrentNode
        {
            get
            {
                if (this.openElements.Count > 0)
                {
                    return this.openElements[this.openElements.Count - 1];
                }

                return this.inBody ? this.body : this.head;
            }
        }

        private void ReadText()
        {
            int start = this.position;
            int end = this.text.IndexOf('<', this.position + 1);
            if (end < 0)
            {
                end = this.text.Length;
            }

            this.position = end;
            this.AddText(WebUtility.HtmlDecode(this.text.Substring(start, end - start)));
        }

        private void AddText(string value)
        {
            bool whiteSpaceOnly = value.Trim().Length == 0;
            if (whiteSpaceOnly && (!this.inBody && this.openElements.Count == 0 || NoTextElements.Contains(this.CurrentNode.NodeName)))
            {
                return;
            }

            if (!whiteSpaceOnly && !this.inBody && this.openElements.Count == 0)
            {
                this.inBody = true;
            }

            DomNodeImpl current = this.CurrentNode;
            DomNodeImpl last = current.ChildNodes.Length > 0 ? current.LastChild : null;
            if (last != null && last.NodeType == NodeType.TEXT_NODE)
            {
                last.NodeValue += value;
            }
            else
            {
                current.AppendChild(new DomNodeImpl(NodeType.TEXT_NODE, "#text", value));
            }
        }

        private void ReadDeclarationOrComment()
        {
            if (string.CompareOrdinal(this.text, this.position, "<!--", 0, 4) == 0)
            {
                int end = this.text.IndexOf("-->", this.position + 4, StringComparison.Ordinal);
                string content;
                if (end < 0)
                {
                    this.messages.Add(new HtmlParserMessage(this.position, "Comment not closed."));
                    content = this.text.Substring(this.position + 4);
                    this.position = this.text.Length;
                }
                else
                {
                    content = this.text.Substring(this.position + 4, end - this.position - 4);
                    this.position = end + 3;
                }

                this.CurrentNode.AppendChild(new DomNodeImpl(NodeType.COMMENT_NODE, "#comment", content));
                return;
            }

            // <!DOCTYPE ...> and other declarations carry no content.
            int close = this.text.IndexOf('>', this.position);
            this.position = close < 0 ? this.text.Length : close + 1;
        }

        private void ReadProcessingInstruction()
        {
            int close = this.text.IndexOf('>', this.position);
            int end = close < 0 ? this.text.Length : close;
            string content = this.text.Substring(this.position + 2, end - this.position - 2).TrimEnd('?').Trim();
            this.position = close < 0 ? this.text.Length : close + 1;

            int space = content.IndexOfAny(new[] { ' ', '\t', '\r', '\n' });
            string target = space < 0 ? content : content.Substring(0, space);
            string data = space < 0 ? string.Empty : content.Substring(space + 1).Trim();
            this.CurrentNode.AppendChild(new DomNodeImpl(NodeType.PROCESSING_INSTRUCTION_NODE, target, data));
        }

        private string ReadName()
        {
            int start = this.position;
            while (this.position < this.text.Length)
            {
                char c = this.text[this.position];
                if (char.IsWhiteSpace(c) || c == '>' || c == '/' || c == '=')
                {
                    break;
                }

                this.position++;
            }

            return this.text.Substring(start, this.position - start).ToLowerInvariant();
        }

        private void SkipWhiteSpace()
        {
            while (this.position < this.text.Length && char.IsWhiteSpace(this.text[this.position]))
            {
                this.position++;
            }
        }

        private void ReadEndTag()
        {
            int tagStart = this.position;
            this.position += 2;
            string name = this.ReadName();
            int close = this.text.IndexOf('>', this.position);
            this.position = close < 0 ? this.text.Length : close + 1;

            if (name.Length == 0)
            {
                return;
            }

            if (name == "head")
            {
                this.inBody = true;
                return;
            }

            if (name == "html" || name == "body")
            {
                return;
            }

            for (int i = this.openElements.Count - 1; i >= 0; i--)
            {
                if (this.openElements[i].NodeName == name)
                {
                    this.openElements.RemoveRange(i, this.openElements.Count - i);
                    return;
                }
            }

            this.messages.Add(new HtmlParserMessage(tagStart, "End tag </" + name + "> without a start tag was skipped."));
        }

        private void ReadStartTag()
        {
            this.position++;
            string name = this.ReadName();
            List<KeyValuePair<string, string>> attributes = new List<KeyValuePair<string, string>>();
            bool selfClosing = false;

            while (this.position < this.text.Length)
            {
                this.SkipWhiteSpace();
                if (this.position >= this.text.Length)
                {
                    break;
                }

                char c = this.text[this.position];
                if (c == '>')
                {
                    this.position++;
                    break;
                }

                if (c == '/')
                {
                    selfClosing = true;
                    this.position++;
                    continue;
                }

                string attributeName = this.ReadName();
                if (attributeName.Length == 0)
                {
                    // A stray '=' or the like: skip it.
                    this.position++;
                    continue;
                }

                selfClosing = false;
                this.SkipWhiteSpace();
                string value = string.Empty;
                if (this.position < this.text.Length && this.text[this.position] == '=')
                {
                    this.position++;
                    this.SkipWhiteSpace();
                    value = this.ReadAttributeValue();
                }

                attributes.Add(new KeyValuePair<string, string>(attributeName, WebUtility.HtmlDecode(value)));
            }

            DomNodeImpl element = this.OpenElement(name, attributes);
            if (element == null)
            {
                return;
            }

            if (RawTextElements.Contains(name))
            {
                int end = this.text.IndexOf("</" + name, this.position, StringComparison.OrdinalIgnoreCase);
                if (end < 0)
                {
                    end = this.text.Length;
                }

                string content = this.text.Substring(this.position, end - this.position);
                if (content.Length > 0)
                {
                    element.AppendChild(new DomNodeImpl(NodeType.TEXT_NODE, "#text", name == "textarea" || name == "title" ? WebUtility.HtmlDecode(content) : content));
                }

                this.position = end;
                this.openElements.Remove(element);
                if (end < this.text.Length)
                {
                    int close = this.text.IndexOf('>', end);
                    this.position = close < 0 ? this.text.Length : close + 1;
                }

                return;
            }

            if (selfClosing || VoidElements.Contains(name))
            {
                this.openElements.Remove(element);
            }
        }

        private string ReadAttributeValue()
        {
            if (this.position >= this.text.Length)
            {
                return string.Empty;
            }

            char quote = this.text[this.position];
            if (quote == '"' || quote == '\'')
            {
                int end = this.text.IndexOf(quote, this.position + 1);
                if (end < 0)
                {
                    end = this.text.Length;
                }

                string value = this.text.Substring(this.position + 1, end - this.position - 1);
                this.position = Math.Min(this.text.Length, end + 1);
                return value;
            }

            int start = this.position;
            while (this.position < this.text.Length && !char.IsWhiteSpace(this.text[this.position]) && this.text[this.position] != '>')
            {
                this.position++;
            }

            return this.text.Substring(start, this.position - start);
        }

        private DomNodeImpl OpenElement(string name, List<KeyValuePair<string, string>> attributes)
        {
            if (name == "html" || name == "body" || name == "head")
            {
                DomNodeImpl existing = name == "html" ? this.html : name == "body" ? this.body : this.head;
                foreach (KeyValuePair<string, string> attribute in attributes)
                {
                    existing.SetAttribute(attribute.Key, attribute.Value);
                }

                if (name == "body")
                {
                    this.inBody = true;
                }

                return null;
            }

            if (!this.inBody && this.openElements.Count == 0 && !HeadElements.Contains(name))
            {
                this.inBody = true;
            }

            this.CloseImpliedElements(name);

            DomNodeImpl element = new DomNodeImpl(NodeType.ELEMENT_NODE, name, null);
            foreach (KeyValuePair<string, string> attribute in attributes)
            {
                element.SetAttribute(attribute.Key, attribute.Value);
            }

            this.CurrentNode.AppendChild(element);
            this.openElements.Add(element);
            return element;
        }

        private void CloseImpliedElements(string name)
        {
            if (ClosesParagraph.Contains(name))
            {
                this.CloseUpTo("p", "table", "td", "th", "li", "div", "blockquote");
            }

            if (name == "li")
            {
                this.CloseUpTo("li", "ul", "ol");
            }
            else if (name == "td" || name == "th")
            {
                this.CloseUpTo("td", "tr", "table");
                this.CloseUpTo("th", "tr", "table");
            }
            else if (name == "tr")
            {
                this.CloseUpTo("tr", "table");
            }
            else if (name == "thead" || name == "tbody" || name == "tfoot")
            {
                this.CloseUpTo("tr", "table");
                this.CloseUpTo("thead", "table");
                this.CloseUpTo("tbody", "table");
                this.CloseUpTo("tfoot", "table");
            }
            else if (name == "dd" || name == "dt")
            {
                this.CloseUpTo("dd", "dl");
                this.CloseUpTo("dt", "dl");
            }
            else if (name == "option")
            {
                this.CloseUpTo("option", "select");
            }
        }

        // Closes the innermost open element named 'name' and everything inside it, unless one of the
        // boundary elements is open inside it.
        private void CloseUpTo(string name, params string[] boundaries)
        {
            for (int i = this.openElements.Count - 1; i >= 0; i--)
            {
                string openName = this.openElements[i].NodeName;
                if (openName == name)
                {
                    this.openElements.RemoveRange(i, this.openElements.Count - i);
                    return;
                }

                if (Array.IndexOf(boundaries, openName) >= 0)
                {
                    return;
                }
            }
        }
    }
}
