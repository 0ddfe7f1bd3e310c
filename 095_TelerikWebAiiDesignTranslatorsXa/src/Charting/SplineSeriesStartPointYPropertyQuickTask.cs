/*
 * Reads a spline series' StartPointY and builds a start/end point verification for it. Initialize
 * casts the target, reads StartPointY directly from the ChartSeriesSpline view and passes it with
 * the "spline" tag to the base overload. GetTask combines the inherited ControlElement and Value
 * with the "StartPointY" name and the description into a
 * SplineSeriesStartEndPointPropertyVerification, the class the other spline point tasks share.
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
    /// QuickTask to modify the RadChart SplineSeries StartPointY property.
    /// </summary>
    public class SplineSeriesStartPointYPropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // The spline-area and stacked area start point y tasks use the same text.
            get { return "start point y"; }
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
                    "StartPointY",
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

            // There is no base-type cast, unlike the spline-area StartPointY read, which goes
            // through ChartSeriesArea.
            double value = substituteObject.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesSpline>().StartPointY;
            Initialize("spline", substituteObject, value);

            return true;
        }
    }
}
