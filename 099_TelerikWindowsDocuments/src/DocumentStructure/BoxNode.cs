using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.DocumentStructure
{
    /// <summary>
    /// The node that a layout box holds in the flat box list of a <see cref="DocumentStructureCollection"/>.
    /// A leaf box has one such node; a container box has a <see cref="BoxStartNode"/> and a
    /// <see cref="BoxEndNode"/> with its children between them.
    /// </summary>
    public class BoxNode : RadLinkedListNode<LayoutBox>
    {
        public BoxNode(LayoutBox box)
            : base(box)
        {
        }
    }

    /// <summary>
    /// Opens the range of a container box; <see cref="End"/> closes it.
    /// </summary>
    public class BoxStartNode : BoxNode
    {
        public BoxStartNode(LayoutBox box)
            : base(box)
        {
        }

        public BoxEndNode End { get; set; }
    }

    /// <summary>
    /// Closes the range of a container box that <see cref="Start"/> opens.
    /// </summary>
    public class BoxEndNode : BoxNode
    {
        public BoxEndNode(LayoutBox box)
            : base(box)
        {
        }

        public BoxStartNode Start { get; set; }
    }
}
