/*
 * Verifies one of four double-valued coordinates of a stacked spline chart series: start X, start
 * Y, end X or end Y. The design-time constructor passes the chosen property name and its
 * description to the double-verification base. GetValueByProperty later reads the value for that
 * same name, and GetQuickTasks offers one task per coordinate. Both constructors give the base the
 * same "stackedspline" key and ChartSeriesStackedSpline type.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;
    using System.Runtime.Serialization;
    using System.Windows.Forms;

    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;

    /// <summary>
    /// Saved under the contract name given here rather than the class name, so changing that string
    /// changes the name written to serialized descriptors.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartStackedSplineSeriesStartEndPointPropertyVerification")]
    public class StackedSplineSeriesStartEndPointPropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Extensibility descriptor constructor.
        /// </summary>
        public StackedSplineSeriesStartEndPointPropertyVerification()
            : base("stackedspline",
                    typeof(ChartSeriesStackedSpline))
        {
        }

        /// <summary>
        /// Design time descriptor constructor.
        /// </summary>
        /// <param name="element">The control.</param>
        /// <param name="value">The value of the control.</param>
        public StackedSplineSeriesStartEndPointPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("stackedspline",
                    element,
                    value,
                    typeof(ChartSeriesStackedSpline),
                    propertyName,
                    propertyDescription)
        {
        }

        /// <summary>
        /// GetValueByProperty
        /// </summary>
        /// <param name="name">The name of the property.</param>
        protected override Object GetValueByProperty(String name)
        {
            // The element is cast to the stacked spline series each time a value is requested.
            ChartSeriesStackedSpline control = ControlElement.CastAs<ChartSeriesStackedSpline>();

            switch (name)
            {
                // Each coordinate is read through the ChartSeriesSpline type. These four names
                // must match, case for case, the property name given to the design-time
                // constructor.
                case "StartPointX":
                   return ((ChartSeriesSpline)control).StartPointX;
                case "StartPointY":
                   return ((ChartSeriesSpline)control).StartPointY;
                case "EndPointX":
                   return ((ChartSeriesSpline)control).EndPointX;
                case "EndPointY":
                   return ((ChartSeriesSpline)control).EndPointY;
                // Any other name, including null or one differing only in case, ends in an
                // InvalidOperationException that names it.
                default:
                    throw new InvalidOperationException(
                                            "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        /// <summary>
        /// Add Value available quick tasks {This is in addition to the base class'} 
        /// </summary>
        /// <see cref="IQuickTasks" />
        public IQuickTask[] GetQuickTasks()
        {
            // The order here is start X, start Y, end X, end Y, the same as the case order above.
            return new IQuickTask[] { 
                new StackedSplineSeriesStartPointXPropertyQuickTask(),
                new StackedSplineSeriesStartPointYPropertyQuickTask(),
                new StackedSplineSeriesEndPointXPropertyQuickTask(),
                new StackedSplineSeriesEndPointYPropertyQuickTask()
            };
        }


    }

}
