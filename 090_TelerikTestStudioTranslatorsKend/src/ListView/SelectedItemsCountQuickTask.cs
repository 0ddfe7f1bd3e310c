/*
 * Builds a one-click check of how many list view items are selected. Initialize reads
 * SelectedItemsCount from the live control, DisplayMessage shows it, and GetTask builds a
 * selected-items-count verification that expects that number, so Initialize must run first.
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
    public class SelectedItemsCountQuickTask : KendoUIQuickTask
    {
        private int count;

        /// <summary>
        /// Display message
        /// </summary>
        protected override string DisplayMessage
        {
            get { return string.Format("ListView selected items count is {0}", count); }
        }


        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="currentElement"></param>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            KendoListView control = ControlElement.As<KendoListView>();
            // With two items selected, the task shows "ListView selected items count is 2" and the
            // step expects 2.
            count = control.SelectedItemsCount;
            return true;
        }
        /// <summary>
        /// Overriden GetTask
        /// </summary>
        /// <returns>Task to return</returns>
        public override AutomationDescriptor GetTask()
        {
            // The count captured in Initialize is passed on unchanged.
            return new KendoUIListviewSelectedItemsCountVerificationDescriptor(ControlElement, count);
        }

    }
}
