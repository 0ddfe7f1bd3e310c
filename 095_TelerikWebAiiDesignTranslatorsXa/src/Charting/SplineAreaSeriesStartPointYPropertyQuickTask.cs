/*
 * Reads a spline-area series' StartPointY from the live element and builds a verification for it.
 * Initialize casts the target, reads the value through ChartSeriesArea and passes it with the
 * "splinearea" tag to the base overload. GetTask wraps the inherited ControlElement and Value, the
 * "StartPointY" name and the description into a SplineAreaSeriesStartEndPointPropertyVerification.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using Common;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.Common;

    /// <summary>
    /// QuickTask to modify the RadChart SplineAreaSeries StartPointY property.
    /// </summary>
    public class SplineAreaSeriesStartPointYPropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // The spline and stacked area start point y tasks use the same text, so it does not
            // tell the series apart.
            get { return "start point y"; }
        }

        /// <summary>
        /// Gets the Automation descriptor
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // Built from the inherited ControlElement and Value, not from the element that was
            // passed to Initialize.
            SplineAreaSeriesStartEndPointPropertyVerification verification = 
                new Telerik.WebAii.Design.Translators.Xaml.Charting.SplineAreaSeriesStartEndPointPropertyVerification(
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
            // here, because the method has no false return.
            ArtOfTest.WebAii.Silverlight.FrameworkElement substituteObject = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            double value = ((Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesArea)substituteObject.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesSplineArea>()).StartPointY;
            Initialize("splinearea", substituteObject, value);

            return true;
        }
    }
}
