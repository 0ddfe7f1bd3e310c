namespace Telerik.Windows.Documents.FormatProviders.Html
{
    using System.Collections.Generic;
    using System.Text;
    using Parsing;
    using Parsing.Dom;

    /// <summary>
    /// Extends the functionalities of the <see cref="INode"/>.
    /// </summary>
    internal static class INodeExtensions
    {
        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="node">element the node.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns>Attribute value.</returns>
        public static string GetAttributeValue(this INode node, string attributeName)
        {
            // Returns null when the attribute is absent, not an empty string.
            INode item = node.Attributes.GetNamedItem(attributeName);

            if (item != null)
            {
                return item.NodeValue;
            }

            return null;
        }

        /// <summary>
        /// Gets the children of the specified node.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <returns>Children.</returns>
        public static IEnumerable<INode> Children(this INode node)
        {
            return Children(node.ChildNodes);
        }

        /// <summary>
        /// Gets the children of the specified list.
        /// </summary>
        /// <param name="list">List.</param>
        /// <returns>Children.</returns>
        public static IEnumerable<INode> Children(this INodeList list)
        {
            // Reads the length on each step, so nodes added during iteration are also yielded.
            for (int i = 0; i < list.Length; i++)
            {
                yield return list.Item(i);
            }
        }

        /// <summary>
        /// Writes node to string builder.
        /// </summary>
        public static void ToString(this INode node, StringBuilder sb)
        {
            // Node types other than text and element, such as comments, write nothing.
            if (node.NodeType == NodeType.TEXT_NODE)
            {
                HtmlHelper.HtmlEncode(node.NodeValue, sb);
            }
            else if (node.NodeType == NodeType.ELEMENT_NODE)
            {
                // The opening tag name is written unencoded while the closing name is encoded;
                // both match only when the name has no characters needing encoding.
                sb.Append("<" + node.NodeName);

                for (int j = 0; j < node.Attributes.Length; j++)
                {
                    // The cast assumes every attribute item is a DomAttrImpl; any other type
                    // throws InvalidCastException.
                    DomAttrImpl attr = (DomAttrImpl)node.Attributes.Item(j);

                    sb.Append(" ");
                    HtmlHelper.HtmlEncode(attr.Name, sb);
                    sb.Append("=\"");
                    HtmlHelper.HtmlEncode(attr.NodeValue, sb);
                    sb.Append("\"");
                }

                // Every element gets an explicit closing tag, including void elements, for example
                // a br node becomes a br open and close pair.
                sb.Append(">");

                foreach (INode child in node.Children())
                {
                    child.ToString(sb);
                }

                sb.Append("</");
                HtmlHelper.HtmlEncode(node.NodeName, sb);
                sb.Append(">");
            }
        }
    }
}
