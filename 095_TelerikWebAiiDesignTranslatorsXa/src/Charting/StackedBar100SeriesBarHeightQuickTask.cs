/*
 * Reads a 100% stacked bar series' BarHeight and builds a dimensions verification for it.
 * Initialize casts the target, reads BarHeight directly from the ChartSeriesStackedBar100 view
 * obtained through CastAs and passes it with the "stackedbar100" tag to the base overload. GetTask
 * combines the inherited ControlElement and Value with the "BarHeight" name and the description
 * into a StackedBar100SeriesDimensionsVerification, the same class the BarWidth task builds.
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
    /// QuickTask to modify the RadChart StackedBar100Series BarHeight property.
    /// </summary>
    public class StackedBar100SeriesBarHeightQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // The text is handed to the verification as its last argument.
            get { return "stacked bar 100 height"; }
        }

        /// <summary>
        /// Gets the Automation descriptor
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // Built from the inherited ControlElement and Value rather than from the Initialize
            // argument.
            StackedBar100SeriesDimensionsVerification verification = 
                new Telerik.WebAii.Design.Translators.Xaml.Charting.StackedBar100SeriesDimensionsVerification(
                    ControlElement,
                    Value,
                    "BarHeight",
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

            // Unlike the area reads, this one has no intermediate base-type cast.
            double value = substituteObject.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesStackedBar100>().BarHeight;
            Initialize("stackedbar100", substituteObject, value);

            return true;
        }
    }
}
