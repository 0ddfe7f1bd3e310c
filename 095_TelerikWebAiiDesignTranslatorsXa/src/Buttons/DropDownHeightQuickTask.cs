/*
 * Quick task for a drop-down button's height. Initialize records the element's Height, and GetTask
 * builds a DropDownDoublePropertyVerification for the "Height" property under the "height"
 * description.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Buttons
{
    public class DropDownHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "height"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new DropDownDoublePropertyVerification(ControlElement, Value, "Height", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            var element = (FrameworkElement)currentElement;
            var height = element.Height;
            // A NaN height makes Initialize return false, so no height task is offered for that
            // element.
            if (double.IsNaN(height))
                return false;

            this.Initialize("raddropdownbutton", element, height);
            return true;
        }
    }
}
