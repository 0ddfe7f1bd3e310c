/*
 * Offers a quick verification of a scatter sparkline's type. Initialize reads SparklineType as
 * text and registers it under the "radscattersparkline" key. GetTask builds a
 * ScatterSparklineTypeVerification that uses the property name "SparklineType".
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
    public class ScatterSparklineTypeQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "sparkline type"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ScatterSparklineTypeVerification(this.ControlElement, this.Value, "SparklineType");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // Like the other type tasks, this calls As, and ToString makes the expected value a
            // string.
            string sparklineType = element.As<RadScatterSparkline>().SparklineType.ToString();
            this.Initialize("radscattersparkline", element, sparklineType);
            return true;
        }
    }
}
