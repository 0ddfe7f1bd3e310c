/*
 * Quick task for a drop-down button's DropDownIndicatorVisibility. Initialize captures the current
 * value from the control, and GetTask wraps it in a DropDownVisibilityPropertyVerification under
 * the "indicator visibility" description.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Calendar;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Buttons
{
    public class DropDownIndicatorVisibilityQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "indicator visibility"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new DropDownVisibilityPropertyVerification(ControlElement, Value, "DropDownIndicatorVisibility", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // Unlike the height task there is no guard here: whatever visibility the control
            // reports is captured, and the method returns true.
            var element = (FrameworkElement)currentElement;
            var dropDownIndicatorVisibility = element.CastAs<IRadDropDownButton>().DropDownIndicatorVisibility;
            this.Initialize("raddropdownbutton", element, dropDownIndicatorVisibility);
            return true;
        }
    }
}
