using System;
using System.Windows.Forms;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadTabStrip
{
    /// <summary>
    /// RootTabsCountQuickTask provides the count of the root tabs.
    /// </summary>
    public class RootTabsCountQuickTask : RadControlQuickTask
    {
        private int count;
        /// <summary>
        /// Gets the message that will be displayed to represent this quick task.
        /// </summary>
        protected override string DisplayMessage
        {
            // Shows the count captured during Initialize, not a live value.
            get { return String.Format("root tabs count is '{0}'", count); }
        }

        /// <summary>
        /// This method is used by the QuickTasks engine to detect if current element has this quick action available.
        /// </summary>
        /// <param name="currentElement">The current element for which this method is being invoked to initialize.</param>
        /// <returns>Return a boolean that specifies whether this quick action can work for the current element. If this method returns false, the quick action engine ignores this action.</returns>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadTabStripHtmlControl control = currentElement.As<RadTabStripHtmlControl>();
            // The count is taken once when the quick task is initialized; later tab changes are
            // not reflected in the created verification.
            count = control.RootTabs.Count;
            // Always offered for any element that converts to a tab strip control.
            return true;
        }

        /// <summary>
        /// Gets the QuickTaskDescriptor for this QuickTask.
        /// </summary>
        /// <returns>Returns the QuickTaskDescriptor for this QuickTask.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The verification is built for root tabs only, using the captured count.
            return new TabsCountVerificationDescriptor(ControlElement, count, TabsType.Root);
        }
    }
}
