/*
 * Offers a quick check of a window's Left position. Initialize stores the current Left as a
 * double. GetTask wraps that value in WindowDoublePropertyVerification on "Left".
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Window
{
    public class LeftQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "left value";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Uses the double verification because Left is read as a double in Initialize.
            return new WindowDoublePropertyVerification(this.ControlElement, this.Value, "Left", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadWindow radWindow = element.CastAs<IRadWindow>();
            // A window at Left 120.5 gives an expected value of 120.5. Every value is accepted, so
            // true is always returned.
            double val = radWindow.Left;

            this.Initialize("radwindow", element, val);
            return true;
        }
    }
}
