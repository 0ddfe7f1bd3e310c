using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    /// <summary>
    /// Quick task for the state of the "all day" check box on the scheduler advanced edit form.
    /// </summary>
    public class AllDayCheckBoxQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Holds the all day check box state.
        /// </summary>
        bool isChecked;

        /// <summary>
        /// Gets the message as displayed on the tasks list.
        /// </summary>
        protected override string DisplayMessage
        {
            get 
            {
                return string.Format("checkbox 'all day' is '{0}'", isChecked ? "Checked" : "UnChecked");
            }
        }

        /// <summary>
        /// Get a the verification of the check box state required for this quick task.
        /// </summary>
        /// <returns>The verification to perform.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new AdvancedEditFormCheckBoxesStateVerificationDescriptor(ControlElement, AdvancedEditFormCheckBoxType.AllDay, isChecked);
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
            // The "AdvancedForm" name ties the task to the advanced form part of the scheduler
            // rather than to the scheduler as a whole.
            base.Initialize(currentElement, "AdvancedForm");
            RadSchedulerHtmlControl scheduler = currentElement.As<RadSchedulerHtmlControl>();
            // The check box can only be read while the advanced form is open.
            if (scheduler.AdvancedFormVisible)
            {
                this.isChecked = scheduler.AdvancedFormAllDayCheckBox.Checked;
                return true;
            }

            // Returning false hides the task when the form is closed, so no check is offered on a
            // check box that is not there.
            return false;
        }
    }
}
