/*
 * Reads a 100% stacked area series' StartPointY and builds a start/end point verification for it.
 * Initialize casts the target to the ChartSeriesStackedArea100 view, reads StartPointY through
 * ChartSeriesArea and passes it with the "stackedarea100" tag to the base overload. GetTask
 * combines the inherited ControlElement and Value with the "StartPointY" name and the description
 * into a StackedArea100SeriesStartEndPointPropertyVerification, the class the other stackedarea100
 * point tasks also use.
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
    /// QuickTask to modify the RadChart StackedArea100Series StartPointY property.
    /// </summary>
    public class StackedArea100SeriesStartPointYPropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // The spline, spline-area and stacked area start point y tasks use the same text.
            get { return "start point y"; }
        }

        /// <summary>
        /// Gets the Automation descriptor
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // Uses the inherited ControlElement and Value, not the element that was given to
            // Initialize.
            StackedArea100SeriesStartEndPointPropertyVerification verification = 
                new Telerik.WebAii.Design.Translators.Xaml.Charting.StackedArea100SeriesStartEndPointPropertyVerification(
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
            // A target that is not a Silverlight FrameworkElement throws InvalidCastException, so
            // the method has no false outcome.
            ArtOfTest.WebAii.Silverlight.FrameworkElement substituteObject = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            // Because of the explicit ChartSeriesArea cast, the StartPointY read resolves against
            // that type's member.
            double value = ((Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesArea)substituteObject.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesStackedArea100>()).StartPointY;
            Initialize("stackedarea100", substituteObject, value);

            return true;
        }
    }
}
