/*
 * Offers a quick check of a RadWindow's TopOffset. Initialize captures it from the live window,
 * and GetTask wraps it in a window property verification named TopOffset.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common.Design;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Window
{
    public class TopOffsetQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "top offset";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new WindowDoublePropertyVerification(this.ControlElement, this.Value, "TopOffset", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            var xamlElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            var radWindow = xamlElement.CastAs<IRadWindow>();
            // The offset is read once here, so the value handed on is the window's position at
            // this moment.
            var value = radWindow.TopOffset;
            this.Initialize("radwindow", xamlElement, value);

            return true;
        }
    }
}
