using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    /// <summary>
    /// Quick task that checks whether the scheduler advanced edit form is visible.
    /// </summary>
    public class AdvancedFormQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Holds whether the form should be visible or not.
        /// </summary>
        bool isVisible;

        /// <summary>
        /// Gets the message as displayed on the tasks list.
        /// </summary>
        protected override string DisplayMessage
        {
            get {
                return string.Format("is '{0}'", isVisible ? "visible" : "not visible");
            }
        }

        /// <summary>
        /// Get a the verification of the form visible required for this quick task.
        /// </summary>
        /// <returns>The verification to perform.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new AdvancedEditFormVisibleVerificationDescriptor(this.ControlElement, isVisible);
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
            // Uses the same "AdvancedForm" control name as the other advanced form tasks and
            // descriptors.
            base.Initialize(currentElement, "AdvancedForm");
            RadSchedulerHtmlControl scheduler = currentElement.As<RadSchedulerHtmlControl>();
            isVisible = scheduler.AdvancedFormVisible;
            // Returning the visibility itself means the task is offered only while the form is
            // open, so isVisible is always true when GetTask runs.
            return this.isVisible;
        }
    }
}
