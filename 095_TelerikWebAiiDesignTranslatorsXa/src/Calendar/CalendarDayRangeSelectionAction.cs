using System;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using System.Windows.Forms;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.Common;
using System.ComponentModel;
using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ICalendarButton = Telerik.WebAii.Controls.Xaml.ICalendarButton;

namespace Telerik.WebAii.Design.Translators.Xaml.Calendar
{
    /// <summary>
    /// Action descriptor repsonsible for generating the code necessary to execute a DayRangeSelection commands.
    /// To have further control on the statements being executed modify Execute() method accordingly.
    /// </summary>
    [DataContract(Name = "CalendarDayRangeSelectionAction")]
    [Serializable]
    public class CalendarDayRangeSelectionAction : RadControlActionDescriptor
    {
        /// <summary>
        /// This holds the text of the first day in the dragged range.
        /// </summary>
        private string startDay;
        /// <summary>
        /// This holds the text of the last day; the range ends where the drag was released.
        /// </summary>
        private string endDay;
        /// <summary>
        /// This holds which match of the start text is meant, since a day number can appear twice
        /// in one month view.
        /// </summary>
        private int startOccurrence;
        /// <summary>
        /// This holds which match of the end text is meant.
        /// </summary>
        private int endOccurrence;

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarDayRangeSelectionAction"/> class.
        /// </summary>
        public CalendarDayRangeSelectionAction()
        {        
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarDayRangeSelectionAction"/> class.
        /// </summary>
        /// <param name="target">The target element of the action.</param>
        /// <param name="startButton">The start button of the range.</param>
        /// <param name="endButton">The end button of the range.</param>
        public CalendarDayRangeSelectionAction(IFrameworkElement target, ICalendarButton startButton, ICalendarButton endButton) :
            base("calendarview",
            typeof(ICalendarView), target)
        {
            // Only the text and occurrence of each button are copied; the button objects are not
            // kept, so the action can be serialized and replayed against a freshly loaded view.
            this.startDay = startButton.Text;
            this.startOccurrence = startButton.TextOccurrence;
            this.endDay = endButton.Text;
            this.endOccurrence = endButton.TextOccurrence;
        }

        /// <summary>
        /// Gets or sets the calendar start day text value.
        /// </summary>
        /// <value>The word.</value>
        [DataMember(Name = "StartDayText")]        
        [Category("Execution"), Description("The calendar start day text value.")]
        [DataDriven]
        public string StartDayText
        {
            // This property is DataDriven, so test data can replace the recorded start day.
            get { return startDay; }
            set
            {
                // No change notification is raised, unlike WindowButtonClickAction.ActionType.
                startDay = value;
            }
        }

        /// <summary>
        /// Gets or sets the calendar start day text occurrence value.
        /// </summary>
        /// <value>The start occurrence.</value>
        [DataMember(Name = "StartDayOccurrence")]
        [Category("Execution"), Description("The calendar start day occurrence value.")]
        [DataDriven]
        public int StartDayOccurrence
        {
            // The value is persisted as the "StartDayOccurrence" data member.
            get { return startOccurrence; }
            set
            {
                // This value should be changed together with StartDayText, since an occurrence
                // only has meaning for a given text.
                startOccurrence = value;
            }
        }

        /// <summary>
        /// Gets or sets the calendar end day text value.
        /// </summary>
        /// <value>The word.</value>
        [DataMember(Name = "EndDayText")]
        [Category("Execution"), Description("The calendar end day text value.")]
        [DataDriven]
        public string EndDayText
        {
            // This property is DataDriven, so test data can replace the recorded end day.
            get { return endDay; }
            set
            {
                // No change notification is raised.
                endDay = value;
            }
        }

        /// <summary>
        /// Gets or sets the calendar day end text occurrence value.
        /// </summary>
        /// <value>The end occurrence.</value>
        [DataMember(Name = "EndDayOccurrence")]
        [Category("Execution"), Description("The calendar end day occurrence value.")]
        [DataDriven]
        public int EndDayOccurrence
        {
            // The value is persisted as the "EndDayOccurrence" data member.
            get { return endOccurrence; }
            set
            {
                // This value should be changed together with EndDayText.
                endOccurrence = value;
            }
        }

        /// <summary>
        /// Gets the description field value of this action.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get {
                // Occurrences are left out of the description, for example "select day range from
                // '3' to '9'.".
                return string.Format("select day range from '{0}' to '{1}'.",
                this.StartDayText, this.EndDayText); }
        }

        /// <summary>
        /// Execute the action.
        /// </summary>
        /// <param name="appHost">The ArtOfTest.WebAii.Silverlight.IApplication instance.</param>
        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            // The arguments go in the order start text, start occurrence, end text, end
            // occurrence; ToCode emits them in the same order.
            ControlElement.CastAs<ICalendarView>().SelectDayRange(this.StartDayText, this.startOccurrence,
                this.endDay, this.endOccurrence);
        }

        /// <summary>
        /// Generates the statement expected to represent this action in the generated test scripts.
        /// This is the method you need to override if you want more control on the generated output.
        /// </summary>
        public override void ToCode()
        {
            // The generated call must keep the same argument order as Execute.
            this.ToCodeTargetInvokeMethod("SelectDayRange", StartDayText, StartDayOccurrence,
                EndDayText, EndDayOccurrence);
        }
    }
}
