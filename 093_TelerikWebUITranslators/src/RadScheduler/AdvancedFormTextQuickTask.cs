/*
 * Quick task that captures the text of the scheduler's advanced form and turns it into a text
 * verification, bound under the AdvancedForm name.
 */
namespace Telerik.Web.UI.Translators.RadScheduler
{
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    public class AdvancedFormTextQuickTask : RadControlQuickTask
    {
        string text;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("text is '{0}'", this.text);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new AdvancedEditFormTextVerificationDescriptor(
                this.ControlElement, text);
        }

        public override bool Initialize(ArtOfTest.WebAii.ObjectModel.Element currentElement)
        {
            base.Initialize(currentElement, "AdvancedForm");

            RadSchedulerHtmlControl scheduler = currentElement.As<RadSchedulerHtmlControl>();
            // The text is read before visibility is checked, so it is stored even when the task is
            // then declined.
            this.text = scheduler.AdvancedFormText;

            // The task applies only while the advanced form is visible.
            return scheduler.AdvancedFormVisible;
        }
    }
}
