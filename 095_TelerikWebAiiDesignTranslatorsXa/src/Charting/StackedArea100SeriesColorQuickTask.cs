/*
 * Reads a 100% stacked area series' StackedArea100SeriesColorValue and builds a color verification
 * for it. Initialize casts the target, reads the string straight from the
 * ChartSeriesStackedArea100 view obtained through CastAs and passes it with the "stackedarea100"
 * tag to the base overload. GetTask passes only the inherited ControlElement and Value and the
 * "StackedArea100SeriesColorValue" name. The description is left out.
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
    /// QuickTask to modify the RadChart StackedArea100Series StackedArea100SeriesColorValue property.
    /// </summary>
    public class StackedArea100SeriesColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // Shown to users but not forwarded to the verification.
            get { return "stacked area 100 series color"; }
        }

        /// <summary>
        /// Gets the Automation descriptor
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The property name given here must be the member that Initialize read.
            StackedArea100SeriesColorVerification verification = 
                new Telerik.WebAii.Design.Translators.Xaml.Charting.StackedArea100SeriesColorVerification(
                    ControlElement,
                    Value,
                    "StackedArea100SeriesColorValue");
            return verification;
        }

        /// <summary>
        /// Initalizes control dialog.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // A target that is not a Silverlight FrameworkElement throws InvalidCastException,
            // because the method has no false return.
            ArtOfTest.WebAii.Silverlight.FrameworkElement substituteObject = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            // Unlike the point reads of this series, this one has no ChartSeriesArea cast, and the
            // string is passed on without a null check.
            string value = substituteObject.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesStackedArea100>().StackedArea100SeriesColorValue;
            Initialize("stackedarea100", substituteObject, value);

            return true;
        }
    }
}
