/*
 * Offers a quick verification of whether a RadPicker's time popup is showing. Initialize accepts
 * only pickers that have a time view and stores IsTimePopupVisible. DisplayMessage and GetTask
 * both use that stored flag.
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
    public class TimeViewVisibleQuickTask:RadControlIsOrIsNotQuickTask
    {
        private bool visible;

        protected override string DisplayMessage
        {
            get { return string.Format("timeview is {0}.", visible ? "visible" : "not visible"); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadPicker");
            RadPicker picker = ControlElement.As<RadPicker>();
            // Excludes the two date-only types, so time and date/time pickers pass, along with any
            // other type that is not listed.
            if(picker.PickerType != RadPickerControlType.DatePicker && picker.PickerType != RadPickerControlType.MonthYearPicker)
            {
                visible = picker.IsTimePopupVisible;
                // True for any picker that has a time view.
                return true;
            }
            // For date and month/year pickers, visible keeps its default of false.
            return false;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new TimeViewVisibleVerificationDescriptor(ControlElement, visible);
        }
    }
}
