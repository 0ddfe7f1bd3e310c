/*
 * Offers a quick verification of a column sparkline's Width. Initialize reads Width and registers
 * it under the "radcolumnsparkline" key. GetTask builds a ColumnSparklineDimensionsVerification
 * for "Width" with the description text.
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class ColumnSparklineWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "column sparkline width"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColumnSparklineDimensionsVerification(this.ControlElement, this.Value, "Width", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The cast to FrameworkElement reads Width from that type. The result is a double, for
            // example 120.0.
            double _width = ((FrameworkElement)element.CastAs<RadColumnSparkline>()).Width;
            this.Initialize("radcolumnsparkline", element, _width);
            return true;
        }
    }
}
