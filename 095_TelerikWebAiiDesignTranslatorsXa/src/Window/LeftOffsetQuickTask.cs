/*
 * Offers a quick check of a RadWindow's LeftOffset. Initialize reads the offset from the live
 * window as the value, and GetTask wraps it in a window double-valued property verification on
 * LeftOffset.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common.Design;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Window
{
    public class LeftOffsetQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "left offset";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new WindowDoublePropertyVerification(this.ControlElement, this.Value, "LeftOffset", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // Throws InvalidCastException for a target that is not a Silverlight framework
            // element; otherwise the method returns true.
            var xamlElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            var radWindow = xamlElement.CastAs<IRadWindow>();
            var value = radWindow.LeftOffset;
            this.Initialize("radwindow", xamlElement, value);

            return true;
        }
    }
}
