/*
 * Turns the end point Y of a stacked spline area 100 series into a verification step. Initialize
 * reads EndPointY as a double and passes it with the "stackedsplinearea100" key to the inherited
 * Initialize overload. GetTask reuses the start/end point verification type with "EndPointY".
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
    public class StackedSplineArea100SeriesEndPointYPropertyQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "end point y";
            }
        }
        public override AutomationDescriptor GetTask()
        {
            return new StackedSplineArea100SeriesStartEndPointPropertyVerification(this.ControlElement, this.Value, "EndPointY", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement radControl = (FrameworkElement)currentElement;
            // For example, a series whose EndPointY is 0.75 leads to
            // Initialize("stackedsplinearea100", radControl, 0.75). The double is passed without
            // rounding or conversion.
            double endPointY = radControl.CastAs<ChartSeriesStackedSplineArea100>().EndPointY;

            Initialize("stackedsplinearea100", radControl, endPointY);
            return true;
        }
    }
}
