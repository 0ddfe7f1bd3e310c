using System.Linq;
using ArtOfTest.Common.Design.EventArguments;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.TestStudio.BaseUI.Common;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// The kind of a light element node: an element (it has a descriptor that tests share), or a collection that
    /// groups elements (the root, pages, frames, applications, windows).
    /// </summary>
    public enum ElementType
    {
        Element,
        Collection
    }

    /// <summary>
    /// The elements provider's (and the elements explorer's) light view of a node of the project's elements tree:
    /// the node, its kind and the light nodes of its children, kept in step as children join and leave the node.
    /// </summary>
    public class LightElementNode
    {
        public LightElementNode(ElementNode node)
        {
            Node = node;
            Children = new ObservableList<LightElementNode>();
            foreach (ElementNode child in node.Children)
            {
                Children.Add(new LightElementNode(child));
            }

            node.Children.NodeAdded += OnNodeAdded;
            node.Children.NodeRemoved += OnNodeRemoved;
        }

        public ElementNode Node { get; private set; }

        public ElementType NodeType
        {
            get { return Node.AssociatedDescriptor == null ? ElementType.Collection : ElementType.Element; }
        }

        public ObservableList<LightElementNode> Children { get; private set; }

        private void OnNodeAdded(object sender, ElementNodeEventArgs e)
        {
            int index = 0;
            while (index < Node.Children.Count && Node.Children[index] != e.Node)
                index++;

            LightElementNode lightNode = new LightElementNode(e.Node);
            if (index < Children.Count)
                Children.Insert(index, lightNode);
            else
                Children.Add(lightNode);
        }

        private void OnNodeRemoved(object sender, ElementNodeEventArgs e)
        {
            LightElementNode lightNode = Children.FirstOrDefault(c => c.Node == e.Node);
            if (lightNode != null)
                Children.Remove(lightNode);
        }
    }
}
