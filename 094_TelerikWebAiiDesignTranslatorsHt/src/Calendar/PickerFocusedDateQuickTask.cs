/*
 * Offers a quick verification of the date that a RadPicker's popup has focused. Initialize reads
 * the picker's culture, its input time format and its type, then takes FocusedDate through the
 * typed wrapper that matches that type. DisplayMessage and GetTask use these stored values, so
 * they depend on Initialize having run first. A TimePicker has no focused date, and the task
 * reports itself unavailable for it.
 */
using System;
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Properties;

namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    public class PickerFocusedDateQuickTask:RadControlQuickTask
    {
        private DateTime focusedDate;
        private RadPickerControlType pickerType;
        /// <summary>
        /// Kept after Initialize because DisplayMessage reads InputTimeFormat from it again.
        /// </summary>
        private RadPicker radPicker;
        private string timeFormat;
        /// <summary>
        /// A culture name string. It is later resolved with CultureInfo.GetCultureInfo, so it must
        /// be a name that method accepts.
        /// </summary>
        private string currentCulture;

        protected override string DisplayMessage
        {
            get 
            {
                // Month/year pickers format with the picker's input format and culture. All other
                // types use the short date pattern of the current thread's culture.
                if (pickerType == RadPickerControlType.MonthYearPicker)
                {
                    return string.Format("focused month/year is '{0}'", this.focusedDate.ToString(radPicker.InputTimeFormat, System.Globalization.CultureInfo.GetCultureInfo(currentCulture)));
                }
                
                return string.Format("focused date is '{0}'", this.focusedDate.ToShortDateString());
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new PickerFocusedDateVerificationDescriptor(ControlElement, this.focusedDate, this.pickerType, this.timeFormat, currentCulture);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadPicker");

            this.radPicker = ControlElement.As<RadPicker>();
            // Falls back to the current thread culture's name when the picker reports no culture.
            currentCulture = radPicker.Culture != null ? radPicker.Culture : System.Globalization.CultureInfo.CurrentCulture.ToString();
            timeFormat = radPicker.InputTimeFormat;
            this.pickerType = radPicker.PickerType;
           
            // Each picker type is wrapped as its own control class to read FocusedDate. A type not
            // listed here leaves focusedDate at its default and still returns true.
            switch (this.pickerType)
            {
                case RadPickerControlType.DatePicker:
                    RadDatePicker datePicker = ControlElement.As<RadDatePicker>();
                    this.focusedDate = datePicker.FocusedDate;
                    break;
                case RadPickerControlType.DateTimePicker:
                    RadDateTimePicker dateTimePicker = ControlElement.As<RadDateTimePicker>();
                    this.focusedDate = dateTimePicker.FocusedDate;
                    break;
                case RadPickerControlType.MonthYearPicker:
                    RadMonthYearPicker myp = ControlElement.As<RadMonthYearPicker>();
                    this.focusedDate = myp.FocusedDate;
                    break;

                case RadPickerControlType.TimePicker:
                    // Time pickers have no focused date, so false is returned before the method
                    // reaches its final true.
                    return false;
            }
            return true;
        }
    }
}
