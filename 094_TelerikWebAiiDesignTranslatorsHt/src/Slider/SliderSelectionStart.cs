/*
 * Offers a quick task that captures the slider's SelectionStart and builds a
 * SliderSelectionValuesVerificationDescriptor of type Start with it. Initialize reads the slider
 * and stores the value, which GetTask and DisplayMessage then use.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Slider
{
    public class SliderSelectionStart : RadControlQuickTask
    {
        decimal selectionStart;

        protected override string DisplayMessage
        {
            get { return string.Format("selection start is '{0}'.", selectionStart); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadSlider slider = this.ControlElement.As<RadSlider>();

            this.selectionStart = slider.SelectionStart;

            // Returns false when the slider has no selection range, which matches the End task and
            // is the reverse of the plain value task.
            return slider.IsSelectionRangeEnabled;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new SliderSelectionValuesVerificationDescriptor(
                ControlElement, SliderSelectionValueType.Start, selectionStart);
        }
    }
}
