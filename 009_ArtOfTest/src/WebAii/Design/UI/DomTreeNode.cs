using System.Collections.ObjectModel;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// A row of the DOM explorer's tree: an element of the page or application, the row it hangs under and the
    /// rows under it. The header is the element's markup as parsed (its presentation when it has none); the id
    /// is the element's unique hash code, which the explorer finds a row by.
    /// </summary>
    public class DomTreeNode
    {
        readonly ObservableCollection<DomTreeNode> _items = new ObservableCollection<DomTreeNode>();

        public DomTreeNode(ITargetElement element, DomTreeNode parent)
            : this(element, parent, false)
        {
        }

        /// <summary>
        /// isLeaf: the row is listed without the rows of its children (the by-tag-name view lists every element
        /// flat under its tag's group).
        /// </summary>
        public DomTreeNode(ITargetElement element, DomTreeNode parent, bool isLeaf)
        {
            Element = element;
            ParentNode = parent;
            IsLeaf = isLeaf;
            if (element != null)
            {
                Header = element.ParsedElement != null ? element.ParsedElement.ToString() : element.GetStringPresentation();
                UniqueId = element.GetUniqueHashCode().ToString();
            }
        }

        public ITargetElement Element { get; private set; }

        public DomTreeNode ParentNode { get; set; }

        public ObservableCollection<DomTreeNode> Items
        {
            get { return _items; }
        }

        public string Header { get; set; }

        public string UniqueId { get; private set; }

        public bool IsLeaf { get; private set; }
    }
}
