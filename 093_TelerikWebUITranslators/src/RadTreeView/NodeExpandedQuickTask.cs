/*
 * Offers a quick verification of whether a tree node is expanded. Initialize captures the node's
 * Expanded flag and Text and returns HasChildren, so leaf nodes get no such task. GetTask builds a
 * node state descriptor for TreeNodeState.Expanded with the captured flag and text, shown for
 * example as "'Inbox' is collapsed".
 */
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadTreeView
{
    public class NodeExpandedQuickTask : RadControlQuickTask
    {
        private bool isExpanded;
        private string nodeText;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("'{0}' is {1}", nodeText, isExpanded ? "expanded" : "collapsed");
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RadTreeNodeStateVerificationDescriptor(ControlElement, TreeNodeState.Expanded, isExpanded, nodeText);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadTreeNode");

            var node = currentElement.As<RadTreeNodeHtmlControl>();
            this.isExpanded = node.Expanded;
            this.nodeText = node.Text;

            return node.HasChildren;
        }
    }
}
