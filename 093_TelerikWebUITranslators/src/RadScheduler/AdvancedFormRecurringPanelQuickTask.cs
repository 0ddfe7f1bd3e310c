/*
 * Quick task that records whether the scheduler's advanced form shows its recurrence panel and
 * turns that into a visibility verification for that panel. Initialize binds the element under the
 * AdvancedForm name and declines when the advanced form itself is not visible.
 */
namespace Telerik.Web.UI.Translators.RadScheduler
{
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    public class AdvancedFormRecurringPanelQuickTask : RadControlQuickTask
    {
        bool isVisible;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("recurring panel is '{0}'", (this.isVisible ? "visible" : "not visible"));
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new AdvancedEditFormPanelsVisibleVerificationDescriptor(
                this.ControlElement, AdvancedFormPanelType.RecurrencePanel, isVisible);
        }

        public override bool Initialize(ArtOfTest.WebAii.ObjectModel.Element currentElement)
        {
            base.Initialize(currentElement, "AdvancedForm");

            RadSchedulerHtmlControl scheduler = currentElement.As<RadSchedulerHtmlControl>();

            // With the form hidden, the task is declined before isVisible is read, so the field
            // keeps its earlier value, which is false on a new instance.
            if (!scheduler.AdvancedFormVisible)
            {
                return false;
            }
            // Reads only the recurrence panel's visibility; GetTask pairs it with the
            // RecurrencePanel type.
            isVisible = scheduler.AdvancedFormRecurrencePanelVisible;

            return true;
        }
    }
}
