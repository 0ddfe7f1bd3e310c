/*
 * Tree node whose header shows a tag name, used to group child elements.
 */
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.UI
{
    internal class TagNameGroupNode : DomTreeNode
    {


        public TagNameGroupNode(string tagName, ITargetElement target, DomTreeNode parent) : base(target, parent)
        {
            Header = tagName;
        }

    }
}
