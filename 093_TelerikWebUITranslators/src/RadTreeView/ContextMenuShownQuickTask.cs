using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadTreeView 
{
    /// <summary>
    /// Verifies the RadTreeView ContextMenu state
    /// <remarks>
    /// Note this descriptor is also a quick task and can
    /// be invoked from the element's context menu.
    /// </remarks>
    /// </summary>
    public class ContextMenuShownQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Both fields are captured in Initialize and used for the menu text and for the descriptor
        /// from GetTask.
        /// </summary>
        private bool isContextMenuShown;
        private string nodeText;

        // The message to show to the user for what this QuickTask will verify.
        // [ex. this represents the string "verify that red is selected"]
        protected override string DisplayMessage
        {
            get
            {
                // Example: "context menu for node 'Home' is shown".
                return string.Format("context menu for node '{0}' is {1}", nodeText, isContextMenuShown ? "shown" : "not shown");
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
            return new NodeContextMenuShownVerificationDescriptor(ControlElement, isContextMenuShown, nodeText);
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
            base.Initialize(currentElement);

            RadTreeNodeHtmlControl treeNode = currentElement.As<RadTreeNodeHtmlControl>();

            // Read once when the menu opens; later page changes do not update it.
            isContextMenuShown = treeNode.ContextMenuShown;
            nodeText = treeNode.Text;
            // The item only appears while the context menu is shown, so the recorded check always
            // expects it shown.
            return isContextMenuShown;
        }
    }
}
