/*
 * Reads a stacked area series' StartPointY and builds a start/end point verification for it.
 * Initialize casts the target to the ChartSeriesStackedArea view, reads StartPointY through
 * ChartSeriesArea and passes it with the "stackedarea" tag to the base overload. GetTask combines
 * the inherited ControlElement and Value with the "StartPointY" name and the description into a
 * StackedAreaSeriesStartEndPointPropertyVerification, the class the other stacked area point tasks
 * share.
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
    /// QuickTask to modify the RadChart StackedAreaSeries StartPointY property.
    /// </summary>
    public class StackedAreaSeriesStartPointYPropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // The spline, spline-area and 100% stacked area start point y tasks use the same text.
            get { return "start point y"; }
        }

        /// <summary>
        /// Gets the Automation descriptor
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // Uses the inherited ControlElement and Value, not the element that was given to
            // Initialize.
            StackedAreaSeriesStartEndPointPropertyVerification verification = 
                new Telerik.WebAii.Design.Translators.Xaml.Charting.StackedAreaSeriesStartEndPointPropertyVerification(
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
            double value = ((Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesArea)substituteObject.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesStackedArea>()).StartPointY;
            Initialize("stackedarea", substituteObject, value);

            return true;
        }
    }
}
