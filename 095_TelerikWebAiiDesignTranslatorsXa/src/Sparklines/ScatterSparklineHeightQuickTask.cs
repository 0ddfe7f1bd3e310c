/*
 * Offers a quick verification of a scatter sparkline's Height. Initialize reads Height and
 * registers it under the "radscattersparkline" key. GetTask builds a
 * ScatterSparklineDimensionsVerification for "Height" with the description text.
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class ScatterSparklineHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "scatter sparkline height"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ScatterSparklineDimensionsVerification(this.ControlElement, this.Value, "Height", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The cast reads Height through FrameworkElement, so a sparkline 25 high yields 25.0.
            double _height = ((FrameworkElement)element.CastAs<RadScatterSparkline>()).Height;
            this.Initialize("radscattersparkline", element, _height);
            return true;
        }
    }
}
