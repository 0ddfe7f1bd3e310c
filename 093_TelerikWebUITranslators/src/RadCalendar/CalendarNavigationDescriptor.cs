/*
 * Records one navigation step on a calendar control so the step can be replayed and turned into
 * test code. The constructor stores the navigation kind and a month-year label, and maps the
 * control name to RadCalendarHtmlControl. Execute replays the step on the live control. ToCode
 * first emits the shared element lookup through the base class, then a call to the matching
 * calendar method. Description, Execute and ToCode each switch over the same five navigation
 * kinds, so a new kind must be added to all three switches.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.Drawing.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Exceptions;
using ArtOfTest.WebAii.Core;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    [Serializable]
    [DataContract(Name = "CalendarNavigationDescriptor")]
    public class CalendarNavigationDescriptor : RadControlAction
    {
        private CalendarNavigationType navigationType;
        /// <summary>
        /// Used only by Description. It has no property or DataMember, so only the three-argument
        /// constructor sets it.
        /// </summary>
        private string monthYear;

        public CalendarNavigationDescriptor(Element currentRadCalendar, CalendarNavigationType navigationType, string monthYear)
            : base(currentRadCalendar)
        {
            this.navigationType = navigationType;
            this.monthYear = monthYear;
            // Maps the control name to RadCalendarHtmlControl, the type that Execute converts the
            // element to and that ToCode names in the generated calls.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadCalendarHtmlControl));
        }

        //Should always have a parameter less constructor for serialization/deserialization
        public CalendarNavigationDescriptor()
        {

        }

        [Category("Behavior")]
        [DataMember]
        [Description("The navigation type.")]
        public CalendarNavigationType NavigationType
        {
            get { return navigationType; }
            set { navigationType = value; OnPropertyChanged("NavigationType"); }
        }

        protected override string Description
        {
            get
            {
                // For Next with a label of "May 2010", this yields "Navigate -> Next Month 'May
                // 2010' " with the label inserted as is. OpenFastNavigation is the only kind that
                // shows no label.
                switch (navigationType)
                {
                    case CalendarNavigationType.Next:
                        return string.Format("Navigate -> Next Month '{0}' ", monthYear);
                    case CalendarNavigationType.FastNext:
                        return string.Format("Navigate -> Fast Next Month '{0}' ", monthYear);
                    case CalendarNavigationType.Previous:
                        return string.Format("Navigate -> Previous Month '{0}' ", monthYear);
                    case CalendarNavigationType.FastPrevious:
                        return string.Format("Navigate -> Fast Previous Month '{0}' ", monthYear);
                    case CalendarNavigationType.OpenFastNavigation:
                        return "Navigate -> Open FastNavigation popup ";
                }
                // Reached for any enum value that none of the cases above handles.
                return "Unknown operation";
            }
        }




        public override void Execute(Browser browser)
        {
            RadCalendarHtmlControl calendar = this.ControlElement.As<RadCalendarHtmlControl>();
            // A value with no case here leaves the calendar untouched.
            switch (navigationType)
            {
                case CalendarNavigationType.Next:
                    calendar.Next();
                    break;
                case CalendarNavigationType.FastNext:
                    calendar.FastNext();
                    break;
                case CalendarNavigationType.Previous:
                    calendar.Previous();
                    break;
                case CalendarNavigationType.FastPrevious:
                    calendar.FastPrevious();
                    break;
                case CalendarNavigationType.OpenFastNavigation:
                    calendar.OpenFastNavigation();
                    break;

            }
        }

        public override void ToCode()
        {
            //Add common verfication check and element retrieval code
            base.ToCode();

            // Each case emits a call to the same RadCalendarHtmlControl method that Execute
            // invokes for that kind, so replay and generated code perform the same step. A value
            // with no case adds nothing after the base code.
            switch (navigationType)
            {
                case CalendarNavigationType.Next:
                    InvokeMethod(this.ControlName, typeof(RadCalendarHtmlControl), true, "Next");
                    break;
                case CalendarNavigationType.FastNext:
                    InvokeMethod(this.ControlName, typeof(RadCalendarHtmlControl), true, "FastNext");
                    break;
                case CalendarNavigationType.Previous:
                    InvokeMethod(this.ControlName, typeof(RadCalendarHtmlControl), true, "Previous");
                    break;
                case CalendarNavigationType.FastPrevious:
                    InvokeMethod(this.ControlName, typeof(RadCalendarHtmlControl), true, "FastPrevious");
                    break;
                case CalendarNavigationType.OpenFastNavigation:
                    InvokeMethod(this.ControlName, typeof(RadCalendarHtmlControl), true, "OpenFastNavigation");
                    break;
            }
        }

    }
}
