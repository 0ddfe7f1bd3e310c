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
    /// Action descriptor repsonsible for generating the code necessary to execute a DisplayModeChange commands.
    /// To have further control on the statements being executed modify Execute() method accordingly.
    /// </summary>
    [DataContract(Name = "RadCalendarViewUpAction")]
    [Serializable]
    public class CalendarViewUpAction : RadControlActionDescriptor
    {
        /// <summary>
        /// This holds the display mode expected after the view-up step; it is used only in the
        /// description, since Execute and ToCode call ViewUp without it.
        /// </summary>
        private CalendarDisplayMode mode;
        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarViewUpAction"/> class.
        /// </summary>
        public CalendarViewUpAction()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarViewUpAction"/> class.
        /// </summary>
        /// <param name="target">The target element of the action.</param>
        /// <param name="mode">The end display mode.</param>
        public CalendarViewUpAction(IFrameworkElement target, CalendarDisplayMode mode) :
            base("radcalendar",
            typeof(IRadCalendar), target)
        {
            // This value is computed by the caller (the current mode plus one in
            // CalendarTranslator), not read back from the control.
            this.mode = mode;
        }

        /// <summary>
        /// Gets or sets the end display mode.
        /// </summary>
        /// <value>The mode.</value>
        [DataMember(Name = "DisplayMode")]
        [Category("Execution"), Description("The end display mode Calendar value."), ReadOnly(true)]
        public CalendarDisplayMode DisplayMode
        {
            // The value is persisted as the "DisplayMode" data member.
            get { return mode; }
            set
            {
                // No change notification is raised; the property is shown read-only in the
                // designer.
                mode = value;
            }
        }

        /// <summary>
        /// Gets the description field value of this action.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get { 
                // The description shows the expected end mode, for example "view up to 'Months'."
                return string.Format("view up to '{0}'.",
                this.DisplayMode.ToString()); }
        }

        /// <summary>
        /// Execute the action.
        /// </summary>
        /// <param name="appHost">The ArtOfTest.WebAii.Silverlight.IApplication instance.</param>
        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            // ViewUp moves one level from whatever mode the calendar is in at replay, so the
            // outcome can differ from DisplayMode if the starting mode differs.
            ControlElement.CastAs<IRadCalendar>().ViewUp();
        }

        /// <summary>
        /// Generates the statement expected to represent this action in the generated test scripts.
        /// This is the method you need to override if you want more control on the generated output.
        /// </summary>
        public override void ToCode()
        {
            // The generated script calls ViewUp with no arguments, matching Execute.
            this.ToCodeTargetInvokeMethod("ViewUp");
        }
    }
}
