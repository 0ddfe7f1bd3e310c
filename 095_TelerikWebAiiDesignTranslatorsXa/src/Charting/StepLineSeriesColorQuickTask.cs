namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The PropertyQuickTask implementation for testing series stepline - color property
    /// </summary>
    public class StepLineSeriesColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "stepline series color"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The name passed is the member Initialize reads, StepLineSeriesColorValue. No
            // description is given to this verification.
            return new StepLineSeriesColorVerification(ControlElement, Value, "StepLineSeriesColorValue");
        }

        /// <summary>
        /// Initialize the quick selection task.
        /// </summary>
        /// <param name="currentElement">The element on which the quick tasks are based.</param>
        /// <returns>A boolean indicating if the task should be displayed.  This is how the task can decide
        /// if it's relevant.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Direct cast: a target that is not a FrameworkElement throws InvalidCastException
            // rather than hiding the task.
            Silverlight.FrameworkElement element = (Silverlight.FrameworkElement)currentElement;
            // The color is read as a string through CastAs and passed on as is, null or empty
            // included.
            string value = element.CastAs<ChartSeriesStepLine>().StepLineSeriesColorValue;
            Initialize("stepline", element, value);

            return true;
        }
    }
}
