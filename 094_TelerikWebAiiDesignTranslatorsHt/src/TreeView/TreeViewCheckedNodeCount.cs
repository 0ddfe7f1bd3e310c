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
    /// Quick task that creates a checked-nodes count verification.
    /// </summary>
    public class TreeViewCheckedNodeCount : RadControlQuickTask
    {
        private int count;
        /// <summary>
        /// Gets the message to use in displaying this quick task.
        /// </summary>
        protected override string DisplayMessage
        {
            get { return string.Format("checked node count is '{0}'.", count); }
        }

        /// <summary>
        /// Determines whether to include the node in this context menu and in which state.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadTreeView treeView = ControlElement.As<RadTreeView>();
            // The entry is offered only when the tree has checkboxes enabled, since the checked
            // count applies only then.
            if (treeView.CheckBoxesEnabled)
            {
                count = treeView.CheckedNodes.Count;
                // The count is captured here; GetTask passes this value as the expected count.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines what descriptor to create for the action target on which this
        /// quick task is invoked.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new TreeViewNodeCountVerificationDescriptor(ControlElement, count, TreeNodeType.Checked);
        }
    }
}
