using System.Collections.Generic;

namespace Telerik.Windows.Documents.FormatProviders.Html.Parsing.Dom
{
    /// <summary>
    /// A node of the tree that the HTML parser builds: elements, text, comments and the document itself.
    /// </summary>
    public class DomNodeImpl : INode
    {
        private readonly DomNodeListImpl childNodes = new DomNodeListImpl();
        private readonly DomNamedNodeMapImpl attributes = new DomNamedNodeMapImpl();

        public DomNodeImpl(NodeType nodeType, string nodeName, string nodeValue)
        {
            this.NodeType = nodeType;
            this.NodeName = nodeName;
            this.NodeValue = nodeValue;
        }

        public string NodeName { get; private set; }

        public string NodeValue { get; internal set; }

        public NodeType NodeType { get; private set; }

        public INode ParentNode { get; private set; }

        public INodeList ChildNodes
        {
            get { return this.childNodes; }
        }

        public INode FirstChild
        {
            get { return this.childNodes.Item(0); }
        }

        public INamedNodeMap Attributes
        {
            get { return this.attributes; }
        }

        public bool HasAttributes()
        {
            return this.attributes.Length > 0;
        }

        internal DomNodeImpl LastChild
        {
            get { return (DomNodeImpl)this.childNodes.Item(this.childNodes.Length - 1); }
        }

        internal void AppendChild(DomNodeImpl child)
        {
            child.ParentNode = this;
            this.childNodes.Add(child);
        }

        internal void SetAttribute(string name, string value)
        {
            if (this.attributes.GetNamedItem(name) == null)
            {
                this.attributes.Add(new DomAttrImpl(name, value));
            }
        }

        internal void CollectElements(string tagName, List<INode> result)
        {
            for (int i = 0; i < this.childNodes.Length; i++)
            {
                DomNodeImpl child = (DomNodeImpl)this.childNodes.Item(i);
                if (child.NodeType == NodeType.ELEMENT_NODE && string.Equals(child.NodeName, tagName, System.StringComparison.OrdinalIgnoreCase))
                {
                    result.Add(child);
                }

                child.CollectElements(tagName, result);
            }
        }

        public override string ToString()
        {
            return this.NodeName;
        }
    }
}
