using System.Collections.Generic;

namespace Telerik.Windows.Documents.FormatProviders.Html.Parsing.Dom
{
    /// <summary>
    /// The document node at the root of a parsed page.
    /// </summary>
    public class DomDocumentImpl : DomNodeImpl, IDocument
    {
        public DomDocumentImpl()
            : base(NodeType.DOCUMENT_NODE, "#document", null)
        {
        }

        public INodeList GetElementsByTagName(string tagName)
        {
            List<INode> result = new List<INode>();
            this.CollectElements(tagName, result);
            return new DomNodeListImpl(result);
        }
    }
}
