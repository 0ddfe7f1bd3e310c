/*
 * Offers a quick task that captures the slider's SelectionEnd and builds a
 * SliderSelectionValuesVerificationDescriptor of type End with it. Initialize reads the slider and
 * stores the value, which GetTask and DisplayMessage then use.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Slider
{
    public class SliderSelectionEnd : RadControlQuickTask
    {
        decimal selectionEnd;

        protected override string DisplayMessage
        {
            get { return string.Format("selection end is '{0}'.", selectionEnd); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadSlider slider = this.ControlElement.As<RadSlider>();

            this.selectionEnd = slider.SelectionEnd;

            // The value is captured in every case, but the task succeeds only when the slider has
            // a selection range enabled. Otherwise SelectionEnd is not offered as a check.
            return slider.IsSelectionRangeEnabled;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new SliderSelectionValuesVerificationDescriptor(
                ControlElement, SliderSelectionValueType.End, selectionEnd);
        }
    }
}
