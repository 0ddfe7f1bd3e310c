/*
 * Offers a quick verification of how many dates a RadCalendar has selected. Initialize stores
 * SelectedDates.Count. DisplayMessage words that number, and GetTask passes it to a
 * SelectedDateCountVerificationDescriptor.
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
    public class SelectedDateCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get 
            {
                // Picks singular, none or plural wording. For example, a count of 1 gives "has '1'
                // selected date ", 0 gives "no dates are selected", and 3 gives "has '3' selected
                // dates ".
                if (count == 1)
                   return string.Format("has '{0}' selected date ", count);

                if (count == 0)
                    return string.Format("no dates are selected");
                 
                return string.Format("has '{0}' selected dates ", count); 
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new SelectedDateCountVerificationDescriptor(this.ControlElement, count);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadCalendar calendar = ControlElement.As<RadCalendar>();
            this.count = calendar.SelectedDates.Count;
            // Returns true even when no date is selected, so checking for zero selected dates is
            // still offered.
            return true;
        }
    }
}
