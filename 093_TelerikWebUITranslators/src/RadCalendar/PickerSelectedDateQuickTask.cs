using System;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.Web.UI.Translators.Common;
using System.Globalization;
using System.Threading;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    public class PickerSelectedDateQuickTask : RadControlQuickTask
    {
        DateTime selectedDate;
        string currentCulture;
        RadPickerControlType pickerType;

        protected override string DisplayMessage
        {
            get
            {
                string type = "date/time";
                string dateString = string.Empty;
                // The short date and time strings below are formatted in the picker's culture.
                CultureInfo culture = new CultureInfo(currentCulture);
                switch (this.pickerType)
                {
                    case RadPickerControlType.TimePicker:
                        type = "time";
                        dateString = selectedDate.ToString("t", culture);
                        break;
                    case RadPickerControlType.DatePicker:
                        type = "date";
                        dateString = selectedDate.ToString("d", culture);
                        break;
                    case RadPickerControlType.DateTimePicker:
                        type = "date/time";
                        dateString = selectedDate.ToString(CultureInfo.GetCultureInfo(currentCulture));
                        break;
                }

                // The picker type goes into the format string itself. Any brace characters in its
                // name would therefore be taken as format placeholders.
                return string.Format(pickerType + " selected {0} is '{1}'", type, dateString);
            }
        }

        /// <summary>
        /// Returns a "VerificationDescriptor" version of this QuickTask.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new PickerSelectedDateVerificationDescriptor(ControlElement, selectedDate);
        }

        /// <summary>
        /// This method is called when the quick task associated this
        /// verification is invoked.
        /// The quick task should return true or false depending on if
        /// the quick task can be applied on this element.
        /// </summary>
        /// <returns>Returns true if this quicktask can be applied on the element and
        /// false otherwise.
        ///</returns>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadPicker");

            var picker = currentElement.As<RadPickerHtmlControl>();
            // Falls back to the machine's current culture when the picker reports none. Both the
            // message and the formatting rely on this culture name.
            this.currentCulture = (picker.Culture != null) ? picker.Culture : CultureInfo.CurrentCulture.ToString();
            CultureInfo previousCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(this.currentCulture);
            this.pickerType = picker.PickerType;

            switch (pickerType)
            {
                case RadPickerControlType.DatePicker:
                    RadDatePickerHtmlControl datePicker = currentElement.As<RadDatePickerHtmlControl>();
                    selectedDate = datePicker.SelectedDate;
                    break;
                case RadPickerControlType.DateTimePicker:
                    RadDateTimePickerHtmlControl dateTimePicker = currentElement.As<RadDateTimePickerHtmlControl>();
                    selectedDate = dateTimePicker.SelectedDate;
                    break;
                case RadPickerControlType.TimePicker:
                    RadTimePickerHtmlControl timePicker = currentElement.As<RadTimePickerHtmlControl>();
                    selectedDate = timePicker.SelectedDate;
                    break;
            }
            Thread.CurrentThread.CurrentCulture = previousCulture;

            // The quick task is offered only when a date was actually read. A picker type with no
            // matching case, or an empty selection, leaves MinValue, and that gives false.
            return (selectedDate != DateTime.MinValue);
        }
    }
}
