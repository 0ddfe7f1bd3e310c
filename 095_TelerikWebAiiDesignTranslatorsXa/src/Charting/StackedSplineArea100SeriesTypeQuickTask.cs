/*
 * Records the chart type of a stacked spline area 100 series for verification. Initialize converts
 * ChartType to a string and passes it with the "stackedsplinearea100" key to the inherited
 * Initialize overload. GetTask wraps the inherited ControlElement and Value in a type verification
 * bound to "ChartType".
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
    public class StackedSplineArea100SeriesTypeQuickTask : RadControlPropertyQuickTask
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
            return new StackedSplineArea100SeriesTypeVerification(this.ControlElement, this.Value,"ChartType");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement radControl = (FrameworkElement)currentElement;
            // ChartType is read through As rather than CastAs, and only its ToString text is
            // passed on.
            string chartType = radControl.As<ChartSeriesStackedSplineArea100>().ChartType.ToString();
            Initialize("stackedsplinearea100", radControl, chartType);
            return true;
        }
    }
}
