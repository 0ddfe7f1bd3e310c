/*
 * Offers a quick verification of a column sparkline's Height. Initialize reads Height and
 * registers it under the "radcolumnsparkline" key. GetTask builds a
 * ColumnSparklineDimensionsVerification for "Height" and also passes the description text.
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class ColumnSparklineHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "column sparkline height"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColumnSparklineDimensionsVerification(this.ControlElement, this.Value, "Height", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The extra cast makes Height come from FrameworkElement, so a sparkline laid out 40
            // high yields 40.0.
            double _height = ((FrameworkElement)element.CastAs<RadColumnSparkline>()).Height;
            this.Initialize("radcolumnsparkline", element, _height);
            return true;
        }
    }
}
