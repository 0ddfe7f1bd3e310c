/*
 * Offers a quick check on a date or date-time picker. Initialize reads the picker's focused date
 * and stores it. DisplayMessage and GetTask then use that stored date, so Initialize has to run
 * before either of them.
 */
using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    public class PickerFocusedDateQuickTask : RadControlQuickTask
    {
        #region Fields
        /// <summary>
        /// Set only by Initialize for a date or date-time picker. Otherwise it keeps the default
        /// DateTime value.
        /// </summary>
        private DateTime focusedDate;

        private RadPickerControlType pickerType;
        #endregion

        #region Properties
        protected override string DisplayMessage
        {
            get
            {
                // ToShortDateString drops the time part, so the message shows no time even for a
                // date-time picker.
                return string.Format("focused date is '{0}'", this.focusedDate.ToShortDateString());
            }
        }
        #endregion

        #region Methods
        public override AutomationDescriptor GetTask()
        {
            return new PickerFocusedDateVerificationDescriptor(this.ControlElement, this.focusedDate);
        }

        public override bool Initialize(ArtOfTest.WebAii.ObjectModel.Element currentElement)
        {
            base.Initialize(currentElement, "RadPicker");

            RadPickerHtmlControl picker = currentElement.As<RadPickerHtmlControl>();

            this.pickerType = picker.PickerType;

            // Each date kind is wrapped again as its own control type to read FocusedDate. A time
            // picker returns false before any date is read.
            switch (this.pickerType)
            {
                case RadPickerControlType.DatePicker:
                    RadDatePickerHtmlControl datePicker = currentElement.As<RadDatePickerHtmlControl>();

                    this.focusedDate = datePicker.FocusedDate;

                    break;
                case RadPickerControlType.DateTimePicker:
                    RadDateTimePickerHtmlControl dateTimePicker = currentElement.As<RadDateTimePickerHtmlControl>();

                    this.focusedDate = dateTimePicker.FocusedDate;

                    break;
                case RadPickerControlType.TimePicker:

                    return false;
            }

            // Both date kinds end here. So does any picker type that no case matches.
            return true;
        }
        #endregion
    }
}
