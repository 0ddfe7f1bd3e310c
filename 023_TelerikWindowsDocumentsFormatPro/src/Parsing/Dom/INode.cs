namespace Telerik.Windows.Documents.FormatProviders.Html.Parsing.Dom
{
    /// <summary>
    /// A node of the parsed HTML tree.
    /// </summary>
    public interface INode
    {
        /// <summary>
        /// The lower-case tag name of an element, the attribute name of an attribute, "#text", "#comment" or "#document".
        /// </summary>
        string NodeName { get; }

        /// <summary>
        /// The text of a text or comment node, the value of an attribute; null for elements.
        /// </summary>
        string NodeValue { get; }

        NodeType NodeType { get; }

        INode ParentNode { get; }

        INodeList ChildNodes { get; }

        INode FirstChild { get; }

        INamedNodeMap Attributes { get; }

        bool HasAttributes();
    }
}
