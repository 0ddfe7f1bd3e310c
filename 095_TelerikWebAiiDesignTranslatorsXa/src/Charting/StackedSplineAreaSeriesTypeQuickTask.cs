/*
 * Records the chart type of a stacked spline area series for verification. Initialize converts
 * ChartType to a string and passes it with the "stackedsplinearea" key to the inherited Initialize
 * overload. GetTask builds a type verification bound to "ChartType".
 */
using System;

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
    public class StackedSplineAreaSeriesTypeQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "series type";
            }
        }
        public override AutomationDescriptor GetTask()
        {
            return new StackedSplineAreaSeriesTypeVerification(this.ControlElement, this.Value,"ChartType");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement radControl = (FrameworkElement)currentElement;
            // Only the ToString form of ChartType is kept, so the original value is not passed on.
            string chartType = radControl.As<ChartSeriesStackedSplineArea>().ChartType.ToString();

            Initialize("stackedsplinearea", radControl, chartType);
            return true;
        }
    }
}
