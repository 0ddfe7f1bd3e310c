/*
 * Reads a stacked area series' StackedAreaSeriesColorValue and builds a color verification for it.
 * Initialize casts the target, reads the string straight from the ChartSeriesStackedArea view
 * obtained through CastAs and passes it with the "stackedarea" tag to the base overload. GetTask
 * passes only the inherited ControlElement and Value and the "StackedAreaSeriesColorValue" name.
 * The description is left out.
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
    /// QuickTask to modify the RadChart StackedAreaSeries StackedAreaSeriesColorValue property.
    /// </summary>
    public class StackedAreaSeriesColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // Shown to users but not forwarded to the verification.
            get { return "stacked area series color"; }
        }

        /// <summary>
        /// Gets the Automation descriptor
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The name string here must match the member that Initialize read.
            StackedAreaSeriesColorVerification verification = 
                new Telerik.WebAii.Design.Translators.Xaml.Charting.StackedAreaSeriesColorVerification(
                    ControlElement,
                    Value,
                    "StackedAreaSeriesColorValue");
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

            // This read has no ChartSeriesArea cast, unlike this series' point reads, and the
            // string is passed on without a null check.
            string value = substituteObject.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesStackedArea>().StackedAreaSeriesColorValue;
            Initialize("stackedarea", substituteObject, value);

            return true;
        }
    }
}
