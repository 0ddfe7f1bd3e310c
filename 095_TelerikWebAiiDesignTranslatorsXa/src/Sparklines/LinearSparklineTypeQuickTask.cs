/*
 * Offers a quick verification of a linear sparkline's type. Initialize reads SparklineType as text
 * and registers it under the "radlinearsparkline" key. GetTask then wraps ControlElement and Value
 * in a LinearSparklineTypeVerification.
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
    public class LinearSparklineTypeQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "sparkline type"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new LinearSparklineTypeVerification(this.ControlElement, this.Value, "SparklineType");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A target that is not a FrameworkElement makes this cast throw. Unlike most other
            // tasks, this one calls As instead of CastAs.
            FrameworkElement element = (FrameworkElement)currentElement;
            // ToString makes the expected value a string; the "SparklineType" name is shared
            // with the column and scatter type tasks.
            string sparklineType = element.As<RadLinearSparkline>().SparklineType.ToString();
            this.Initialize("radlinearsparkline", element, sparklineType);
            return true;
        }
    }
}
