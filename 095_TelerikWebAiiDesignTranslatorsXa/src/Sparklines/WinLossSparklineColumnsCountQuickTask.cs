/*
 * Builds a quick task that checks how many columns a win/loss sparkline has. Initialize counts
 * ColumnList on the selected element and passes that count, with the element and the tag
 * "radwinlosssparkline", to the inherited Initialize. GetTask wraps ControlElement and Value in a
 * WinLossSparklineColumnsCountVerification.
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
    public class WinLossSparklineColumnsCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "columns count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The key "Columns.Count" is a string handed to the verification. It does not follow
            // the ColumnList member name used below.
            return new WinLossSparklineColumnsCountVerification(this.ControlElement, this.Value, "Columns.Count");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement sparklineElement = (FrameworkElement)currentElement;
            // Count is an integer widened to double here; for example, a sparkline with 12 columns
            // yields 12.0.
            double element = sparklineElement.CastAs<RadWinLossSparkline>().ColumnList.Count;
            this.Initialize("radwinlosssparkline", sparklineElement, element);
            return true;
        }
    }
}
