using Telerik.TestStudio.Translators.KendoUI.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using Telerik.TestingFramework.Controls.KendoUI;

namespace Telerik.TestStudio.Translators.KendoUI.ListView
{
    /// <summary>
    /// KendoUIListViewSelectedQuickTask
    /// </summary>
    public class IsSelectableQuickTask : KendoUIQuickTask
    {
        private bool value;
        /// <summary>
        /// Selection mode text read from the list view, used as the expected value of the check.
        /// </summary>
        private string selectable;

        /// <summary>
        /// Display message
        /// </summary>
        protected override string DisplayMessage
        {
            get { return string.Format("ListView selection {0} '{1}' ", value ? "is" : "is not", selectable); }
        }


        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="currentElement"></param>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            KendoListView control = ControlElement.As<KendoListView>();
            // Always true, so the quick task only ever offers an "is" check against the current
            // mode text.
            this.value = true; //we look for the give text, not int
            this.selectable = control.Selectable;

            return true;
        }

        /// <summary>
        /// Overriden GetTask
        /// </summary>
        /// <returns>Task to return</returns>
        public override AutomationDescriptor GetTask()
        {
            // Creates the check with the mode text seen at initialisation as its expected value.
            return new KendoUIListViewSelectableVerificationDescriptor(ControlElement, value, selectable);
        }

    }
}
