namespace Telerik.Windows.Documents.FormatProviders.Html.Parsing.Dom
{
    /// <summary>
    /// An ordered list of nodes.
    /// </summary>
    public interface INodeList
    {
        int Length { get; }

        /// <summary>
        /// The node at the index, or null past the end.
        /// </summary>
        INode Item(int index);
    }
}
