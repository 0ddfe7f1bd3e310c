/*
 * Verifies whether a scheduler's calendar is showing, and emits the same check as code. The
 * constructor fixes the expected state as Is or IsNot from a boolean. Verify compares it with
 * CalendarVisible on the live scheduler, and ToCode passes the same property name and expectation
 * to the base generator. GetQuickTasks offers a single calendar visibility quick task.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    [global::System.Serializable]
    [DataContract(Name = "CalendarVisibleVerificationDescriptor")]
    public class CalendarVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Constructors (2) 

        public CalendarVisibleVerificationDescriptor(
            Element scheduler,
            bool value)
            : base(scheduler)
        {
            // A captured value of false yields IsNot, so the descriptor expects the calendar to
            // stay hidden.
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadSchedulerHtmlControl));

        }

        public CalendarVisibleVerificationDescriptor()
        {
        }

        #endregion Constructors 

        #region Properties (1) 

        protected override string Description
        {
            get
            {
                // Reads "calendar is visible" for Is and "calendar is not visible" otherwise.
                return string.Format("calendar {0} visible", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        #endregion Properties 

        #region Methods (2) 

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new CalendarVisibleQuickTask() };
        }

        public override void Verify(Browser targetBrowser)
        {
            RadSchedulerHtmlControl scheduler = ControlElement.As<RadSchedulerHtmlControl>();

            // Verify reads CalendarVisible, the same property the generated code names.
            bool isCalendarVisible = scheduler.CalendarVisible;

            bool verificationResult = IsOrIsNot == SimpleBooleanLogic.Is;

            // Example: expecting Is while the calendar is hidden gives expected True and actual
            // False, and the step fails with a VerificationException.
            if (isCalendarVisible != verificationResult)
            {
                throw new VerificationException(targetBrowser, this,
                    string.Format("Scheduler calendar visibility verification failed"),
                     verificationResult.ToString(), isCalendarVisible.ToString());
            }
        }

        public override void ToCode()
        {
            base.ToCode();

            // Kept identical to the failure text in Verify.
            string message = "Scheduler calendar visibility verification failed";
            ToCode(message, typeof(RadSchedulerHtmlControl), "CalendarVisible", IsOrIsNot == SimpleBooleanLogic.Is);
        }

        #endregion Methods 
    }
}
