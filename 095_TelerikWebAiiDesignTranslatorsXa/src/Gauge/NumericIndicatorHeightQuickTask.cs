/*
 * Offers a quick task that reads a gauge numeric indicator's IndicatorHeight and builds a
 * NumericIndicatorDimensionsVerification for that property, seeded with the value read.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Gauge
{
    public class NumericIndicatorHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "numeric indicator height"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "IndicatorHeight" is the property name handed to the verification;
            // PropertyDescription supplies its readable wording.
            return new NumericIndicatorDimensionsVerification(ControlElement, this.Value, "IndicatorHeight", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The cast fails with InvalidCastException unless the target is a FrameworkElement; a
            // successful read always returns true.
            FrameworkElement ce = (FrameworkElement)currentElement;
            double val = ce.CastAs<GaugeNumericIndicator>().IndicatorHeight;
            Initialize("numericindicator", ce, val);
            return true;
        }
    }
}
