/*
 * Offers a quick verification of a tree view's total node count. Initialize counts AllNodes once,
 * and GetTask builds a count descriptor with TreeNodesType.All and that number. A tree with 7
 * nodes shows "all nodes count is '7'.".
 */
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadTreeView
{
    public class TreeViewAllNodesCountQuickTask : RadControlQuickTask
    {
        private int count;
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("all nodes count is '{0}'.", this.count);
            }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            var element = currentElement.As<RadTreeViewHtmlControl>();
            this.count = element.AllNodes.Count;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new TreeViewNodesCountVerificationDescriptor(ControlElement, this.count, TreeNodesType.All);
        }
    }
}
