/*
 * Reads a spline series' StartPointX and builds a start/end point verification for it. Initialize
 * casts the target, reads StartPointX directly from the ChartSeriesSpline view and passes it with
 * the "spline" tag to the base overload. GetTask combines the inherited ControlElement and Value
 * with the "StartPointX" name and the description into a
 * SplineSeriesStartEndPointPropertyVerification, the class shared by the four spline point tasks.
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
    /// QuickTask to modify the RadChart SplineSeries StartPointX property.
    /// </summary>
    public class SplineSeriesStartPointXPropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // The stacked area tasks use the same text, so only the tag and the verification class
            // separate them.
            get { return "start point x"; }
        }

        /// <summary>
        /// Gets the Automation descriptor
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // Uses the inherited ControlElement and Value, not the element that was given to
            // Initialize.
            SplineSeriesStartEndPointPropertyVerification verification = 
                new Telerik.WebAii.Design.Translators.Xaml.Charting.SplineSeriesStartEndPointPropertyVerification(
                    ControlElement,
                    Value,
                    "StartPointX",
                    PropertyDescription);
            return verification;
        }

        /// <summary>
        /// Initalizes control dialog.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // A target that is not a Silverlight FrameworkElement throws InvalidCastException, so
            // no false result is ever returned.
            ArtOfTest.WebAii.Silverlight.FrameworkElement substituteObject = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            // The value is read straight from ChartSeriesSpline, with no intermediate base-type
            // cast.
            double value = substituteObject.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesSpline>().StartPointX;
            Initialize("spline", substituteObject, value);

            return true;
        }
    }
}
