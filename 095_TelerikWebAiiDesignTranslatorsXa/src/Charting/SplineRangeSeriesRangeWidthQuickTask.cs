/*
 * Reads a spline-range series' RangeWidth and turns it into a dimensions verification. Initialize
 * casts the target, reads RangeWidth through ChartSeriesRange and passes it with the "splinerange"
 * tag to the base overload. GetTask combines the inherited ControlElement and Value with the
 * "RangeWidth" name and the description. The XValue, Y1Value and Y2Value tasks build the same
 * SplineRangeSeriesDimensionsVerification class, with a different property name each.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using Common;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.Common;

    /// <summary>
    /// QuickTask to modify the RadChart SplineRangeSeries RangeWidth property.
    /// </summary>
    public class SplineRangeSeriesRangeWidthQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // The text is also handed to the verification as its last constructor argument.
            get { return "spline range series range width"; }
        }

        /// <summary>
        /// Gets the Automation descriptor
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            SplineRangeSeriesDimensionsVerification verification = 
                new Telerik.WebAii.Design.Translators.Xaml.Charting.SplineRangeSeriesDimensionsVerification(
                    ControlElement,
                    Value,
                    "RangeWidth",
                    PropertyDescription);
            return verification;
        }

        /// <summary>
        /// Initalizes control dialog.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // A target that is not a Silverlight FrameworkElement throws InvalidCastException, so
            // a wrong element never reaches the true return.
            ArtOfTest.WebAii.Silverlight.FrameworkElement substituteObject = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            // Because of the explicit ChartSeriesRange cast, the RangeWidth read binds to the
            // member that type exposes.
            double value = ((Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesRange)substituteObject.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesSplineRange>()).RangeWidth;
            Initialize("splinerange", substituteObject, value);

            return true;
        }
    }
}
