/*
 * Reads a 100% stacked area series' EndPointX and builds a start/end point verification for it.
 * Initialize casts the target to the ChartSeriesStackedArea100 view, reads EndPointX through
 * ChartSeriesArea and passes it with the "stackedarea100" tag to the base overload. GetTask
 * combines the inherited ControlElement and Value with the "EndPointX" name and the description
 * into a StackedArea100SeriesStartEndPointPropertyVerification, a class separate from the plain
 * stacked area one.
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
    /// QuickTask to modify the RadChart StackedArea100Series EndPointX property.
    /// </summary>
    public class StackedArea100SeriesEndPointXPropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // The spline and stacked area end point x tasks use the same text.
            get { return "end point x"; }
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

            // The explicit ChartSeriesArea cast makes the EndPointX read bind to the member that
            // type exposes.
            double value = ((Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesArea)substituteObject.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesStackedArea100>()).EndPointX;
            // The "stackedarea100" tag sets these tasks apart from the "stackedarea" ones, which
            // read the same point names.
            Initialize("stackedarea100", substituteObject, value);

            return true;
        }
    }
}
