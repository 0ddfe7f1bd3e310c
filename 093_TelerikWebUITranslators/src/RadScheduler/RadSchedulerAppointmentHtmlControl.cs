using System;
using System.Globalization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    /// <summary>
    /// Control class for the appointment element. Exposes properties and methods of the RadScheduler Appointment client-side object.
    /// </summary>
    public class RadSchedulerAppointmentHtmlControl : HtmlDiv
    {
        #region Ctors (2)

        /// <summary>
        /// Initializes a new instance of the <see cref="RadSchedulerAppointmentHtmlControl"/> class.
        /// </summary>
        public RadSchedulerAppointmentHtmlControl()
        {
            InitializeAppointmentLocator();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadSchedulerAppointmentHtmlControl"/> class.
        /// </summary>
        /// <param name="element">Element underlying this custom control.</param>
        public RadSchedulerAppointmentHtmlControl(Element element)
            : base(element)
        {
            InitializeAppointmentLocator();
        }

        #endregion
        #region Properties (9)
        /// <summary>
        /// Gets the client-side locator to use to find a client-side instance of this control.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // Relies on schedulerClientID, set only when AssignElement validates; before that
                // the script passes an empty or null scheduler id.
                return string.Format("$find('{0}').getAppointmentFromDomElement($get('{1}'))", schedulerClientID, ID);
            }
        }

        /// <summary>
        /// Gets the locator parameters used to find this control.
        /// </summary>
        public override FindParam Locator
        {
            get { return slocator; }
        }

        public string Subject
        {
            get
            {
                return CallMethod<string>("get_subject()");
            }
        }

        public string Tooltip
        {
            get
            {
                return CallMethod<string>("get_toolTip()");
            }
        }

        /// <summary>
        /// Gets the start time of the Appointment as DateTime object
        /// </summary>
        public DateTime Start
        {
            get
            {
                //set the desired format
                string format = CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern;

                // Formats the client date with the current culture's full pattern so the text can
                // be read back into a DateTime; the browser and test machine cultures must agree.
                return CallMethod<DateTime>(string.Format("get_start().format(\"{0}\")", format));
            }
            set
            {
                // Sends DateTime's default string form to the client, so what the client parses
                // depends on the test machine's culture.
                CallMethod<DateTime>(string.Format("set_start('{0}')", value));
            }
        }

        /// <summary>
        /// Gets the end time of the Appointment as DateTime object
        /// </summary>
        public DateTime End
        {
            get
            {
                //set the desired format
                string format = CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern;

                return CallMethod<DateTime>(string.Format("get_end().format(\"{0}\")", format));
            }
            set
            {
                CallMethod<DateTime>(string.Format("set_end('{0}')", value));
            }
        }

        /// <summary>
        /// Gets the duration of the Appointment in minutes
        /// </summary>
        public int Duration
        {
            get
            {
                return CallMethod<int>("get_duration()");
            }
        }

        /// <summary>
        /// Determines if the Appointment is all-day period
        /// </summary>
        public bool IsAllDay
        {
            get
            {
                DateTime start = Start;
                DateTime end = End;
                // All-day means both ends at midnight and a positive duration; seconds are
                // ignored. Start 00:00 and end 00:00 the next day with duration 1440 counts.
                return start.Hour == 0 && start.Minute == 0 && end.Hour == 0 && end.Minute == 0 && Duration > 0;
            }
        }

        /// <summary>
        /// Gets the recurrence state of the Appointment as string
        /// </summary>
        public string RecurrenceState
        {
            get
            {
                int state = CallMethod<int>("get_recurrenceState()");
                string returnValue = string.Empty;
                // Maps the client recurrence state numbers 0 to 3 to text; any other value gives
                // an empty string.
                switch (state)
                {
                    case 0:
                        returnValue = "NotRecurring";
                        break;
                    case 1:
                        returnValue = "Master appointment";
                        break;
                    case 2:
                        returnValue = "Occurence";
                        break;
                    case 3:
                        returnValue = "Recurrence exception";
                        break;
                    default:
                        break;
                }

                return returnValue;
            }
        }

        #endregion

        #region Methods (3)

        /// <summary>
        /// Edits the Appointment
        /// </summary>
        public void Edit()
        {
            // Builds the script from ClientSideLocator, so it needs the parent scheduler id set by
            // AssignElement.
            CallMethod(string.Format("get_radScheduler()._editAppointmentInline({0})", this.ClientSideLocator));
        }

        /// <summary>
        /// Deletes an appointment
        /// </summary>
        public void Delete()
        {
            CallMethod(string.Format("get_radScheduler()._deleteAppointment({0})", this.ClientSideLocator));
        }

        /// <summary>
        /// Assigns the specified element to this control.
        /// </summary>
        /// <param name="e">Element underlying this custom control</param>
        public override void AssignElement(Element e)
        {
            //Set the element.
            base.AssignElement(e);

            //Validate current control
            if (ValidateControl())
            {
                // Caches the parent scheduler id for ClientSideLocator; if validation fails the id
                // is not set.
                this.schedulerClientID = Parent<RadSchedulerHtmlControl>().ID;
            }
        }

        #endregion
        #region Helpers

        private void InitializeAppointmentLocator()
        {
            slocator = new FindParam("class=~rsApt");
            slocator.TagName = "div";
            FindParam parent = new FindParam("class=~rsWrap");
            parent.TagName = "div";
            // Constraint: the appointment div must lie inside a div whose class contains rsWrap;
            // -1 is passed as the constraint's first argument.
            slocator.Constraints = new FindParamConstraint[] { new FindParamConstraint(-1, parent) };
        }
        #endregion
        #region Private fields

        private FindParam slocator;
        private string schedulerClientID;
        #endregion
    }
}
