/*
 * Quick task that counts a RadCalendar's selected dates and offers a
 * SelectedDatesCountVerificationDescriptor that expects that count.
 */
using System;

using Telerik.Web.UI.Translators.Common;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    /// <summary>
    /// Represents the quick task for RadCalendar's selected dates count.
    /// </summary>
    public class SelectedDatesCountQuickTask : RadControlQuickTask
    {
        private int selectedDatesCount;

        protected override string DisplayMessage
        {
            get
            {
                // Gives three wordings: a count of 1 gives "has '1' selected date ", 3 gives "has
                // '3' selected dates ", and 0 gives "no dates are selected". The first two end
                // with a space.
                if (selectedDatesCount == 1)
                    return String.Format("has '{0}' selected date ", selectedDatesCount);
                else if (selectedDatesCount != 0)
                    return String.Format("has '{0}' selected dates ", selectedDatesCount);
                else
                    return String.Format("no dates are selected");
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The count stored by Initialize becomes the expected value.
            return new SelectedDatesCountVerificationDescriptor(this.ControlElement, selectedDatesCount);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);

            RadCalendarHtmlControl control = currentElement.As<RadCalendarHtmlControl>();
            // The count is read when Initialize runs; later selections are not tracked.
            this.selectedDatesCount = control.SelectedDates.Count;
            // Returns true for any count, zero included, unlike the visibility quick tasks.
            return true;
        }
    }
}
