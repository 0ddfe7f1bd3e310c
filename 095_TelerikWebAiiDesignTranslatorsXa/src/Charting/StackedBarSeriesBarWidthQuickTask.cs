/*
 * Turns the bar width of a stacked bar series into a dimension verification. Initialize reads
 * BarWidth through CastAs and passes the double with the "stackedbar" key to the inherited
 * Initialize overload. GetTask uses the same dimensions verification type as the bar height task,
 * bound to "BarWidth".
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
    public class StackedBarSeriesBarWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "stacked bar width";
            }
        }
        public override AutomationDescriptor GetTask()
        {
            return new StackedBarSeriesDimensionsVerification(this.ControlElement, this.Value, "BarWidth",this.PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement radControl = (FrameworkElement)currentElement;
            // For example, a series with BarWidth 12 leads to Initialize("stackedbar", radControl,
            // 12.0). The value stays a double and is not converted to text here.
            double barWidth = radControl.CastAs<ChartSeriesStackedBar>().BarWidth;

            Initialize("stackedbar", radControl, barWidth);
            return true;
        }
    }
}
