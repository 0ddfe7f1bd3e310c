/*
 * Builds a quick task that checks the width of a scatter sparkline. Initialize reads the current
 * Width from the selected element and passes it to the inherited Initialize, together with the
 * element and the tag name "radscattersparkline". GetTask then wraps ControlElement and Value in a
 * ScatterSparklineDimensionsVerification keyed on "Width".
 */
using Telerik.WebAii.Design.Translators.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class ScatterSparklineWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "scatter sparkline width"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ScatterSparklineDimensionsVerification(this.ControlElement, this.Value,"Width",this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement sparklineElement = (FrameworkElement)currentElement;
            // The cast back to FrameworkElement makes Width resolve to the member declared on
            // FrameworkElement rather than on RadScatterSparkline.
            double element = ((FrameworkElement)sparklineElement.CastAs<RadScatterSparkline>()).Width;
            this.Initialize("radscattersparkline", sparklineElement, element);
            // Returns true for every element; an element that is not a FrameworkElement throws at
            // the cast instead.
            return true;
        }
    }
}
