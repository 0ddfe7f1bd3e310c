/*
 * Verifies that a scheduler appointment is or is not an all-day appointment. Verify reads the live
 * IsAllDay flag from the appointment control and compares it with the Is or IsNot choice, throwing
 * a verification exception on a mismatch. ToCode emits the same check against the IsAllDay
 * property. Text only labels the description; it is not used to find the appointment or in the
 * failure message.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Exceptions;
using System.Runtime.Serialization;


namespace Telerik.Web.UI.Translators.RadScheduler
{
    #region AppointmentIsAllDayVerificationDescriptor class
    [DataContract(Name = "AppointmentIsAllDayVerificationDescriptor")]
    [Serializable]
    public class AppointmentIsAllDayVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {

        /// <summary>
        /// Label shown in the description only.
        /// </summary>
        string text;


        /// <summary>
        /// appState true expects an all-day appointment; false expects one that is not. The
        /// appointment control type is registered under ControlName.
        /// </summary>
        public AppointmentIsAllDayVerificationDescriptor(Element app, string text, bool appState)
            : base("Appointment", app)
        {
            this.IsOrIsNot = appState ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.text = text;
            TargetsCustomControlTypes.Add( this.ControlName,typeof( RadSchedulerAppointmentHtmlControl));

        }


        /// <summary>
        /// Leaves the text null and registers no control type.
        /// </summary>
        public AppointmentIsAllDayVerificationDescriptor() { }

        [DataDriven]
        [DataMember]
        [Description("The appointment text to verify")]
        [Category("Behavior")]
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                this.text = value;
                OnPropertyChanged("Text");
            }
        }

        protected override string Description
        {
            get
            {
                // For example, text Standup with IsNot gives "with text 'Standup' is not all day
                // ", with a trailing space.
                return string.Format("with text '{0}' {1} all day ", text, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // A new quick-task array is built on each call.
            return new IQuickTask[] 
            { 
               new AppointmentIsAllDayQuickTask()
            };
        }

        public override void Verify( Browser targetBrowser )
        {
            var target = ControlElement.As<RadSchedulerAppointmentHtmlControl>();

            bool actualValue = target.IsAllDay;

            bool expectedValue = IsOrIsNot == SimpleBooleanLogic.Is;

            // Fails whenever the live flag differs from the expected one. For example, IsNot with
            // an all-day appointment gives expected False and actual True.
            if (expectedValue != actualValue)
            {
                throw new VerificationException(targetBrowser, this,
                    string.Format("Appointment state verification failed"),
                    expectedValue.ToString(), actualValue.ToString());
            }
        }

        public override void ToCode()
        {
            base.ToCode();

            // Verify and the generated code share the same fixed message, which leaves out the
            // appointment text.
            string errorMessage = "Appointment state verification failed";

            // Generated code reads IsAllDay from the appointment control and expects it to equal
            // the Is choice.
            ToCode(
                errorMessage,                                                   // Failure exception message
                typeof(RadSchedulerAppointmentHtmlControl),                    // Startup HtmlControlType
                "IsAllDay",                                         // Control property to gather from startup control before verification
                this.IsOrIsNot == SimpleBooleanLogic.Is                 // Expected value of the property above
            );
        }
    }
    #endregion

}
