/*
 * Offers a quick verification of a slider's current value. Initialize stores the value, and
 * GetTask wraps it in a value verification descriptor.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadSlider
{
    public class SliderValue : RadControlQuickTask
    {
        int selectedValue;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format(" value is '{0}'", selectedValue);
            }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadSliderHtmlControl slider = currentElement.As<RadSliderHtmlControl>();

            selectedValue = slider.CurrentValue;

            // The task is offered only for single-value sliders. With a selection range enabled it
            // returns false, though the value has already been stored.
            if (!slider.IsSelectionRangeEnabled)
                return true;

            return false;
        }

        public override AutomationDescriptor GetTask()
        {
            return new SliderValueVerificationDescriptor(ControlElement, selectedValue);
        }
    }
}
