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
    /// Quick task that creates an all-nodes count verification.
    /// </summary>
    public class TreeViewAllNodeCountQuickTask : RadControlQuickTask
    {
        private int count;
        /// <summary>
        /// Gets the message to use in displaying this quick task.
        /// </summary>
        protected override string DisplayMessage
        {
            get { return string.Format("all node count is '{0}'.", count); }
        }

        /// <summary>
        /// Determines whether to include the node in this context menu and in which state.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // This runs before ControlElement is read on the next line.
            base.Initialize(currentElement);
            RadTreeView treeView = ControlElement.As<RadTreeView>();
            count = treeView.AllNodes.Count;
            // Always offered; the count is captured here and GetTask uses this value, not a fresh
            // read.
            return true;
        }

        /// <summary>
        /// Determines what descriptor to create for the action target on which this
        /// quick task is invoked.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new TreeViewNodeCountVerificationDescriptor(ControlElement, count, TreeNodeType.All);
        }
    }
}
