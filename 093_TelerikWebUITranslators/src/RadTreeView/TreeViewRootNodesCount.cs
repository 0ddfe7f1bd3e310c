using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadTreeView
{
    /// <summary>
    /// Quick task that records how many root nodes a tree view has and offers a check of that
    /// count.
    /// </summary>
    public class TreeViewRootNodesCount : RadControlQuickTask
    {
        /// <summary>
        /// Holds the root nodes count.
        /// </summary>
        int count;

        /// <summary>
        /// Gets the message as displayed on the tasks list.
        /// </summary>
        protected override string DisplayMessage
        {
            get 
            {
                return string.Format("root nodes count is '{0}'", count);
            }
        }

        /// <summary>
        /// Sets the overall information required to perform the action. 
        /// This method is called after the element is recognized as a valid  control and 
        /// before it is being sent to the editor. If the method returns false (meaning that the quick task is 
        /// not in an acceptable state to execute), the quick task will not be displayed to the user.
        /// </summary>
        /// <param name="currentElement">The element to be checked for this control.</param>
        /// <returns></returns>
        public override bool Initialize(ArtOfTest.WebAii.ObjectModel.Element currentElement)
        {
            base.Initialize(currentElement);
            // Reads ControlElement, which is only set by the base call just above, so these two
            // lines must keep their order.
            RadTreeViewHtmlControl tree = ControlElement.As<RadTreeViewHtmlControl>();
            this.count = tree.RootNodes.Count;
            // Always offered; a tree with no root nodes gives a count of zero and is still a valid
            // check.
            return true;
        }

        /// <summary>
        /// Get a the verification of the attribute required for this quick task.
        /// </summary>
        /// <returns>The verification to perform.</returns>
        public override AutomationDescriptor GetTask()
        {
            // TreeNodesType.Root limits the check to top-level nodes, matching the count taken in
            // Initialize.
            return new TreeViewNodesCountVerificationDescriptor(ControlElement, count, TreeNodesType.Root);
        }
    }
}
