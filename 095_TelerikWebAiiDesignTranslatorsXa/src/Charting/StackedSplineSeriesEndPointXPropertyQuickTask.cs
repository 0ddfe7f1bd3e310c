/*
 * Turns the end point X of a stacked spline series into a verification step. Initialize reads
 * EndPointX as a double through CastAs and passes it with the "stackedspline" key to the inherited
 * Initialize overload. GetTask builds the start/end point verification from "EndPointX" and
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
    public class StackedSplineSeriesEndPointXPropertyQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "end point x";
            }
        }
        public override AutomationDescriptor GetTask()
        {
            // Each of the four stacked spline point tasks builds this verification type. Only the
            // property name and description differ between them.
            return new StackedSplineSeriesStartEndPointPropertyVerification(this.ControlElement, this.Value, "EndPointX", this.PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement radControl = (FrameworkElement)currentElement;
            double endPointX = radControl.CastAs<ChartSeriesStackedSpline>().EndPointX;

            Initialize("stackedspline", radControl, endPointX);
            return true;
        }
    }
}
