/*
 * Offers a quick verification of the exact dates selected in a RadCalendar. Initialize sets the
 * thread culture to the calendar's culture and then stores the SelectedDates list. DisplayMessage
 * joins the dates as short date strings, and GetTask passes the same list to the descriptor.
 */
using System;
using System.Collections.Generic;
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
    public class SelectedDatesQuickTask : RadControlQuickTask
    {

        private IList<DateTime> selectedDates;
         protected override string DisplayMessage
        {
            get
            {
                // Every date is followed by "; ", including the last one. For example, two dates
                // give "selected dates are 'a; b; ' ", where a and b are the dates' short strings.
                string dates= string.Empty;
                for (int i = 0; i < this.selectedDates.Count; i++)
                {
                    dates += this.selectedDates[i].ToShortDateString() + "; ";
                }

                // Any count above one gets the plural form. A count of one, or zero, gets " is".
                string verb = this.selectedDates.Count > 1 ? "s are" : " is";
                return string.Format("selected date{0} '{1}' ", verb, dates);
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new SelectedDatesVerificationDescriptor(this.ControlElement, this.selectedDates);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadCalendar calendar = ControlElement.As<RadCalendar>();
            // Falls back to the thread's current culture name when the calendar reports none.
            string currentCulture = calendar.Culture != null ? calendar.Culture : System.Globalization.CultureInfo.CurrentCulture.ToString();
            // The thread culture is changed here and affects how ToShortDateString later formats
            // the dates in DisplayMessage.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(currentCulture);

            this.selectedDates = calendar.SelectedDates;
            // The task is offered only when at least one date is selected.
            return selectedDates.Count > 0;
        }
    }
}
