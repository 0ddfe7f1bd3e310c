namespace Telerik.Windows.Documents.FormatProviders.Html.Parsing.Dom
{
    /// <summary>
    /// An attribute of an element.
    /// </summary>
    public class DomAttrImpl : DomNodeImpl
    {
        public DomAttrImpl(string name, string value)
            : base(NodeType.ATTRIBUTE_NODE, name, value)
        {
        }

        public string Name
        {
            get { return this.NodeName; }
        }

        public string Value
        {
            get { return this.NodeValue; }
        }
    }
}
