/*
 * Turns the start point Y of a stacked spline area series into a verification step. Initialize
 * reads StartPointY as a double and passes it with the "stackedsplinearea" key to the inherited
 * Initialize overload. GetTask builds the shared start/end point verification for "StartPointY".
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
    public class StackedSplineAreaSeriesStartPointYPropertyQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "start point y";
            }
        }
        public override AutomationDescriptor GetTask()
        {
            return new StackedSplineAreaSeriesStartEndPointPropertyVerification(this.ControlElement, this.Value, "StartPointY", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement radControl = (FrameworkElement)currentElement;
            // For example, a StartPointY of 5 leads to Initialize("stackedsplinearea", radControl,
            // 5.0). A target that is not a FrameworkElement makes the cast above throw first.
            double startPointY = radControl.CastAs<ChartSeriesStackedSplineArea>().StartPointY;

            Initialize("stackedsplinearea", radControl, startPointY);
            return true;
        }
    }
}
