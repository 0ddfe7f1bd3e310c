/*
 * Quick task that records a check on a RadColorSelector's header RGB value. It is offered only
 * when the selector's no-color element is visible. Initialize captures HeaderColorValue as the
 * expected string, and GetTask wraps it in a string verification.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;

namespace Telerik.WebAii.Design.Translators.Xaml.ColorPicker
{
	public class SelectorHeaderColorValueQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "header color RGB value"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "HeaderColorValue" is the same member Initialize reads, so the expected string is
            // the header value at recording time.
            return new ColorSelectorStringPropertyVerification(ControlElement, Value, "HeaderColorValue",
                PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement uiElement = (FrameworkElement)currentElement;
            IRadColorSelector ic = uiElement.CastAs<IRadColorSelector>();

            // The visibility test gates the whole task. If NoColorVisibility is anything other
            // than Visible, no value is stored.
            if (ic.NoColorVisibility == Visibility.Visible)
            {
                string value = ic.HeaderColorValue;
                Initialize("radcolorselector", uiElement, value);
                return true;
            }
            else
            {
                // Returning false leaves the task uninitialized, so GetTask is not meant to be
                // called in this case.
                return false;
            }
        }
    }
}
