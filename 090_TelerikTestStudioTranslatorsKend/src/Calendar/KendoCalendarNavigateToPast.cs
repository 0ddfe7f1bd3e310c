/*
 * Records and replays a click on the calendar's backward navigation arrow. Execute calls
 * NavigateToPast on the calendar wrapper obtained from the stored target. ToCode emits the same
 * call in generated code, after the description comment that base.ToCode writes. The action holds
 * no data beyond the target element given to the constructor.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Calendar
{
    /// <summary>
    /// Provides the record/playback operation logic for actions on KendoCalendar Buttons.
    /// </summary>
    [Serializable]
    [DataContract(Name = "KendoCalendarNavigateToPast")]
    public class KendoCalendarNavigateToPast : KendoUIAction
    {
        /// <param name="calendarElement">The Element to use for this action.</param> 
        public KendoCalendarNavigateToPast(Element calendarElement) : base("KendoCalendar", calendarElement)
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoCalendar));
        }

        public KendoCalendarNavigateToPast()
        {
        }

        protected override string Description
        {
            get { return string.Format(": Navigate to past"); }
        }

        public override void Execute(Browser browser)
        {
            var calendar = ControlElement.As<KendoCalendar>();
            calendar.NavigateToPast();
        }

        public override void ToCode()
        {
            base.ToCode();

            // No further arguments are passed because NavigateToPast is called without parameters.
            InvokeMethod(ControlName, typeof(KendoCalendar), true, "NavigateToPast");
        }
    }
}
