namespace Telerik.Windows.Documents.FormatProviders.Html.Parsing.Dom
{
    /// <summary>
    /// The root of a parsed HTML tree.
    /// </summary>
    public interface IDocument : INode
    {
        /// <summary>
        /// All elements of that tag name in document order.
        /// </summary>
        INodeList GetElementsByTagName(string tagName);
    }
}
