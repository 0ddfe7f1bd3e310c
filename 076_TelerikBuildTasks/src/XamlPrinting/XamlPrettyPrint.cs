/*
 * Writes an XDocument or XElement tree to Writer as indented XAML text. Print recurses through the
 * tree, adding IndentSymbol per nesting level. An element whose only child is a text node stays on
 * one line, and a comment gets a blank line before it. Any other node is written as its ToString
 * on its own line. Attributes stay on the element's line unless they are long and numerous, in
 * which case each goes on its own line two steps deeper. Writer must be set before Print is
 * called.
 */
namespace Telerik.BuildTasks.XamlPrinting
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    public sealed class XamlPrettyPrint
    {
        /// <summary>
        /// Defaults give four-space indentation, a single space between attributes and CRLF line
        /// endings; all three can be changed before printing.
        /// </summary>
        public XamlPrettyPrint()
        {
            this.IndentSymbol = "    ";
            this.EmptySpaceSymbol = " ";
            this.NewLineSymbol = "\r\n";
        }

        public string IndentSymbol
        {
            get;
            set;
        }

        public string NewLineSymbol
        {
            get;
            set;
        }

        public string EmptySpaceSymbol
        {
            get;
            set;
        }

        public TextWriter Writer
        {
            get;
            set;
        }

        public void Print(XObject document)
        {
            this.Print(document, string.Empty);
        }

        private void Print(XObject xObject, string indent)
        {
            // For a document only its child nodes are printed; the XML declaration is not one of
            // them, so it is never written.
            var document = xObject as XDocument;
            if (document != null)
            {
                this.PrintNodes(document, indent);
            }
            else
            {
                var element = xObject as XElement;
                if (element != null)
                {
                    // Elements in the in-scope default namespace are written without a prefix;
                    // others get the prefix in scope for their namespace, so an element whose
                    // namespace is bound to x prints as x:Name.
                    var nodeName = element.Name.Namespace == element.GetDefaultNamespace()
                        ? element.Name.LocalName : element.GetPrefixOfNamespace(element.Name.Namespace) + ":" + element.Name.LocalName;

                    if (element.IsEmpty)
                    {
                        this.Writer.Write(indent);
                        this.Writer.Write("<");
                        this.Writer.Write(nodeName);
                        this.PrintAttributes(element, indent);
                        this.Writer.Write("/>");
                        this.Writer.Write(this.NewLineSymbol);
                    }
                    else
                    {
                        this.Writer.Write(indent);
                        this.Writer.Write("<");
                        this.Writer.Write(nodeName);
                        this.PrintAttributes(element, indent);
                        this.Writer.Write(">");

                        // A lone text child is written inline, as in <TextBlock>Hi</TextBlock>;
                        // anything else goes on the following lines one level deeper, and the
                        // closing tag is indented to match the opening one.
                        var oneTextNode = element.Nodes().Count() == 1 && element.Nodes().First() as XText != null;
                        if (oneTextNode)
                        {
                            this.Writer.Write(element.Nodes().First());
                        }
                        else
                        {
                            this.Writer.Write(this.NewLineSymbol);
                            this.PrintNodes(element, indent + this.IndentSymbol);
                            this.Writer.Write(indent);
                        }

                        this.Writer.Write("</");
                        this.Writer.Write(nodeName);
                        this.Writer.Write(">");
                        this.Writer.Write(this.NewLineSymbol);
                    }
                }
                else
                {
                    var comment = xObject as XComment;
                    if (comment != null)
                    {
                        // Comments are set off by an empty line before them.
                        this.Writer.Write(this.NewLineSymbol);
                        this.Writer.Write(indent);
                        this.Writer.Write(comment);
                        this.Writer.Write(this.NewLineSymbol);
                    }
                    else
                    {
                        // Text, CDATA and processing instructions among mixed content end up here,
                        // and each takes a line of its own.
                        this.Writer.Write(indent);
                        this.Writer.Write(xObject);
                        this.Writer.Write(this.NewLineSymbol);
                    }
                }
            }
        }

        private void PrintAttributes(XElement element, string indent)
        {
            // Splitting needs both conditions: the attributes' text must total over 160
            // characters, and there must be more than three attributes or a namespace declaration.
            // Four attributes of 45 characters (180) split; two of 100 characters split only if
            // one is an xmlns declaration.
            var printAllAttributesOnNewLines = 
                element.Attributes().Aggregate(0, (l, a) => l + a.ToString().Length) > 160
                && (element.Attributes().Skip(3).Any() || element.Attributes().Any(att => att.Name == "xmlns" || att.Name.Namespace == PreprocessorNames.Xmlns));

            if (printAllAttributesOnNewLines)
            {
                this.PrintAttributesOnMultipleLines(element, indent);
            }
            else
            {
                this.PrintAttributesOnSingleLine(element);
            }
        }

        private void PrintAttributesOnSingleLine(XElement element)
        {
            foreach (var attribute in element.Attributes())
            {
                this.Writer.Write(this.EmptySpaceSymbol);
                this.Writer.Write(attribute);
            }
        }

        private void PrintAttributesOnMultipleLines(XElement element, string indent)
        {
            var attributes = element.Attributes().GetEnumerator();
            if (attributes.MoveNext())
            {
                var attribute = attributes.Current;

                // Only a leading attribute in the XAML namespace, such as x:Key, stays on the
                // element's line; every other attribute starts a new line indented by indent plus
                // two IndentSymbols.
                if (attributes.Current.Name.Namespace == PreprocessorNames.XNamespace)
                {
                    this.Writer.Write(this.EmptySpaceSymbol);
                    this.Writer.Write(attribute);
                }
                else
                {
                    this.Writer.Write(this.NewLineSymbol);
                    this.Writer.Write(indent);
                    this.Writer.Write(this.IndentSymbol);
                    this.Writer.Write(this.IndentSymbol);
                    this.Writer.Write(attribute);
                }

                while (attributes.MoveNext())
                {
                    attribute = attributes.Current;
                    this.Writer.Write(this.NewLineSymbol);
                    this.Writer.Write(indent);
                    this.Writer.Write(this.IndentSymbol);
                    this.Writer.Write(this.IndentSymbol);
                    this.Writer.Write(attribute);
                }
            }
        }

        /// <summary>
        /// Children share the same indent; Print adds a level when it recurses into an element.
        /// </summary>
        private void PrintNodes(XContainer document, string indent)
        {
            foreach (var node in document.Nodes())
            {
                this.Print(node, indent);
            }
        }
    }
}
