/*
 * Checks whether a date picker's focused date equals or differs from an expected date, both during
 * replay and in generated code. The constructor fixes the control name to "RadPicker" and maps it
 * to RadPickerHtmlControl. Verify reads FocusedDate from the live control and throws
 * VerificationException when the is/is-not rule fails. ToCode emits the same check through the
 * base ToCode overload. GetQuickTasks offers a PickerFocusedDateQuickTask alongside this
 * descriptor.
 */
using System;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.Drawing.Design;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    [Serializable]
    [DataContract(Name = "PickerFocusedDateVerificationDescriptor")]
    public class PickerFocusedDateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private DateTime focusedDate;

        public PickerFocusedDateVerificationDescriptor(Element radPicker, DateTime focusedDate)
            : base("RadPicker", radPicker)
        {
            this.focusedDate = focusedDate;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadPickerHtmlControl));
        }

        //Should always have a parameter less constructor for serialization/deserialization
        public PickerFocusedDateVerificationDescriptor()
        { }

        [DataMember(Name = "FocusedDate")]
        [Category("Behavior")]
        [DataDriven]
        [Description("The Picker focused date.")]
        public DateTime FocusedDate
        {
            get { return focusedDate; }
            set { focusedDate = value; OnPropertyChanged("FocusedDate"); }
        }

        protected override string Description
        {
            get
            {
                // Shows only the date part, in the current culture's short date format.
                return string.Format("focused date {0} '{1}'", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", FocusedDate.ToShortDateString());
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PickerFocusedDateQuickTask() };
        }

        public override void Verify(ArtOfTest.WebAii.Core.Browser targetBrowser)
        {
            RadPickerHtmlControl picker = this.ControlElement.As<RadPickerHtmlControl>();
            DateTime value = picker.FocusedDate;

            // DateTime equality compares the full value, time of day included. Two dates on the
            // same day with different times therefore count as different, even though the messages
            // below show the same short date.
            if ((IsOrIsNot == SimpleBooleanLogic.Is && FocusedDate != value) || (IsOrIsNot == SimpleBooleanLogic.IsNot && FocusedDate == value))
            {
                String error = "RadPicker focused date verification failed";

                // In the is-not case the check failed because both dates are equal, so the actual
                // value also serves as the expected text.
                String expectedResult = IsOrIsNot == SimpleBooleanLogic.Is ? FocusedDate.ToShortDateString() : value.ToShortDateString();
                throw new VerificationException(targetBrowser, this, error, expectedResult, value.ToShortDateString());
            }
        }

        public override void ToCode()
        {
            //Add common verfication check and element retrieval code
            base.ToCode();

            string error = "RadPicker focused date verification failed";
            // Passes true for Is and false for IsNot, with the same failure message that Verify
            // uses.
            ToCode(error, typeof(RadPickerHtmlControl), "FocusedDate", FocusedDate, IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
