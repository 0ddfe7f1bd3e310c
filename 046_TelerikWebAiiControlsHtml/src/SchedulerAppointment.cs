using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System;
using System.Globalization;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Control handle for working with SchedulerAppointment control.
    /// </summary>
    public class SchedulerAppointment : HtmlDiv
    {
        #region Fields
        private HtmlFindExpression expressionList;

        /// <summary>
        /// Control appointments in different modes can have different rendering and semantic structures
        /// Said index is used to determine this locator.
        /// </summary>
        private int renderModeIndex;

        /// <summary>
        /// Determines client-side ID of the RadScheduler control the appointment belongs to
        /// </summary>
        private string schedulerClientID;
        #endregion

        #region Constructors
        public SchedulerAppointment()
            : base()
        {
            InitializeAppointmentLocator();
        }
        /// <summary>
        /// Constructor that accepts an element.
        /// </summary>
        /// <param name="element"></param>
        public SchedulerAppointment(Element element)
            : base(element)
        {
            InitializeAppointmentLocator();
        }
        #endregion

        #region Public properties
        public override string ClientSideLocator
        {
            // This needs schedulerClientID, which is assigned only after AssignElement validates
            // the control. Before that it is null and the resulting script string is empty-quoted.
            get { return string.Format("$find('{0}').getAppointmentFromDomElement($get('{1}'))", schedulerClientID, ID); }
        }

        public override IFindExpression LocatorExpression
        {
            get
            {
                return expressionList;
            }
        }

        /// <summary>
        /// Gets the appointment's subject string
        /// </summary>
        public string Subject
        {
            get
            {
                return CallMethod<string>("get_subject()");
            }
        }
        /// <summary>
        /// Gets the appointment's tooltip
        /// </summary>
        public string Tooltip
        {
            get
            {
                return CallMethod<string>("get_toolTip()");
            }
        }
        /// <summary>
        /// Gets/sets the appointment's start date/time
        /// </summary>
        public DateTime Start
        {
            get
            {
                // The date is formatted on the page with the current culture's full pattern, so
                // that the result can be read back as a DateTime under the same culture.
                string fullDateTimeFormat = CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern;
                return CallMethod<DateTime>(String.Format("get_start().format(\"{0}\")", fullDateTimeFormat));
            }
            set
            {
                // The value is written using DateTime.ToString() under the current culture.
                CallMethod<DateTime>(String.Format("set_start('{0}')", value));
            }
        }
        /// <summary>
        /// Gets/sets the appointment's end date/time
        /// </summary>
        public DateTime End
        {
            get
            {
                string fullDateTimeFormat = CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern;
                return CallMethod<DateTime>(String.Format("get_end().format(\"{0}\")", fullDateTimeFormat));
            }
            set
            {
                CallMethod<DateTime>(String.Format("set_end('{0}')", value));
            }
        }
        /// <summary>
        /// Gets the appointment's duration
        /// </summary>
        public int Duration
        {
            get
            {
                return CallMethod<int>("get_duration()");
            }
        }
        /// <summary>
        /// Determines whether the appointment is an all-day one
        /// </summary>
        public bool IsAllDay
        {
            get
            {
                DateTime start = Start;
                DateTime end = End;
                // An appointment counts as all-day when both ends fall at midnight and the
                // duration is positive. A zero-length midnight appointment does not qualify. This
                // makes three page calls.
                return (((start.Hour == 0) && (start.Minute == 0))
                             && ((end.Hour == 0) && (end.Minute == 0))
                             && (Duration > 0));
            }
        }
        /// <summary>
        /// Gets the recurrence state of the appointment as an encapsulated string
        /// </summary>
        public string RecurrenceState
        {
            get
            {
                int state = CallMethod<int>("get_recurrenceState()");
                string result = string.Empty;
                // Values outside 0 to 3 give an empty string.
                switch (state)
                {
                    case 0:
                        result = "NotRecurring";
                        break;
                    case 1:
                        result = "Master appointment";
                        break;
                    case 2:
                        result = "Occurence";
                        break;
                    case 3:
                        result = "Recurrence exception";
                        break;
                }
                return result;
            }
        }

        public string ResourceString
        {
            get
            {
                // Each resource text is followed by "; ", including the last one. No resources
                // gives an empty string. This makes one page call per resource plus one for the
                // count.
                string resources = string.Empty;
                int count = CallMethod<int>("get_resources().get_count()");
                for (int i = 0; i < count; i++)
                {
                    string resourceText = CallMethod<string>(String.Format("get_resources().getResource({0}).get_text()", i));
                    resources += resourceText + "; ";
                }
                return resources;
            }
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Opens the edit form for the appointment
        /// </summary>
        public void Edit()
        {
            CallMethod(String.Format("get_radScheduler()._editAppointmentInline({0})", ClientSideLocator));
        }
        /// <summary>
        /// Deletes the appointment
        /// </summary>
        public void Delete()
        {
            CallMethod(String.Format("get_radScheduler()._deleteAppointment({0})", ClientSideLocator));
        }
        #endregion
        #region Public overrides
        public override void AssignElement(Element e)
        {
            // If the element does not fit the default locator, the code switches to the alternate
            // inner class and rebuilds the locator. This must happen before base.AssignElement so
            // that validation uses the rebuilt expression.
            if (!expressionList.Match(e))
            {
                renderModeIndex = 1;
                InitializeAppointmentLocator();
            }

            base.AssignElement(e);

            if (ValidateControl())
            {
                // This requires the appointment to sit inside a RadScheduler element.
                schedulerClientID = Parent<RadScheduler>().ID;
            }
        }
        #endregion

        #region Private methods
        private void InitializeAppointmentLocator()
        {
            string appointmentClass = "rsAptOut";
            //If the scheduler is in a resource render/timeline mode
            if (renderModeIndex == 1)
            {
                appointmentClass = "rsAptContent";
            }
            HtmlFindExpression outerAppointmentExpression = new HtmlFindExpression(
                "class=#/\\srsApt\\s|\\srsApt$|^rsApt\\s|rsApt$|^rsApt/",
                "tagname=div");

            HtmlFindExpression innerAppointmentExpression = new HtmlFindExpression(
                "class=" + appointmentClass,
                "tagname=div");

            // The inner div with the render-mode class is required one level below the outer rsApt
            // div.
            outerAppointmentExpression.AddHierarchyConstraint(
                new HierarchyConstraint(innerAppointmentExpression, 1));

            expressionList = outerAppointmentExpression;
        }
        #endregion
    }
}
