using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadTreeView
{
    /// <summary>
    /// Verifies the RadTreeView node selected state
    /// <remarks>
    /// Note this descriptor is also a quick task and can
    /// be invoked from the element's context menu.
    /// </remarks>
    /// </summary>
    public class NodeSelectedQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Both fields are captured in Initialize for the menu text and for the descriptor built in
        /// GetTask.
        /// </summary>
        private bool isSelected;
        private string nodeText;

        // The message to show to the user for what this QuickTask will verify.
        // [ex. this represents the string "verify that red is selected"]
        protected override string DisplayMessage
        {
            get
            {
                // Example: "'Home' is selected" for a selected node with text Home.
                return string.Format("'{0}' is {1}",nodeText, isSelected ? "selected" : "not selected");
            }
        }

        /// <summary>
        /// Get the task to perform. Note that you can return different tasks
        /// based on what is selected in the Initialize(..) call. You can use
        /// this to change the smarts of the Quick Task.
        /// <remarks>
        /// NOTE: Do not share VerificationDescriptors objects. Always
        /// return a new object. This method can get called multiple times.
        /// </remarks>
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // Checks the Selected state of the node, identified by its text.
            return new RadTreeNodeStateVerificationDescriptor(ControlElement, TreeNodeState.Selected , isSelected, nodeText);
        }

        /// <summary>
        /// Initialize is called when the Quick Tasks Menu is requested. You are
        /// passed the context element that the menu was grabbed for. Decide what
        /// you want to do with it.
        /// </summary>
        /// <param name="currentElement">The ActiveElement the menu will be shown for</param>
        /// <returns>bool true if the Quick Task menu item is displayed, false otherwise.</returns>
        public override bool Initialize(Element currentElement)
        {

            // Passes "RadTreeNode" as the control name, the same name the action descriptor uses
            // for nodes.
            base.Initialize(currentElement, "RadTreeNode");

            RadTreeNodeHtmlControl treeNode = currentElement.As<RadTreeNodeHtmlControl>();

            isSelected = treeNode.Selected;
            nodeText = treeNode.Text;
            // Always true, so the check is offered for selected and for unselected nodes.
            return true;
        }
    }
}
