using System;

using System.Windows.Forms;
using System.ComponentModel.Design;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.TreeView
{
    /// <summary>
    /// Quick task that creates an Expandable state verification for one node.
    /// </summary>
    public class NodeExpandableQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isExpandable;
        private string nodeText;

        /// <summary>
        /// Gets the message to use in displaying this quick task.
        /// </summary>
        protected override string DisplayMessage
        {
            // Example: 'Home' is not expandable.
            get { return String.Format("'{0}' is {1}", nodeText, isExpandable ? "expandable" : "not expandable"); }
        }

        /// <summary>
        /// Determines what descriptor to create for the action target on which this
        /// quick task is invoked.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {

            // The expectation equals the state read in Initialize, so the new step passes against
            // the page as it was when recorded.
            return new RadTreeNodeStateVerificationDescriptor(ControlElement, TreeNodeState.Expandable, isExpandable, nodeText);
        }

        /// <summary>
        /// Determines whether to include the node in this context menu and in which state.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // This names RadTreeNode as the control type before ControlElement is read as a node.
            base.Initialize(currentElement, "RadTreeNode");
            RadTreeNode node = ControlElement.As<RadTreeNode>();
            isExpandable = node.Expandable;
            nodeText = node.Text;
            return true;
        }

    }
}
