/*
 * Builds a quick task that checks the type of a win/loss sparkline. Initialize reads SparklineType
 * from the selected element, turns it into a string and passes it, with the element and the tag
 * "radwinlosssparkline", to the inherited Initialize. GetTask wraps ControlElement and Value in a
 * WinLossSparklineTypeVerification.
 */
using System;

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
    public class WinLossSparklineTypeQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "sparkline type"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "SparklineType" must match a case in WinLossSparklineTypeVerification.
            return new WinLossSparklineTypeVerification(this.ControlElement, this.Value, "SparklineType");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement sparklineElement = (FrameworkElement)currentElement;
            // This line uses As rather than the CastAs that the sibling tasks use. ToString keeps
            // the value as text, so the comparison is between strings.
            string element = sparklineElement.As<RadWinLossSparkline>().SparklineType.ToString();
            this.Initialize("radwinlosssparkline", sparklineElement, element);
            // Returns true for every element; a failed cast throws before this line is reached.
            return true;
        }
    }
}
