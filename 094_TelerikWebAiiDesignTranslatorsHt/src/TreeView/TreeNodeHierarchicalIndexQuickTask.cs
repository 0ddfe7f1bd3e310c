using System.Windows.Forms;
using System.ComponentModel.Design;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.TreeView
{
    /// <summary>
    /// Quick task that creates a hierarchical index verification for one node.
    /// </summary>
    public class TreeNodeHierarchicalIndexQuickTask : RadControlQuickTask
    {
        private string nodeIndex;
        private string nodeText;

        /// <summary>
        /// Gets the message to use in displaying this quick task.
        /// </summary>
        protected override string DisplayMessage
        {
            get { return string.Format("node '{0}' hierarchical index is '{1}'.", nodeText, nodeIndex); }
        }

        /// <summary>
        /// Determines what descriptor to create for the action target on which this
        /// quick task is invoked.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // Arguments are text and then index, matching the descriptor constructor; the values
            // are those read in Initialize.
            return new NodeHierarchicalIndexVerificationDescriptor(ControlElement, nodeText, nodeIndex);
        }

        /// <summary>
        /// Determines whether to include the node in this context menu and in which state.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // This names RadTreeNode as the control type before ControlElement is read as a node.
            base.Initialize(currentElement, "RadTreeNode");

            RadTreeNode node = ControlElement.As<RadTreeNode>();
            nodeText = node.Text;
            nodeIndex = node.HierarchicalIndex;

            // Always offered, whatever the node's index.
            return true;
        }

    }
}
