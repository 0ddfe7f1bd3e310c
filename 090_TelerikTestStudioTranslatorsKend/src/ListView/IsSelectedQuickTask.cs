/*
 * Builds a one-click check that a list view item's selection matches what the page shows now.
 * Initialize reads the item's live selected flag and index into the two fields, DisplayMessage
 * shows them, and GetTask turns them into a selected-state verification step, so Initialize must
 * run before GetTask.
 */
using Telerik.TestStudio.Translators.KendoUI.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using Telerik.TestingFramework.Controls.KendoUI;

namespace Telerik.TestStudio.Translators.KendoUI.ListView
{
    /// <summary>
    /// KendoUIListViewSelectedQuickTask
    /// </summary>
    public class IsSelectedQuickTask : KendoUIQuickTask
    {
        private bool value;
        private int index; 

        /// <summary>
        /// Display message
        /// </summary>
        protected override string DisplayMessage
        {
            get { return string.Format(" ListViewItem with index '{0}' {1} selected",index,value ? "is" : "is not") ; }
        }


        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="currentElement"></param>
        public override bool Initialize(ITargetElement currentElement)
        {
            // ControlElement is read only after the base call has handled currentElement.
            base.Initialize(currentElement);

            KendoListViewItem control = ControlElement.As<KendoListViewItem>();
            // This holds the current state, so the check asserts what is on screen. For example,
            // an unselected item at index 3 shows "is not" and yields an IsNot step.
            this.value = control.Selected;
            this.index = control.ListviewItemIndex;

            return true;
        }

        /// <summary>
        /// Overriden GetTask
        /// </summary>
        /// <returns>Task to return</returns>
        public override AutomationDescriptor GetTask()
        {
            // The captured flag and index go straight into the descriptor's constructor.
            return new KendoUIListviewItemSelectedVerificationDescriptor(ControlElement, value, index);
        }

    }
}
