/*
 * Offers a quick verification of a calendar's currently selected dates. Initialize reads the dates
 * and sets the thread culture, DisplayMessage lists them, and GetTask wraps them in a
 * SelectedDatesVerificationDescriptor. Initialize must run first, because selectedDates stays null
 * until then and the other two members would fail.
 */
using System;
using System.Collections.Generic;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using System.Collections;
using ArtOfTest.WebAii.Core;

using Telerik.Web.UI;
using Telerik.Web.UI.Translators.Common;
using System.Threading;
using System.Globalization;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    /// <summary>
    /// This Quick task will create a new SelectedDatesVerificationDescriptor
    /// for the specified target element by initializing the verification descriptor with
    /// all the properties provided by the currentElement.
    /// </summary>
    public class SelectedDatesQuickTask : RadControlQuickTask
    {
        private IList<DateTime> selectedDates;

        protected override string DisplayMessage
        {
            get
            {
                string selected = string.Empty;

                // Every date is followed by "; ". For example, two dates under en-US give
                // "selected dates are '1/1/2001; 1/2/2001; ' ".
                for (int i = 0; i < selectedDates.Count; i++)
                {
                    selected = selected + selectedDates[i].ToShortDateString() + "; ";
                }

                string tois = selectedDates.Count > 1 ? "s are" : " is";
                return string.Format("selected date{0} '{1}' ", tois, selected);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new SelectedDatesVerificationDescriptor(this.ControlElement, this.selectedDates);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadCalendarHtmlControl radCalendar = currentElement.As<RadCalendarHtmlControl>();
            string currentCulture = radCalendar.Culture!= null? radCalendar.Culture : CultureInfo.CurrentCulture.ToString();
            // Sets the culture of the whole calling thread, not just this task; the later
            // ToShortDateString calls in DisplayMessage format with it.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(currentCulture);
            this.selectedDates = radCalendar.SelectedDates;


            // Returns false when the calendar has no selected dates.
            return (selectedDates.Count > 0);
        }
    }

}
