/*
 * Offers a quick verification of whether a RadCalendar allows more than one selected date.
 * Initialize reads EnableMultiSelect into the value field. DisplayMessage and GetTask both use
 * that stored value, so Initialize has to run before either one.
 */
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Properties;



namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    public class MultipleSelectionEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool value;

        protected override string DisplayMessage
        {
            get { return string.Format("multi selection is {0}.", value ? "enabled" : "disabled"); }
        }

        /// <summary>
        /// Always returns true, so this check is offered for every calendar. The base
        /// initialization runs before ControlElement is read.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadCalendar calendar = ControlElement.As<RadCalendar>();
            this.value = calendar.EnableMultiSelect;
            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The descriptor gets the value read at Initialize time, not a fresh read of the
            // calendar.
            AutomationDescriptor descriptor = new MultipleSelectionEnabledVerificationDescriptor(ControlElement, value);
            return descriptor;
        }
    }
}
