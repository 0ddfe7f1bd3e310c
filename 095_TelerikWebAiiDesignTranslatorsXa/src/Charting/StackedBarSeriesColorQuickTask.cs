/*
 * Captures the series color of a stacked bar series as a verification step. Initialize reads
 * StackedBarSeriesColorValue, a string, and passes it with the "stackedbar" key to the inherited
 * Initialize overload. GetTask builds a color verification from the inherited ControlElement and
 * Value, naming the same property.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml.Charting;
using Telerik.WebAii.Design.Translators.Xaml;
using Telerik.WebAii.Controls.Xaml.Charting.Series;
using System.Windows.Forms;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    public class StackedBarSeriesColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "stacked bar series color";
            }
        }
        public override AutomationDescriptor GetTask()
        {
            return new StackedBarSeriesColorVerification(this.ControlElement, this.Value, "StackedBarSeriesColorValue");
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The explicit cast throws InvalidCastException for a target that is not a
            // FrameworkElement. A wrong element therefore shows up as an exception, not as a false
            // return.
            FrameworkElement radControl = (FrameworkElement)currentElement;
            string seriesColor = radControl.CastAs<ChartSeriesStackedBar>().StackedBarSeriesColorValue;

            Initialize("stackedbar", radControl, seriesColor);
            return true;
        }
    }
}
