/*
 * Turns the bar height of a stacked bar series into a dimension verification. Initialize reads
 * BarHeight as a double and passes it with the "stackedbar" key to the inherited Initialize
 * overload. GetTask builds a dimensions verification for "BarHeight" and also gives it
 * PropertyDescription.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml.Charting;
using Telerik.WebAii.Controls.Xaml.Charting.Series;
using Telerik.WebAii.Design.Translators.Xaml;
using System.Windows.Forms;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    public class StackedBarSeriesBarHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "stacked bar height";
            }
        }
        public override AutomationDescriptor GetTask()
        {
            // Unlike the label, type and color tasks, this task also hands its description,
            // "stacked bar height", to the verification.
            return new StackedBarSeriesDimensionsVerification(this.ControlElement, this.Value, "BarHeight",this.PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement radControl = (FrameworkElement)currentElement;
            // For example, a series with BarHeight 30 leads to Initialize("stackedbar",
            // radControl, 30.0).
            double barHeight = radControl.CastAs<ChartSeriesStackedBar>().BarHeight;

            Initialize("stackedbar", radControl, barHeight);
            return true;
        }
    }
}
