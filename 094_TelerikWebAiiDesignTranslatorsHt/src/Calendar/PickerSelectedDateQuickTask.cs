/*
 * Offers a quick verification of a RadPicker's selected date. Initialize switches the thread
 * culture to the picker's culture while it reads the value through the typed wrapper for the
 * picker type. For every type except a plain date picker it also keeps the input time format, and
 * then it restores the previous culture. DisplayMessage formats the stored date with that culture.
 * GetTask hands only the date to the descriptor, not the culture or format.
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
    public class PickerSelectedDateQuickTask : RadControlQuickTask
    {
        private DateTime selectedDate;
        /// <summary>
        /// A culture name used both to set the thread culture and to format the message.
        /// </summary>
        private string currentCulture;
        /// <summary>
        /// Stays null for date pickers. Only the time, date/time and month/year branches below
        /// assign it.
        /// </summary>
        private string currentTimeFormat;
        private RadPickerControlType pickerType;

        protected override string DisplayMessage
        {
            get 
            {
                // These defaults remain if pickerType matches no case, and the date text is then
                // empty.
                string type = "date/time";
                string date = string.Empty;

                switch (pickerType)
                {
                    case RadPickerControlType.TimePicker:
                        type = "time";
                        // Time, date/time and month/year pickers all use the picker's own input
                        // format in its culture. They differ only in the noun placed in the
                        // message.
                        date = this.selectedDate.ToString(this.currentTimeFormat, System.Globalization.CultureInfo.GetCultureInfo(currentCulture));
                        break;
                    case RadPickerControlType.DatePicker:
                        type = "date";
                        // The short date pattern of the picker's culture.
                        date = this.selectedDate.ToString("d", new System.Globalization.CultureInfo(this.currentCulture));
                        break;
                    case RadPickerControlType.DateTimePicker:
                        type = "date/time";
                        date = this.selectedDate.ToString(this.currentTimeFormat, System.Globalization.CultureInfo.GetCultureInfo(currentCulture));
                        break;
                    case RadPickerControlType.MonthYearPicker:
                        type = "month/year";
                        date = this.selectedDate.ToString(this.currentTimeFormat, System.Globalization.CultureInfo.GetCultureInfo(currentCulture));
                        break;
                }
                   
                
                // The enum name is prefixed by concatenation. For a DatePicker the result reads
                // "DatePicker selected date is '…'", with the short date text in the quotes.
                return string.Format(pickerType + " selected {0} is '{1}'", type, date);
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new PickerSelectedDateVerificationDescriptor(this.ControlElement, this.selectedDate);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadPicker");
            RadPicker picker = this.ControlElement.As<RadPicker>();
            // Falls back to the thread's current culture name when the picker has no culture of
            // its own.
            currentCulture = picker.Culture != null ? picker.Culture : System.Globalization.CultureInfo.CurrentCulture.ToString();
            // Changes the culture of the calling thread while the picker values are read.
            System.Globalization.CultureInfo previousCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(currentCulture);
            this.pickerType = picker.PickerType;
            switch(this.pickerType)
            {
                 // Date pickers do not set currentTimeFormat. Their message uses the short date
                 // pattern instead.
                 case RadPickerControlType.DatePicker:
                     RadDatePicker datePicker = this.ControlElement.As<RadDatePicker>();
                    this.selectedDate = datePicker.SelectedDate;
                    break;
                 case RadPickerControlType.DateTimePicker:
                 // Date/time and month/year pickers share one branch and read through the base
                 // RadPicker wrapper instead of a subclass.
                 case RadPickerControlType.MonthYearPicker:
                     RadPicker dateTimePicker = this.ControlElement.As<RadPicker>();
                    this.selectedDate = dateTimePicker.SelectedDate;
                    this.currentTimeFormat = dateTimePicker.InputTimeFormat;
                    break;
                 case RadPickerControlType.TimePicker:
                    RadTimePicker timePicker = this.ControlElement.As<RadTimePicker>();
                    this.selectedDate = timePicker.SelectedDate;
                    this.currentTimeFormat = timePicker.InputTimeFormat;
                    break;

            }
            // Puts back the culture saved before the switch.
            System.Threading.Thread.CurrentThread.CurrentCulture = previousCulture;
            // An unset selection shows up as DateTime.MinValue, and the task is then not offered.
            return selectedDate != DateTime.MinValue;
        }

    }
}
