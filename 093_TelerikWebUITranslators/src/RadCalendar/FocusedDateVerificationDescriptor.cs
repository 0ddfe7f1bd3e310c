using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility;
namespace Telerik.Web.UI.Translators.RadCalendar
{
    /// <summary>
    /// Verifies the focused date of a RadCalendarHtml control
    /// <remarks>
    /// Note this descriptor is also a quick task and can
    /// be invoked from the element's context menu.
    /// </remarks>
    /// </summary>
    [Serializable]
    [DataContract(Name = "FocusedDateVerificationDescriptor")]
    public class FocusedDateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// The expected date; it is exposed and data-driven through FocusedDate.
        /// </summary>
        private DateTime calendarFocusedDate;

        /// <summary>
        /// IsOrIsNot is not set here, so it keeps whatever the base class gives it.
        /// </summary>
        public FocusedDateVerificationDescriptor(Element radCalendar, DateTime focusedDate)
             : base(radCalendar)
        {
            // The date is stored as given, time part included, and compared as a whole in Verify.
            calendarFocusedDate = focusedDate;

            // Important to include this or you will get unkown custom class type errors
            // at runtime from the RadControlException class
            TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendarHtmlControl));
        }
        
        /// <summary>
        /// Default constructor used for serialization. Please do not remove.
        /// </summary>
        public FocusedDateVerificationDescriptor() { }

        #region Properties

        /// <summary>
        /// Gets the Date currently focused in the Calendar.
        /// </summary>
        [DataMember(Name = "FocusedDate")]
        [Description("The Calendar focused date.")]
        [Category("Behavior")]
        [DataDriven]
        public DateTime FocusedDate { get { return calendarFocusedDate; } set { calendarFocusedDate = value; OnPropertyChanged("FocusedDate"); }}

        #endregion

        #region Descriptions

        /// <summary>
        /// Description of the verification. Describes what the
        /// verification will verify.
        /// <remarks>
        /// This is used for the automatically generated "Overridden Semantic Description"
        /// property and other informational purposes.
        /// </remarks>
        /// </summary>
        protected override string Description
        {
            get
            {
                // Only the short date is shown, so two dates that differ only in time read the
                // same here.
                return string.Format("focused date {0} '{1}'.",
                   IsOrIsNot== SimpleBooleanLogic.Is ? "is" : "is not", FocusedDate.ToShortDateString());
            }
        }

        /// <summary>
        /// This method tells the QuickTasks functionality on this element on
        /// what tasks this element supports.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // NOTE: IsSupported(..) to determine whether to show the quick task when dealing with
            // multiple controls of different types. This is needed because a given translator's ToCode(..) method
            // can get invoked on many ActiveElements over time. Sometimes we show quick tasks for all
            // ActiveElements, sometimes only the first one.
            return new IQuickTask[] { new FocusedDateQuickTask()};
        }

        #region Verification

        /// <summary>
        /// Compare the current ActiveBrowser RadCalendar focused date to this
        /// RadCalendar's focused date.
        /// </summary>
        public override void Verify(Browser targetBrowser)
        {
            // The actual RadCalendarHtmlControl that this element references
            RadCalendarHtmlControl radCalendar = ControlElement.As<RadCalendarHtmlControl>();

            // The calendar's focused date, read from the page when Verify runs.
            DateTime currentFocusedDate = radCalendar.FocusedDate;
            
            // Is fails on any difference, IsNot fails on equality; the full DateTime values are
            // compared, time included.
            if (IsOrIsNot==SimpleBooleanLogic.Is ? FocusedDate != currentFocusedDate : FocusedDate == currentFocusedDate)
            {   
                // If there is a difference we want to throw an exception.
                // VerificationException will record the verification that failed
                string message = "RadCalendar focused date verification failed";

                // Under IsNot the "expected" text is the actual date, since the failure is that
                // the two dates matched.
                string expected = IsOrIsNot == SimpleBooleanLogic.Is ?
                   FocusedDate.ToShortDateString() : currentFocusedDate.ToShortDateString();
                // Dates are reported in short form, using the current culture.
                throw new VerificationException(
                  targetBrowser, this, message, expected, currentFocusedDate.ToShortDateString());
            }
        }

        #endregion
        #endregion

        #region Methods

        #region GetCode

        /// <summary>
        /// Passes FocusedDate and the Is or IsNot flag, so generated code compares the same
        /// property against the same date.
        /// </summary>
        public override void ToCode()
        {
            // Make sure to call this
            base.ToCode();

            // The message used when the verification fails
            string message = "RadCalendar focused date verification failed";

            // Call the ToCode method on the RadControlVerification class
            // which will ad the element locator constructor, etc.
            ToCode(message,  typeof(RadCalendarHtmlControl), "FocusedDate",
               FocusedDate, IsOrIsNot == SimpleBooleanLogic.Is);
        }

        #endregion GetCode

        #endregion

    }
}
