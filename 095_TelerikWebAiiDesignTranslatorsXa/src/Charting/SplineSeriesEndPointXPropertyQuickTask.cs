/*
 * Reads a spline series' EndPointX and builds a start/end point verification for it. Initialize
 * casts the target, reads EndPointX directly from the ChartSeriesSpline view and passes it with
 * the "spline" tag to the base overload. GetTask combines the inherited ControlElement and Value
 * with the "EndPointX" name and the description into a
 * SplineSeriesStartEndPointPropertyVerification. The other three spline point tasks build the same
 * class.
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
    /// QuickTask to modify the RadChart SplineSeries EndPointX property.
    /// </summary>
    public class SplineSeriesEndPointXPropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // The stacked area tasks use the same text, so only the tag and the verification class
            // identify the series.
            get { return "end point x"; }
        }

        /// <summary>
        /// Gets the Automation descriptor
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // Built from the inherited ControlElement and Value rather than from the Initialize
            // argument.
            SplineSeriesStartEndPointPropertyVerification verification = 
                new Telerik.WebAii.Design.Translators.Xaml.Charting.SplineSeriesStartEndPointPropertyVerification(
                    ControlElement,
                    Value,
                    "EndPointX",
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

            // There is no intermediate base-type cast, unlike the spline-area and stacked-area
            // reads.
            double value = substituteObject.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesSpline>().EndPointX;
            Initialize("spline", substituteObject, value);

            return true;
        }
    }
}
