/*
 * Reads a spline-range series' Y1Value and builds a dimensions verification for it. Initialize
 * casts the target, reads Y1Value through ChartSeriesRange and passes it with the "splinerange"
 * tag to the base overload. GetTask pairs the inherited ControlElement and Value with the
 * "Y1Value" name and the description. This is the same verification class the Y2Value task builds,
 * so the two differ only in the name string and the description.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using Common;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.Common;

    /// <summary>
    /// QuickTask to modify the RadChart SplineRangeSeries Y1Value property.
    /// </summary>
    public class SplineRangeSeriesY1ValuePropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // The text is passed to the verification as its last argument.
            get { return "spline range series y1value property"; }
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
                    "Y1Value",
                    PropertyDescription);
            return verification;
        }

        /// <summary>
        /// Initalizes control dialog.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // A target that is not a Silverlight FrameworkElement throws InvalidCastException
            // here.
            ArtOfTest.WebAii.Silverlight.FrameworkElement substituteObject = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            // The read goes through ChartSeriesRange because of the explicit cast.
            double value = ((Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesRange)substituteObject.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesSplineRange>()).Y1Value;
            // This task shares the "splinerange" tag with every other spline-range task.
            Initialize("splinerange", substituteObject, value);

            return true;
        }
    }
}
