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
    /// Quick Task for Navigate Url verification of the RadTreeNode.
    /// </summary>
    public class NavigateUrlQuickTask : RadControlQuickTask
    {
        private string itemText;
        private string navigateUrl;

        /// <summary>
        /// Gets the message to use in displaying this quick task.
        /// </summary>
        protected override string DisplayMessage
        {
            get { return string.Format("'{0}' navigate url is '{1}'", itemText, navigateUrl); }
        }

        /// <summary>
        /// Determines what descriptor to create for the action target on which this
        /// quick task is invoked.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The descriptor constructor takes the URL first and the text second, the reverse of
            // the fields' order here.
            return new TreeNodeNavigateUrlVerificationDescriptor(ControlElement, navigateUrl, itemText);
        }

        /// <summary>
        /// Determines whether to include the node in this context menu and in which state.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // This names RadTreeNode as the control type before ControlElement is read as a node.
            base.Initialize(currentElement, "RadTreeNode");
            RadTreeNode node = ControlElement.As<RadTreeNode>();
            // Both values are read before the return below, so GetTask has them whenever the entry
            // is shown.
            navigateUrl = node.NavigateUrl;
            itemText = node.Text;
            // The entry is offered only for nodes whose ShouldNavigate is true.
            return node.ShouldNavigate;
        }
    }
}
