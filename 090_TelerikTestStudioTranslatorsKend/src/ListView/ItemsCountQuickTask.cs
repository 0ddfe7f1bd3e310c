/*
 * Builds an items-count check from a live list view. Initialize reads the control's ItemsCount
 * into count, DisplayMessage shows it, and GetTask hands the same number to a count verification
 * descriptor. GetTask therefore relies on Initialize having run first.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;
using ArtOfTest.Common;

namespace Telerik.TestStudio.Translators.KendoUI.ListView
{
    /// <summary>
    /// KendoUIQuickTask
    /// </summary>
    public class ItemsCountQuickTask : KendoUIQuickTask
    {
        private int count;

        /// <summary>
        /// Display message
        /// </summary>
        protected override string DisplayMessage
        {
            get { return string.Format("ListView items count (current page) is {0}", count); }
        }


        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="currentElement"></param>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            KendoListView control = ControlElement.As<KendoListView>();
            // The display text describes this as the count for the current page; with 10 items
            // shown, the step expects 10.
            count = control.ItemsCount;
            // Initialize always reports success once the count is read.
            return true;
        }
        /// <summary>
        /// Overriden GetTask
        /// </summary>
        /// <returns>Task to return</returns>
        public override AutomationDescriptor GetTask()
        {
            return new KendoUIListviewItemsCountVerificationDescriptor(ControlElement, count);
        }

    }
}
