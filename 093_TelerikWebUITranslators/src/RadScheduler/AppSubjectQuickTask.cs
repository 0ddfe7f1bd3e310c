/*
 * Turns a scheduler appointment into a quick verification of its subject. Initialize views the
 * element as a scheduler appointment and stores its subject. DisplayMessage and GetTask both read
 * that stored subject, so they rely on Initialize having run first.
 */
using Telerik.Web.UI.Translators.Common;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    public class AppSubjectQuickTask : RadControlQuickTask
    {
        string subject;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("subject is '{0}'", subject);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new AppointmentSubjectVerificationDescriptor(ControlElement, subject);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "Appointment");
            RadSchedulerAppointmentHtmlControl app = currentElement.As<RadSchedulerAppointmentHtmlControl>();

            subject = app.Subject;

            // Returns false when the subject is null or empty, which rejects the task for that
            // appointment. The field has already been set by then.
            return (!string.IsNullOrEmpty(app.Subject));
        }
    }
}
