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

namespace Telerik.WebAii.Design.Translators.Xaml.Calendar
{
    /// <summary>
    /// Action descriptor repsonsible for generating the code necessary to execute a ButtonSelection commands.
    /// To have further control on the statements being executed modify Execute() method accordingly.
    /// </summary>
    [DataContract(Name = "RadCalendarButtonSelectionAction")]
    [Serializable]
    public class CalendarButtonSelectionAction : RadControlActionDescriptor
    {
        /// <summary>
        /// This holds the visible button text, such as a day number; the text alone can be
        /// ambiguous within one view.
        /// </summary>
        private string itemText;
        /// <summary>
        /// This holds which match of ItemText is meant when the same text appears more than once in
        /// the view; for example, "1" can appear both for the current month and for the next
        /// month's overflow days.
        /// </summary>
        private int textOccurrence;

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarButtonSelectionAction"/> class.
        /// </summary>
        public CalendarButtonSelectionAction()
        { 
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarButtonSelectionAction"/> class.
        /// </summary>
        /// <param name="target">The target element of the action.</param>
        /// <param name="itemText">The text of the item to be selected.</param>
        /// <param name="textOccurrence">The text occurrence of the item to be selected.</param>
        public CalendarButtonSelectionAction(IFrameworkElement target, string itemText, int textOccurrence) :
            base("calendarview",
            typeof(ICalendarView), target)
        {
            // The text and the occurrence are stored as a pair; replay uses both to pick the same
            // button again.
            this.itemText = itemText;
            this.textOccurrence = textOccurrence;
        }

        /// <summary>
        /// Gets or sets the calendar button text value.
        /// </summary>
        /// <value>The text.</value>
        [DataMember(Name = "ItemText")]
        [Category("Execution"), Description("The calendar button text value."), ReadOnly(true)]
        public string ItemText
        {
            // The value is persisted as the "ItemText" data member.
            get { return itemText; }
            set
            {
                // No change notification is raised here, unlike the DataDriven window action, and
                // the property is shown read-only in the designer.
                itemText = value;
            }
        }

        /// <summary>
        /// Gets or sets the calendar button text occurrence.
        /// </summary>
        /// <value>The Text occurrence.</value>
        [DataMember(Name = "TextOccurrence")]
        [Category("Execution"), Description("The button text occurrence in the view."), ReadOnly(true)]
        public int TextOccurrence
        {
            // The value is persisted as the "TextOccurrence" data member.
            get { return textOccurrence; }
            set
            {
                // This value must agree with the occurrence numbering that
                // ICalendarView.ButtonClick uses.
                textOccurrence = value;
            }
        }

        /// <summary>
        /// Gets the description field value of this action.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            // Only the text appears in the step description, so two steps that differ only by
            // occurrence look the same in the UI.
            get { return string.Format("select '{0}' action.",
                this.ItemText); }
        }

        /// <summary>
        /// Execute the action.
        /// </summary>
        /// <param name="appHost">The ArtOfTest.WebAii.Silverlight.IApplication instance.</param>
        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            // The target is the calendar view that contains the button, not the button itself, so
            // the button is found by text and occurrence at replay time.
            ControlElement.CastAs<ICalendarView>
                ().ButtonClick(this.ItemText, this.TextOccurrence);
        }

        /// <summary>
        /// Generates the statement expected to represent this action in the generated test scripts.
        /// This is the method you need to override if you want more control on the generated output.
        /// </summary>
        public override void ToCode()
        {
            // The generated code passes the same two arguments in the same order as Execute, so
            // recorded playback and generated script behave alike.
            this.ToCodeTargetInvokeMethod("ButtonClick", this.ItemText, this.TextOccurrence);
        }
    }
}
