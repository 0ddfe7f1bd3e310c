/*
 * Turns the start point X of a stacked spline area 100 series into a verification step. Initialize
 * reads StartPointX as a double through CastAs and passes it with the "stackedsplinearea100" key
 * to the inherited Initialize overload. GetTask builds the shared start/end point verification for
 * "StartPointX".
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
    public class StackedSplineArea100SeriesStartPointXPropertyQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "start point x";
            }
        }
        public override AutomationDescriptor GetTask()
        {
            // PropertyDescription, "start point x", also goes to the verification. The stacked
            // spline and stacked spline area start point X tasks use the same text.
            return new StackedSplineArea100SeriesStartEndPointPropertyVerification(this.ControlElement, this.Value, "StartPointX", this.PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement radControl = (FrameworkElement)currentElement;
            double startPointX = radControl.CastAs<ChartSeriesStackedSplineArea100>().StartPointX;

            Initialize("stackedsplinearea100", radControl, startPointX);
            return true;
        }
    }
}
