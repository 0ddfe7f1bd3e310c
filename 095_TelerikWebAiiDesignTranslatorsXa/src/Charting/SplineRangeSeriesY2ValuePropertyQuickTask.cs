/*
 * Reads a spline-range series' Y2Value and builds a dimensions verification for it. Initialize
 * casts the target, reads Y2Value through ChartSeriesRange and passes it with the "splinerange"
 * tag to the base overload. GetTask pairs the inherited ControlElement and Value with the
 * "Y2Value" name and the description. This is the same verification class the Y1Value task builds,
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
    /// QuickTask to modify the RadChart SplineRangeSeries Y2Value property.
    /// </summary>
    public class SplineRangeSeriesY2ValuePropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // The text becomes the verification's last argument.
            get { return "spline range series y2value property"; }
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
                    "Y2Value",
                    PropertyDescription);
            return verification;
        }

        /// <summary>
        /// Initalizes control dialog.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // A target that is not a Silverlight FrameworkElement throws InvalidCastException
            // instead of returning false.
            ArtOfTest.WebAii.Silverlight.FrameworkElement substituteObject = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            // Because of the explicit ChartSeriesRange cast, the Y2Value read binds to the member
            // on that type.
            double value = ((Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesRange)substituteObject.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesSplineRange>()).Y2Value;
            Initialize("splinerange", substituteObject, value);

            return true;
        }
    }
}
