/*
 * Lists a page's frames under a "Frames" node, giving each frame a node of its own with an element
 * list and a Regions child.
 */
namespace ArtOfTest.WebAii.Design.UI.ElementExplorer
{
    using System.Windows.Forms;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.EventArguments;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.ProjectModel.Elements;

    internal class FramesNode : BaseCollectionTreeNode<FrameInfo, FrameElements>
    {
        public FramesNode(FrameElementsCollection frames)
            : base(frames, "Frames")
        {
            ElementsExplorer.StyleNode(this, ElementTreeNodeType.FramesCollection);
            PopulateNode();
        }

        public override void AddItem(FrameElements item)
        {
            BaseExplorerTreeNode<FrameInfo> newNode =
                new BaseExplorerTreeNode<FrameInfo>(item, 
                    ElementTreeNodeType.Frame, 
                    item.FrameInfo.ToString());

            this.Nodes.Add(newNode);

            // The Regions node is registered as dynamic so it appears and disappears with its
            // regions, but it is attached now only if the frame already has regions.
            RegionsNode regionsNode = new RegionsNode(item.RegionElements);
            newNode.AddDynamicNode(regionsNode);

            if (item.RegionElements.Count > 0)
                newNode.Nodes.Add(regionsNode);
        }
    }
}
