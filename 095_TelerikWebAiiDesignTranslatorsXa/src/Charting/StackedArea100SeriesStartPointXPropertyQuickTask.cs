/*
 * Reads a 100% stacked area series' StartPointX and builds a start/end point verification for it.
 * Initialize casts the target to the ChartSeriesStackedArea100 view, reads StartPointX through
 * ChartSeriesArea and passes it with the "stackedarea100" tag to the base overload. GetTask
 * combines the inherited ControlElement and Value with the "StartPointX" name and the description
 * into a StackedArea100SeriesStartEndPointPropertyVerification, the class shared by the four
 * stackedarea100 point tasks.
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
    /// QuickTask to modify the RadChart StackedArea100Series StartPointX property.
    /// </summary>
    public class StackedArea100SeriesStartPointXPropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // The spline and stacked area start point x tasks use the same text, so it does not
            // tell the series apart.
            get { return "start point x"; }
        }

        /// <summary>
        /// Gets the Automation descriptor
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // Built from the inherited ControlElement and Value rather than from the Initialize
            // argument.
            StackedArea100SeriesStartEndPointPropertyVerification verification = 
                new Telerik.WebAii.Design.Translators.Xaml.Charting.StackedArea100SeriesStartEndPointPropertyVerification(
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
            // A target that is not a Silverlight FrameworkElement throws InvalidCastException
            // here.
            ArtOfTest.WebAii.Silverlight.FrameworkElement substituteObject = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            // The explicit ChartSeriesArea cast makes the StartPointX read bind to that type's
            // member.
            double value = ((Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesArea)substituteObject.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesStackedArea100>()).StartPointX;
            Initialize("stackedarea100", substituteObject, value);

            return true;
        }
    }
}
