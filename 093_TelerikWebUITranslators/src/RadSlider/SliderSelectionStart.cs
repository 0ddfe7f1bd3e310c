/*
 * Offers a quick check of a slider's selection start. Initialize stores the current
 * SelectionStart. GetTask wraps that value in a SliderSelectionStartVerificationDescriptor that
 * expects it.
 */
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadSlider{
    public class SliderSelectionStart : RadControlQuickTask
    {
        private int selectionStart;

        protected override string DisplayMessage
        {
            get { return string.Format(" selection start is '{0}'", this.selectionStart); }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadSliderHtmlControl currentRadSlider = currentElement.As<RadSliderHtmlControl>();
            // The value is read before the range check, so it is stored even when Initialize
            // returns false.
            this.selectionStart = currentRadSlider.SelectionStart;
            
            // Returns true only for sliders that have a selection range enabled.
            if( currentRadSlider.IsSelectionRangeEnabled)
            {
                return true;
            }
            else{
                return false;
            }
            
        }
        public override AutomationDescriptor GetTask()
        {
            return new SliderSelectionStartVerificationDescriptor(this.ControlElement, this.selectionStart);
        }
    }
}
