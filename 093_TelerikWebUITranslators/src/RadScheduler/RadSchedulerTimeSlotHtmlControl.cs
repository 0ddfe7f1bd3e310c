using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    /// <summary>
    /// Custom control that represents a time slot within the RadScheduler control
    /// </summary>
    public class RadSchedulerTimeSlotHtmlControl : HtmlTableCell
    {
        #region Fields

        // Holds the locator for this custom control
        FindParam slocator;

        /// <summary>
        /// Holds a refernence to the parent RadScheduler control
        /// </summary>
        RadSchedulerHtmlControl parentScheduler;

        /// <summary>
        /// Holds the Id of the parent RadScheduler for client-side operations
        /// </summary>
        string parentSchedulerId;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public RadSchedulerTimeSlotHtmlControl() : base() { InitializeTableCellLocator(); }

        /// <summary>
        /// Constructor that takes element to be tied to this control
        /// </summary>
        /// <param name="element"></param>
        public RadSchedulerTimeSlotHtmlControl(Element element) : base(element) { InitializeTableCellLocator(); }

        #endregion

        #region Properties

        /// <summary>
        /// Gets this control's locator, used to find the actual element this control is tied to
        /// </summary>
        public override FindParam Locator
        {
            get
            {
                // Return a copy of the original search parameter
                return this.slocator;
            }
        }

        /// <summary>
        /// Retrieves the ClientSide locator of this control required to query navigate this control on the ClientSide
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // Asks the scheduler's active model to map the document-wide nth td to a time
                // slot; parentSchedulerId must already be set by AssignElement.
                return string.Format("$find('{0}').get_activeModel().getTimeSlotFromDomElement(document.getElementsByTagName('{1}')[{2}])",
                                parentSchedulerId, TagName, BaseElement.TagNameIndex);
            }
        }

        /// <summary>
        /// Gets the parent RadScheduler control of this control
        /// </summary>
        public RadSchedulerHtmlControl Scheduler
        {
            get { return parentScheduler; }
        }

        /// <summary>
        /// Gets whether the target time slot is for an All Day event
        /// </summary>
        public bool IsAllDay
        {
            get { return CallMethod<bool>("get_isAllDay()"); }
        }

        /// <summary>
        /// Gets the StartTime of the target time slot, formatted to a string by 
        /// the format supplied to the function.
        /// </summary>
        public string StartTime
        {
            get
            {
                // All-day slots are formatted without weekday and time, e.g. "05 March" against
                // "Tuesday 05 March 09:30"; hh is the 12-hour clock.
                string expando = IsAllDay ? "dd MMMM" : "dddd dd MMMM hh:mm";
                return CallMethod<string>(string.Format("get_startTime().format('{0}')", expando));
            }
        }

        /// <summary>
        /// When the TimeSlot target has a resource, this gets the resource text
        /// </summary>
        public string ResourceText
        {
            get
            {
                // Returns null when the first call yields null or an empty string, so callers must
                // check for null. A resource costs two script calls.
                if (!string.IsNullOrEmpty(CallMethod<string>("get_resource()")))
                {
                    return CallMethod<string>("get_resource().get_text()");
                }

                return null;
            }
        }

        #endregion

        #region Functions and Methods

        /// <summary>
        /// Called by the framework when this control is being utilized and assigned to a new element
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            // Call base first
            base.AssignElement(e);

            // Optional: Validate the AssignedElement if necessary
            try
            {
                // A wrong tag, a missing scheduler ancestor or a failure reading its id is
                // reported through AssignFailed and then rethrown.
                this.ValidateTag("td");                
                parentScheduler = this.Parent<RadSchedulerHtmlControl>();
                parentSchedulerId = parentScheduler.ID;
            }
            catch (Exception ex)
            {
                base.AssignFailed(ex);

                // Rethrow, cannot Assign this Element
                throw;
            }
        }

        public void InsertAppointment()
        {
            // Runs on the parent scheduler with this slot's client locator as the argument; needs
            // a successful AssignElement so parentScheduler is set.
            parentScheduler.CallMethod(string.Format("showInsertFormAt({0})", this.ClientSideLocator));
        }
        
        /// <summary>
        /// Initializes the locator for this HtmlTableCell
        /// </summary>
        private void InitializeTableCellLocator()
        {
            // Matches td cells whose class contains rsAptCreate.
            slocator = new FindParam("class=~rsAptCreate");
            slocator.TagName = "td";
        }

        #endregion
    }
}
