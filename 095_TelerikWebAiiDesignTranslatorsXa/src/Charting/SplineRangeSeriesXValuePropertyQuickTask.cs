/*
 * Reads a spline-range series' XValue and builds a dimensions verification for it. Initialize
 * casts the target, reads XValue through ChartSeriesRange and passes it with the "splinerange" tag
 * to the base overload. GetTask pairs the inherited ControlElement and Value with the "XValue"
 * name and the description. The result is the same SplineRangeSeriesDimensionsVerification class
 * that the RangeWidth and Y-value tasks use.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using Common;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.Common;

    /// <summary>
    /// QuickTask to modify the RadChart SplineRangeSeries XValue property.
    /// </summary>
    public class SplineRangeSeriesXValuePropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // The text becomes the verification's last argument and is not shared with any other
            // spline-range task.
            get { return "spline range series xvalue property"; }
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
                    "XValue",
                    PropertyDescription);
            return verification;
        }

        /// <summary>
        /// Initalizes control dialog.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // Any target that is not a Silverlight FrameworkElement throws InvalidCastException,
            // because the method has no false path.
            ArtOfTest.WebAii.Silverlight.FrameworkElement substituteObject = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            // The explicit ChartSeriesRange cast decides which XValue member the read resolves to.
            double value = ((Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesRange)substituteObject.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesSplineRange>()).XValue;
            Initialize("splinerange", substituteObject, value);

            return true;
        }
    }
}
