/*
 * Defines one quick task for the bar height of a 100% horizontal stacked bar series. Initialize
 * casts the target to a FrameworkElement, reads BarHeight through the
 * ChartSeriesHorizontalStackedBar100 wrapper and passes "horizontalstackedbar100", the element and
 * the value to the base Initialize. GetTask wraps the inherited ControlElement and Value, the name
 * "BarHeight" and the description in a dimensions verification descriptor.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml.Charting.Series;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    public class HorizontalStackedBar100SeriesBarHeightQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "horizontal stacked bar 100 height";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "BarHeight" must match the property read in Initialize.
            return new HorizontalStackedBar100SeriesDimensionsVerification(ControlElement, Value, "BarHeight", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // This is an explicit cast, so a target that is not a FrameworkElement throws
            // InvalidCastException instead of returning false.
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The height is captured as a double.
            double expPropValue = frameworkElement.CastAs<ChartSeriesHorizontalStackedBar100>().BarHeight;

            this.Initialize("horizontalstackedbar100", frameworkElement, expPropValue);

            return true;
        }
    }
}
