/*
 * Reads a 100% stacked bar series' BarWidth and builds a dimensions verification for it.
 * Initialize casts the target, reads BarWidth directly from the ChartSeriesStackedBar100 view
 * obtained through CastAs and passes it with the "stackedbar100" tag to the base overload. GetTask
 * combines the inherited ControlElement and Value with the "BarWidth" name and the description
 * into a StackedBar100SeriesDimensionsVerification, so it differs from the BarHeight task only in
 * the name and the description.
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
    /// QuickTask to modify the RadChart StackedBar100Series BarWidth property.
    /// </summary>
    public class StackedBar100SeriesBarWidthQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // The text becomes the verification's last argument.
            get { return "stacked bar 100 width"; }
        }

        /// <summary>
        /// Gets the Automation descriptor
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // Uses the inherited ControlElement and Value, not the element that was passed to
            // Initialize.
            StackedBar100SeriesDimensionsVerification verification = 
                new Telerik.WebAii.Design.Translators.Xaml.Charting.StackedBar100SeriesDimensionsVerification(
                    ControlElement,
                    Value,
                    "BarWidth",
                    PropertyDescription);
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

            // BarWidth is read straight from ChartSeriesStackedBar100, with no base-type cast.
            double value = substituteObject.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesStackedBar100>().BarWidth;
            Initialize("stackedbar100", substituteObject, value);

            return true;
        }
    }
}
