/*
 * Captures the checked state of the scheduler's advanced-form recurrence checkbox and builds an
 * AdvancedEditFormCheckBoxesStateVerificationDescriptor of type Recurrence from it. Initialize
 * reads that state, so it has to run before GetTask and DisplayMessage use it.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;


namespace Telerik.Web.UI.Translators.RadScheduler
{
    /// <summary>
    ///  Represents Recurrence CheckBox Quick Task
    /// </summary>
    public class RecurrenceCheckBoxQuickTask : RadControlQuickTask
    {
        private bool isChecked;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("checkbox 'recurrence' is '{0}'", (isChecked ? "Checked" : "UnChecked"));
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new AdvancedEditFormCheckBoxesStateVerificationDescriptor(ControlElement,AdvancedEditFormCheckBoxType.Recurrence , isChecked);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "AdvancedForm");
            var radScheduler = currentElement.As<RadSchedulerHtmlControl>();

            // The checkbox is read only while the advanced form is visible. Otherwise false is
            // returned and isChecked keeps its earlier value, which is false on a fresh instance.
            if (radScheduler.AdvancedFormVisible)
            {
                isChecked = radScheduler.AdvancedFormRecurrenceCheckBox.Checked;
                return true;
            }
            return false;
        }
    }
}
