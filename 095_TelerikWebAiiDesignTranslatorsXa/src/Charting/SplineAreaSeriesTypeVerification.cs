/*
 * Verifies the chart type reported by a spline area series. The base is bound to the "splinearea"
 * tag and ChartSeriesSplineArea. GetValueByProperty casts the element to that type and reads
 * ChartType through ChartSeriesArea. GetQuickTasks offers one type quick task.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml.Charting.Series;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    /// <summary>
    /// DataContract Name fixes the serialized name "RadChartSplineAreaSeriesTypeVerification"
    /// regardless of the class name.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartSplineAreaSeriesTypeVerification")]
    public class SplineAreaSeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public SplineAreaSeriesTypeVerification()
            : base("splinearea", typeof(ChartSeriesSplineArea))
        {

        }

        /// <summary>
        /// The description is always "Series type", the same text as the other series-type
        /// verifications here.
        /// </summary>
        public SplineAreaSeriesTypeVerification(FrameworkElement element, object value, string propertyName)
            : base("splinearea", element, value, typeof(ChartSeriesSplineArea), propertyName, "Series type")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            ChartSeriesSplineArea splineSeries = this.ControlElement.CastAs<ChartSeriesSplineArea>();
            // "ChartType" is the only accepted name; any other name, null included, throws.
            switch (name)
            {
                case "ChartType":
                    // The cast binds ChartType as seen through ChartSeriesArea, the same way the
                    // start and end point verification reads its coordinates.
                    return ((ChartSeriesArea)splineSeries).ChartType;
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // A new one-element array is created on each call.
            return new IQuickTask[] { new SplineAreaSeriesTypeQuickTask() };
        }

        #endregion
    }
}
