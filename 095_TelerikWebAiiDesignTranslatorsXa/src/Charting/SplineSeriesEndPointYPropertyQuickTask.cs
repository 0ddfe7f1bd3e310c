/*
 * Reads a spline series' EndPointY and builds a start/end point verification for it. Initialize
 * casts the target, reads EndPointY directly from the ChartSeriesSpline view and passes it with
 * the "spline" tag to the base overload. GetTask combines the inherited ControlElement and Value
 * with the "EndPointY" name and the description into a
 * SplineSeriesStartEndPointPropertyVerification, the class the other spline point tasks build too.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using Common;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.Common;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;

    /// <summary>
    /// QuickTask to modify the RadChart SplineSeries EndPointY property.
    /// </summary>
    public class SplineSeriesEndPointYPropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // This text matches the stacked area end point y tasks, so it does not name the
            // series.
            get { return "end point y"; }
        }

        /// <summary>
        /// Gets the Automation descriptor
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The verification takes the inherited ControlElement and Value, not the Initialize
            // argument.
            SplineSeriesStartEndPointPropertyVerification verification = 
                new Telerik.WebAii.Design.Translators.Xaml.Charting.SplineSeriesStartEndPointPropertyVerification(
                    ControlElement,
                    Value,
                    "EndPointY",
                    PropertyDescription);
            return verification;
        }

        /// <summary>
        /// Initalizes control dialog.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // A target that is not a Silverlight FrameworkElement throws InvalidCastException,
            // because the method has no false return.
            ArtOfTest.WebAii.Silverlight.FrameworkElement substituteObject = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            // The value is read straight from ChartSeriesSpline, with no base-type cast.
            double value = substituteObject.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesSpline>().EndPointY;
            Initialize("spline", substituteObject, value);

            return true;
        }
    }
}
