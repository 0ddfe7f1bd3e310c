/*
 * Offers a quick verification of a column sparkline's type. Initialize reads SparklineType and
 * registers it as text under the "radcolumnsparkline" key. GetTask builds a
 * ColumnSparklineTypeVerification that uses the property name "SparklineType".
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class ColumnSparklineTypeQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "sparkline type"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColumnSparklineTypeVerification(this.ControlElement, this.Value, "SparklineType");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // Unlike the other column tasks, this one calls As instead of CastAs. ToString makes
            // the expected value a string.
            string sparklineType = element.As<RadColumnSparkline>().SparklineType.ToString();
            this.Initialize("radcolumnsparkline", element, sparklineType);
            return true;
        }
    }
}
