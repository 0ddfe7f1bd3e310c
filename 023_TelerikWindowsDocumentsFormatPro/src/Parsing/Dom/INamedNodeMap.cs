namespace Telerik.Windows.Documents.FormatProviders.Html.Parsing.Dom
{
    /// <summary>
    /// The attributes of an element, in document order and by name.
    /// </summary>
    public interface INamedNodeMap : INodeList
    {
        /// <summary>
        /// The attribute of that name (case-insensitive), or null.
        /// </summary>
        INode GetNamedItem(string name);
    }
}
