/*
 * Lists the regions of a page or frame under a "Regions" node, with one node per region labelled
 * by its Region value.
 */
namespace ArtOfTest.WebAii.Design.UI.ElementExplorer
{
    using System.Windows.Forms;
    using ArtOfTest.WebAii.Design.EventArguments;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.ProjectModel.Elements;

    internal class RegionsNode : BaseCollectionTreeNode<string, RegionElements>
    {
        public RegionsNode(RegionElementsCollection regions)
            : base(regions, "Regions")
        {
            ElementsExplorer.StyleNode(this, ElementTreeNodeType.RegionsCollection);
            PopulateNode();
        }

        public override void AddItem(RegionElements item)
        {
            // Region nodes get only their Elements container, with no nested frames or regions
            // nodes.
            BaseExplorerTreeNode<string> newNode =
                new BaseExplorerTreeNode<string>(item, ElementTreeNodeType.Region, item.Region);
            this.Nodes.Add(newNode);
        }
    }
}
