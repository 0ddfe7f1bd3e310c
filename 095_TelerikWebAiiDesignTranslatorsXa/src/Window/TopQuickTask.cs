/*
 * Offers a quick check of a window's Top position. Initialize stores the current Top as a double.
 * GetTask wraps that value in WindowDoublePropertyVerification on "Top".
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
    public class TopQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "top value";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Uses the double verification because Top is read as a double in Initialize.
            return new WindowDoublePropertyVerification(this.ControlElement, this.Value, "Top", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadWindow radWindow = element.CastAs<IRadWindow>();
            // A window at Top 80 gives an expected value of 80.0. Every value is accepted, so true
            // is always returned.
            double val = radWindow.Top;

            this.Initialize("radwindow", element, val);
            return true;
        }
    }
}
