using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wrapper for the Scheduler's TimeSlot
    /// </summary>
    public class SchedulerTimeSlot : HtmlTableCell
    {
        private IFindExpression expressionList;

        private RadScheduler parentScheduler;
        private string parentSchedulerId;

        /// <summary>
        /// Constructor
        /// </summary>
        public SchedulerTimeSlot()
            : base()
        {
            InitializeTableCellLocator();
        }

        /// <summary>
        /// Constructor called by the framework internally. This constructor is
        /// called when wrapping an existing browser element as a HtmlControl.
        /// </summary>
        /// <param name="element">Element reference that will be wrapped as
        /// an HtmlControl.</param>
        public SchedulerTimeSlot(Element element)
            : base(element)
        {
            InitializeTableCellLocator();
        }

        #region Framework internals

        /// <summary>
        /// Overrides LocatorExpressionComponents
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }

        /// <summary>
        /// Override of ClientSideLocator. Returns the scheduler's client-side object findString
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // The scheduler is looked up by its ID on every call, so this is only valid after
                // AssignElement has set parentSchedulerId.
                return string.Format("$find('{0}').get_activeModel().getTimeSlotFromDomElement({1})",
                    parentSchedulerId,
                    this.GetElementByTagNameClientSideLocator);
            }
        }

        /// <summary>
        /// Parent scheduler
        /// </summary>
        public RadScheduler Scheduler
        {
            get { return parentScheduler; }
        }

        /// <summary>
        /// Slot type
        /// </summary>
        public bool IsAllDay
        {
            get { return CallMethod<bool>("get_isAllDay()"); }
        }

        /// <summary>
        /// Slot start time
        /// </summary>
        public string StartTime
        {
            get
            {
                // All-day slots carry no meaningful hour, so only day and month are formatted for
                // them; other slots add weekday and 12-hour time.
                string format = this.IsAllDay ? "dd MMMM" : "dddd dd MMMM hh:mm";
                return CallMethod<string>(String.Format("get_startTime().format('{0}')", format));
            }
        }

        /// <summary>
        /// Normal text for the current time slot's resource
        /// </summary>
        public string ResourceText
        {
            get
            {
                // The resource is checked first so that a slot with no resource returns null
                // instead of failing on get_text().
                if (!string.IsNullOrEmpty(CallMethod<string>("get_resource()")))
                    return CallMethod<string>("get_resource().get_text()");
                return null;
            }
        }

        /// <summary>
        /// Assigns the scheduler's time slot html element
        /// </summary>
        /// <param name="e">Element representing this control</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // Any failure in tag validation or parent lookup is reported through AssignFailed and
            // then rethrown, so the caller still sees the original exception.
            try
            {
                // Validate Element
                ValidateTag("td");

                // The parent scheduler is captured once at assignment; later calls reuse this ID
                // and do not search the page again.
                parentScheduler = Parent<RadScheduler>();
                parentSchedulerId = parentScheduler.ID;
            }
            catch (Exception ex)
            {
                this.AssignFailed(ex);
                throw;
            }
        }

        /// <summary>
        /// Show the insert appointment form from the current time slot
        /// </summary>
        public void InsertAppointment()
        {
            // The insert form is opened through the scheduler's client object, passing this slot's
            // client-side object as the position.
            parentScheduler.CallMethod(String.Format("showInsertFormAt({0})", this.ClientSideLocator));
        }

        /// <summary>
        /// Initialize the element locator
        /// </summary>
        private void InitializeTableCellLocator()
        {
            // Matches td cells whose class contains rsAptCreate.
            expressionList = new HtmlFindExpression("class=~rsAptCreate", "tagname=td");
        }

        #endregion
    }
}
