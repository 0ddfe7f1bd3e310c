/*
 * Records and replays a click on the calendar header's fast-navigation link, which
 * KendoUICalendarTranslator detects by its "k-link k-nav-fast" class. Execute calls NavigateUp on
 * the calendar wrapper from the stored target. ToCode writes the same call into generated code
 * after the base description comment. No state is kept beyond the target element.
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
    [DataContract(Name = "KendoCalendarNavigateUp")]
    public class KendoCalendarNavigateUp : KendoUIAction
    {
        /// <param name="calendarElement">The Element to use for this action.</param> 
        public KendoCalendarNavigateUp(Element calendarElement) : base("KendoCalendar", calendarElement)
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoCalendar));
        }

        public KendoCalendarNavigateUp()
        {
        }

        protected override string Description
        {
            get { return string.Format(": Navigate Up"); }
        }

        public override void Execute(Browser browser)
        {
            var calendar = ControlElement.As<KendoCalendar>();
            calendar.NavigateUp();
        }

        public override void ToCode()
        {
            base.ToCode();

            // The argument list is empty because NavigateUp is called without parameters.
            InvokeMethod(ControlName, typeof(KendoCalendar), true, "NavigateUp");
        }
    }
}
