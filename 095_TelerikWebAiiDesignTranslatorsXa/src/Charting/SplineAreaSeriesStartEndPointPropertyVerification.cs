/*
 * Verifies the start and end point coordinates of a spline area series as double properties.
 * GetValueByProperty casts the element to ChartSeriesSplineArea, then reads one of StartPointX,
 * StartPointY, EndPointX or EndPointY through the ChartSeriesArea type. The property name decides
 * which coordinate is read. GetQuickTasks offers one task per coordinate.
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
    /// The base is the double-property descriptor, because the four coordinates are compared as
    /// numbers.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartSplineAreaSeriesStartEndPointPropertyVerification")]
    public class SplineAreaSeriesStartEndPointPropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        public SplineAreaSeriesStartEndPointPropertyVerification()
            : base("splinearea", typeof(ChartSeriesSplineArea))
        {

        }

        /// <summary>
        /// The caller supplies the description, so each coordinate property can carry its own text.
        /// </summary>
        public SplineAreaSeriesStartEndPointPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("splinearea", element, value, typeof(ChartSeriesSplineArea), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            ChartSeriesSplineArea splineAreaSeries = this.ControlElement.CastAs<ChartSeriesSplineArea>();
            // The four names are matched exactly and case-sensitively.
            switch (name)
            {
                case "StartPointX":
                    // Each case casts to ChartSeriesArea, so the member is bound as declared on or
                    // inherited by ChartSeriesArea rather than looked up on the spline area type.
                    return ((ChartSeriesArea)splineAreaSeries).StartPointX;

                case "StartPointY":
                    return ((ChartSeriesArea)splineAreaSeries).StartPointY;

                case "EndPointX":
                    return ((ChartSeriesArea)splineAreaSeries).EndPointX;

                case "EndPointY":
                    return ((ChartSeriesArea)splineAreaSeries).EndPointY;
                // Any other name, null included, throws InvalidOperationException with the name in
                // brackets.
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // The order is start X, start Y, end X, end Y, and a new array is built per call.
            return new IQuickTask[] { new SplineAreaSeriesStartPointXPropertyQuickTask(),new SplineAreaSeriesStartPointYPropertyQuickTask(), new SplineAreaSeriesEndPointXPropertyQuickTask(), new SplineAreaSeriesEndPointYPropertyQuickTask() };
        }

        #endregion
    }
}
