/*
 * Verifies four numeric values of a spline range series as double properties: range width, X
 * value, and the two Y values. The element is cast with CastAs<ChartSeriesSplineRange>(), and each
 * value is read through the ChartSeriesRange type. The property name selects which value is
 * returned. GetQuickTasks lists one task per value, in switch order.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml.Charting.Series;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    /// <summary>
    /// The serialized contract name is "RadChartSplineRangeSeriesDimensionsVerification",
    /// independent of the class name.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartSplineRangeSeriesDimensionsVerification")]
    public class SplineRangeSeriesDimensionsVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        public SplineRangeSeriesDimensionsVerification()
            : base("splinerange", typeof(ChartSeriesSplineRange))
        {

        }

        /// <summary>
        /// The caller supplies the description, so each of the four properties can carry its own
        /// text.
        /// </summary>
        public SplineRangeSeriesDimensionsVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("splinerange", element, value, typeof(ChartSeriesSplineRange), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            ChartSeriesSplineRange splineRangeSeries = this.ControlElement.CastAs<ChartSeriesSplineRange>();
            // The names are matched exactly and case-sensitively against the four range values.
            switch (name)
            {
                case "RangeWidth":
                    // The cast to ChartSeriesRange makes the compiler bind RangeWidth, and the
                    // later members, as seen through that type. This mirrors the plain range
                    // series verification.
                    return ((ChartSeriesRange)splineRangeSeries).RangeWidth;

                case "XValue":
                    return ((ChartSeriesRange)splineRangeSeries).XValue;

                case "Y1Value":
                    return ((ChartSeriesRange)splineRangeSeries).Y1Value;

                case "Y2Value":
                    return ((ChartSeriesRange)splineRangeSeries).Y2Value;
                // Any other name, null included, throws InvalidOperationException with the name in
                // brackets.
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Returns a new array on each call: RangeWidth, XValue, Y1Value, then Y2Value.
            return new IQuickTask[] { new SplineRangeSeriesRangeWidthQuickTask(), new SplineRangeSeriesXValuePropertyQuickTask(), new SplineRangeSeriesY1ValuePropertyQuickTask(), new SplineRangeSeriesY2ValuePropertyQuickTask() };
        }

        #endregion
    }
}
