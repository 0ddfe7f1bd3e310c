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
    /// Action descriptor repsonsible for generating the code necessary to execute a PreviousNextNavigation commands.
    /// To have further control on the statements being executed modify Execute() method accordingly.
    /// </summary>
    [DataContract(Name = "RadCalendarPrevNextNavigationAction")]
    [Serializable]
    public class CalendarPreviousNextNavigationAction : RadControlActionDescriptor
    {
        /// <summary>
        /// This holds the name of the clicked repeat button; only "MoveLeft" and "MoveRight" are
        /// acted on.
        /// </summary>
        private string buttonName;

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarPreviousNextNavigationAction"/> class.
        /// </summary>
        public CalendarPreviousNextNavigationAction()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarPreviousNextNavigationAction"/> class.
        /// </summary>
        /// <param name="target">The target element of the action.</param>
        /// <param name="buttonName">The name of the navigation button.</param>
        public CalendarPreviousNextNavigationAction(IFrameworkElement target, string buttonName) :
            base("radcalendar",
            typeof(IRadCalendar), target)
        {
            // The name comes from the repeat button's Name when recording in CalendarTranslator.
            this.buttonName = buttonName;
        }

        /// <summary>
        /// Gets or sets the calendar navigation button name.
        /// </summary>
        /// <value>The name.</value>
        [DataMember(Name = "ButtonName")]
        [Category("Execution"), Description("The calendar navigation button name."), ReadOnly(true)]
        public string ButtonName
        {
            // The value is persisted as the "ButtonName" data member.
            get { return buttonName; }
            set
            {
                // No change notification is raised; the property is shown read-only in the
                // designer.
                buttonName = value;
            }
        }

        /// <summary>
        /// Gets the description field value of this action.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            // The raw button name is shown, for example "'MoveLeft' action.".
            get { return string.Format("'{0}' action.",
                this.ButtonName); }
        }

        /// <summary>
        /// Execute the action.
        /// </summary>
        /// <param name="appHost">The ArtOfTest.WebAii.Silverlight.IApplication instance.</param>
        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            // The calendar is looked up and cast fresh for each execution.
            IRadCalendar targetRadCalendar = ControlElement.CastAs<IRadCalendar>();

            // Button names are compared by exact, case-sensitive string; any other name does
            // nothing.
            switch (this.ButtonName)
                {
                    // The template button name "MoveLeft" maps to the API method ScrollLeft.
                    case "MoveLeft":
                        targetRadCalendar.ScrollLeft();
                        break;

                    // The template button name "MoveRight" maps to ScrollRight.
                    case "MoveRight":
                        targetRadCalendar.ScrollRight();
                        break;                
                }
        }

        /// <summary>
        /// Generates the statement expected to represent this action in the generated test scripts.
        /// This is the method you need to override if you want more control on the generated output.
        /// </summary>
        public override void ToCode()
        {
            // This starts as null and is set only for the two known button names.
            string methodName = null;
            // This mapping must stay in step with the switch in Execute, so that generated code
            // calls the same method that replay does.
            switch (this.ButtonName)
                {
                    case "MoveLeft":
                        methodName = "ScrollLeft";
                        break;

                    case "MoveRight":
                        methodName = "ScrollRight";                        
                        break;                
                }
            
            // The mapped method name is emitted with no arguments.
            this.ToCodeTargetInvokeMethod(methodName);
        }
    }
}
