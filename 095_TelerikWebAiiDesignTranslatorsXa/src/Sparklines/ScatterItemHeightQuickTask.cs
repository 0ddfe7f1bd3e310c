/*
 * Offers a quick verification of a scatter item's Height. Initialize reads Height from a
 * RadSparklineIndicatorItem and registers it under the "scatteritem" key. GetTask builds a
 * ScatterItemDimensionsVerification for "Height".
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class ScatterItemHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "scatter item height"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ScatterItemDimensionsVerification(this.ControlElement, this.Value, "Height", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // This is the same class the indicator item tasks read; only the "scatteritem" key
            // sets it apart.
            double _height = element.CastAs<RadSparklineIndicatorItem>().Height;
            this.Initialize("scatteritem", element, _height);
            return true;
        }
    }
}
