using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design.Exceptions;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    /// <summary>
    /// Describes an action that verifies number of selected dates.
    /// </summary>
    [DataContract(Name = "SelectedDatesCountVerificationDescriptor")]
    [Serializable]
    public class SelectedDatesCountVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected number of selected dates; zero means none are selected.
        /// </summary>
        private int selectedDatesCount;

        /// <summary>
        /// Initialize the instance of <see cref="SelectedDatesCountVerificationDescriptor"/>.
        /// </summary>
        /// <param name="radCalendar">RadCalendar that designate an instance of <see cref="RadCalendar"/> class.</param>
        /// <param name="selectedDatesCount">Value to compare with.</param>
        public SelectedDatesCountVerificationDescriptor(Element radCalendar, int selectedDatesCount)
            : base(radCalendar)
        {
            this.selectedDatesCount = selectedDatesCount;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendarHtmlControl));
        }

        /// <summary>
        /// Default constructor of SelectedDatesCountVerificationDescriptor
        /// </summary>
        public SelectedDatesCountVerificationDescriptor() :
            base()
        {
        }

        /// <summary>
        /// The selected dates count.
        /// </summary>
        [Description("The selected dates count.")]
        [Category("Behavior")]
        [DataMember(Name = "SelectedDatesCount")]
        [DataDriven]
        public int SelectedDatesCount
        {
            get
            {
                return this.selectedDatesCount;
            }
            set
            {
                this.selectedDatesCount = value;
                this.OnPropertyChanged("SelectedDatesCount");
            }
        }

        /// <summary>
        /// Gets a short description of this VerificationDescriptor for documentation.
        /// </summary>
        protected override string Description
        {
            get
            {
                // A zero count prints as "no dates are selected" even in is-not mode, so the text
                // does not show the negation.
                if (selectedDatesCount == 0)
                {
                    return String.Format("no dates are selected.");
                }
                return String.Format("number of selected dates {0} '{1}'.",
                    IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", selectedDatesCount.ToString());
            }
        }
        /// <summary>
        /// This method returns an array of QuickTasks available for this VerificationDescriptor type, if
        /// quick tasks are available.
        /// </summary>
        /// <returns>Returns an array of QuickTasks available for this VerificationDescriptor type, if
        /// quick tasks are available.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SelectedDatesCountQuickTask() };
        }
        /// <summary>
        /// Executes the verification.
        /// </summary>
        /// <param name="targetBrowser">Target browser instance.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadCalendarHtmlControl radCalendar = ControlElement.As<RadCalendarHtmlControl>();
            int actual = radCalendar.SelectedDates.Count;

            // "Is" fails on a mismatch and "is not" fails on a match; for example, expected 2 with
            // actual 2 throws only in is-not mode.
            if (IsOrIsNot == SimpleBooleanLogic.Is ? selectedDatesCount != actual : selectedDatesCount == actual)
            {
                string message = "RadCalendar selected dates count verification failed.";
                // In is-not mode this reports the actual count as the expected text, so both
                // values in the message are equal.
                string expected = IsOrIsNot == SimpleBooleanLogic.Is ? SelectedDatesCount.ToString() : actual.ToString();
                throw new VerificationException(targetBrowser, this, message,
                    expected, actual.ToString());
            }
        }

        /// <summary>
        /// This method is used for code generation. The output code string will be added in the test case.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            string message = "RadCalendar selected dates count verification failed.";
            // Generated code reads SelectedDates.Count, the same value Verify compares.
            ToCode(message, typeof(RadCalendarHtmlControl), "SelectedDates.Count", SelectedDatesCount, IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
