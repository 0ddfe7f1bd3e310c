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
    /// CodedUITest control property verification descriptor for the ChartType property of the Series object.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartStackedSplineSeriesTypeVerification")]
    public class StackedSplineSeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Extensibility descriptor constructor.
        /// </summary>
        public StackedSplineSeriesTypeVerification()
            : base("stackedspline",
                    typeof(ChartSeriesStackedSpline))
        {
        }

        /// <summary>
        /// Design time descriptor constructor.
        /// </summary>
        /// <param name="element">The control.</param>
        /// <param name="value">The value of the control.</param>
        /// <param name="propertyName">The property name.</param>
        public StackedSplineSeriesTypeVerification(FrameworkElement element, object value, string propertyName)
            : base("stackedspline",
                    element,
                    value,
                    typeof(ChartSeriesStackedSpline),
                    propertyName,
                    "Series type")
        {
        }

        /// <summary>
        /// GetValueByProperty
        /// </summary>
        /// <param name="name">The name of the property.</param>
        protected override object GetValueByProperty(String name)
        {
            // The shared DataContract name is how saved steps find this type again, so renaming
            // the contract breaks stored tests; the cast below assumes the element wraps a stacked
            // spline series.
            ChartSeriesStackedSpline control = ControlElement.CastAs<ChartSeriesStackedSpline>();

            // Property names are matched exactly and case-sensitively, so "charttype" falls to the
            // default branch and throws rather than returning a value.
            switch (name)
            {
                case "ChartType":
                    // The value is read through ChartSeriesSpline rather than the stacked type, so
                    // the ChartType seen here is the one that type exposes.
                    return ((ChartSeriesSpline)control).ChartType;
                default:
                    // Any name other than the one offered by the quick task is treated as a setup
                    // error and fails the step instead of passing with a null value.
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
            // A new array is built on each call, so callers get fresh quick task instances and may
            // change them without affecting other descriptors.
            return new IQuickTask[] { 
                new StackedSplineSeriesTypeQuickTask()
            };
        }


    }
}
