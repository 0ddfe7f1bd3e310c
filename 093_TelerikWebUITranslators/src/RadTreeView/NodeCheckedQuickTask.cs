/*
 * Offers a quick check of a tree node's checked state, and only for nodes that have a checkbox.
 * Initialize captures the node's Checked flag and its text. GetTask builds a
 * RadTreeNodeStateVerificationDescriptor for TreeNodeState.Checked that expects the captured flag.
 */
using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadTreeView
{
    public class NodeCheckedQuickTask : RadControlQuickTask
    {
        private string nodeText;
        private bool isChecked;

        protected override string DisplayMessage
        {
            get { return string.Format("'{0}' is {1}", nodeText, isChecked ? "checked" : "not checked"); }
        }

        public override ArtOfTest.WebAii.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new RadTreeNodeStateVerificationDescriptor(this.ControlElement, TreeNodeState.Checked, this.isChecked,this.nodeText);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement,"RadTreeNode");
            RadTreeNodeHtmlControl currentRadTreeNode = currentElement.As<RadTreeNodeHtmlControl>();
            // Checkable is true only when a checkbox was found for the node. Without one the task
            // returns false, and isChecked and nodeText keep their defaults.
            if (!currentRadTreeNode.Checkable)
            {
                return false;
            }
            this.isChecked = currentRadTreeNode.Checked;
            this.nodeText = currentRadTreeNode.Text;
            return true;
        }

    }
}
