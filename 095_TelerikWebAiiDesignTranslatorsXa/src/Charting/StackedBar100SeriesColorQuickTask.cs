/*
 * Reads a 100% stacked bar series' StackedBar100SeriesColorValue and builds a color verification
 * for it. Initialize casts the target, reads the string straight from the ChartSeriesStackedBar100
 * view obtained through CastAs and passes it with the "stackedbar100" tag to the base overload.
 * GetTask passes only the inherited ControlElement and Value and the
 * "StackedBar100SeriesColorValue" name. The description is left out, unlike in the bar dimension
 * tasks.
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
    /// QuickTask to modify the RadChart StackedBar100Series StackedBar100SeriesColorValue property.
    /// </summary>
    public class StackedBar100SeriesColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // Shown to users but not forwarded to the verification.
            get { return "stacked bar 100 series color"; }
        }

        /// <summary>
        /// Gets the Automation descriptor
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The name string here must match the member that Initialize read.
            StackedBar100SeriesColorVerification verification = 
                new Telerik.WebAii.Design.Translators.Xaml.Charting.StackedBar100SeriesColorVerification(
                    ControlElement,
                    Value,
                    "StackedBar100SeriesColorValue");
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

            // The color string is passed on as it is, without a null or empty check.
            string value = substituteObject.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesStackedBar100>().StackedBar100SeriesColorValue;
            Initialize("stackedbar100", substituteObject, value);

            return true;
        }
    }
}
