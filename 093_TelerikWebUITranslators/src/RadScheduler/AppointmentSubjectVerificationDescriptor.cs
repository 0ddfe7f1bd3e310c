/*
 * Verifies that a scheduler appointment's subject equals or differs from an expected string. The
 * constructor fixes the control name to "Appointment" and maps it to
 * RadSchedulerAppointmentHtmlControl. Verify reads Subject from the live control and throws
 * VerificationException when the is/is-not rule fails. ToCode emits the same comparison after the
 * base lookup code. GetQuickTasks offers an AppSubjectQuickTask.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using System.Drawing.Design;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;
using Telerik.Web.UI.Translators.Common;
using System.Runtime.Serialization;
using System.ComponentModel;
using System;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    [Serializable]
    [DataContract(Name="AppointmentSubjectVerificationDescriptor")]
    public class AppointmentSubjectVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Backing field for ExpectedSubject, filled from the constructor's text argument.
        /// </summary>
        private string subject;
        public AppointmentSubjectVerificationDescriptor(Element app, string text)
            : base("Appointment", app)
        {
            this.subject = text;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadSchedulerAppointmentHtmlControl));
        }

        //Should always have a parameter less constructor for serialization/deserialization
        public AppointmentSubjectVerificationDescriptor()
        { }

        [Category("Behavior")]
        [Description("The appointment subject to verify")]
        [DataDriven]
        [DataMember]
        public string ExpectedSubject
        {
            get { return subject; }
            set { subject = value; OnPropertyChanged("ExpectedSubject"); }
        }

        protected override string Description
        {
            get
            {
                return string.Format("appointment subject {0} '{1}'", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", subject.ToString());
            }
        }



        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new AppSubjectQuickTask() };
        }

        public override void Verify(ArtOfTest.WebAii.Core.Browser targetBrowser)
        {
            RadSchedulerAppointmentHtmlControl app = ControlElement.As<RadSchedulerAppointmentHtmlControl>();
            string txt = app.Subject;
            // String equality here is ordinal and case-sensitive, so "Meeting" and "meeting" count
            // as different subjects.
            if (
                (IsOrIsNot == SimpleBooleanLogic.Is && txt != ExpectedSubject)
                ||
                (IsOrIsNot == SimpleBooleanLogic.IsNot && txt == ExpectedSubject)
                )
            {

                // Example: with IsNot and an expected subject of "Review", an appointment titled
                // "Review" fails and reports expected "not Review" and actual "Review".
                string expectedValue = IsOrIsNot == SimpleBooleanLogic.Is ? ExpectedSubject.ToString() : "not " + ExpectedSubject;
                throw new VerificationException(targetBrowser, this, string.Format("Appointment subject verification failed"), expectedValue, txt.ToString());
            }
        }

        public override void ToCode()
        {
            //Add common verfication check and element retrieval code
            base.ToCode();

            string error = "Appointment subject verification failed";
            // Passes true for Is and false for IsNot, with the same failure message that Verify
            // uses.
            ToCode(error, typeof(RadSchedulerAppointmentHtmlControl), "Subject", ExpectedSubject, IsOrIsNot == SimpleBooleanLogic.Is);

        }
    }
}
