/*
 * Offers a quick verification of whether a RadPicker's popup is open. Initialize picks the popup
 * that fits the picker type: the fast navigation popup for month/year pickers and the calendar
 * popup for date and date/time pickers. It stores the open state and the popup kind. GetTask and
 * DisplayMessage pass both on, and the kind's enum name begins the message.
 */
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
    public class PickerPopupVisibleQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool state;
        private PopupType popupType;

        protected override string DisplayMessage
        {
            get 
            {
                return string.Format("{0} popup is {1}.", popupType.ToString(), state ? "visible" : "not visible");
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadPicker");

            RadPicker picker = this.ControlElement.As<RadPicker>();
            // Month/year pickers are checked first. They report their fast navigation popup
            // instead of a calendar popup.
            if (picker.PickerType == RadPickerControlType.MonthYearPicker)
            {
                RadMonthYearPicker myp = this.ControlElement.As<RadMonthYearPicker>();
                this.state = myp.IsFastNavigationPopupOpen;
                this.popupType = PopupType.FastNavigation;
                // The open state doubles as the result, so the task is only offered while the
                // popup is actually shown.
                return this.state;
            }

            // Any type other than TimePicker and MonthYearPicker reaches this branch and uses
            // IsCalendarPopupVisible.
            if(picker.PickerType != RadPickerControlType.TimePicker)
            {
                this.state = picker.IsCalendarPopupVisible;
                this.popupType = PopupType.Calendar;
                return this.state;
            }
            // Time pickers have neither popup here, so state and popupType keep their defaults.
            return false;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new PickerPopupVisibleVerificationDescriptor(ControlElement, state, this.popupType);
        }
    }
}
