namespace Telerik.Web.UI.Translators.RadTreeView
{
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

    /// <summary>
    /// Represents a RadTreeView selected nodes count quick task.
    /// </summary>
    public class TreeViewSelectedNodesCount : RadControlQuickTask
    {
        private int count;

        /// <summary>
        /// Gets the message that should be displayed.
        /// </summary>
        protected override string DisplayMessage
        {
            get { return string.Format("selected nodes count is '{0}'", this.count); }
        }

        /// <summary>
        /// Initializes the quick task that will be displayed.
        /// </summary>
        /// <param name="currentElement">The element reference.</param>
        /// <returns>Whether the quick task should be displayed.</returns>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);

            var treeView = this.ControlElement.As<RadTreeViewHtmlControl>();
            // Stores the count when the task is set up. The descriptor made later uses that count,
            // not a fresh one.
            this.count = treeView.SelectedNodes.Count;

            // Always offered, even when zero nodes are selected.
            return true;
        }

        /// <summary>
        /// Gets the RadTreeView verification descriptor.
        /// </summary>
        /// <returns>Automation descriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new TreeViewNodesCountVerificationDescriptor(
                this.ControlElement,
                this.count,
                TreeNodesType.Selected);
        }
    }
}
