/*
 * Captures a RadTreeView node's text and its number of child nodes, and offers a verification of
 * that count. Initialize reads both from the node. DisplayMessage shows them, and GetTask builds a
 * RadTreeNodeChildNodesCountVerificationDescriptor with the count and text, so Initialize must run
 * first.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadTreeView
{
    /// <summary>
    /// Represents a RadTreeNode common node number quick task.
    /// </summary>
    public class TreeNodeChildNodesCount : RadControlQuickTask
    {
        #region Protected properties
        protected override string DisplayMessage
        {
            get { return string.Format("'{0}' child nodes count is '{1}'", nodeText, count); }
        }
        #endregion

        #region RadControlQuickTask Abstract Method Implementation
        public override ArtOfTest.WebAii.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new RadTreeNodeChildNodesCountVerificationDescriptor(ControlElement, count, nodeText);
        }

        public override bool Initialize(Element currentElement)
        {
            // Passes the "RadTreeNode" name to the base Initialize together with the element.
            base.Initialize(currentElement, "RadTreeNode");
            RadTreeNodeHtmlControl selectedNode = currentElement.As<RadTreeNodeHtmlControl>();
            nodeText = selectedNode.Text;
            // The count is taken once, here, from the node's Nodes collection; later changes in
            // the tree are not seen.
            count = selectedNode.Nodes.Count;
            return true;
        }
        #endregion 
        #region Private fields

         private string nodeText;
         private int count;
         
        #endregion

    }
}
