using System.Collections.Generic;

namespace Telerik.Windows.Documents.FormatProviders.Html.Parsing.Dom
{
    public class DomNodeListImpl : INodeList
    {
        private readonly List<INode> nodes;

        public DomNodeListImpl()
            : this(new List<INode>())
        {
        }

        internal DomNodeListImpl(List<INode> nodes)
        {
            this.nodes = nodes;
        }

        public int Length
        {
            get { return this.nodes.Count; }
        }

        public INode Item(int index)
        {
            return index >= 0 && index < this.nodes.Count ? this.nodes[index] : null;
        }

        internal void Add(INode node)
        {
            this.nodes.Add(node);
        }
    }
}
