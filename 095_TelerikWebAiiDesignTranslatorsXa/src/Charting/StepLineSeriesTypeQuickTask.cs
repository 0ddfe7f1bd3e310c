namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;
    /// <summary>
    /// The PropertyQuickTask implementation for testing series stepline - series type property
    /// </summary>
    public class StepLineSeriesTypeQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            // Same display text as the step area and stick series-type tasks. Only the
            // verification type and the tag differ.
            get { return "series type"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new StepLineSeriesTypeVerification(ControlElement, Value, "ChartType");
        }

        /// <summary>
        /// Initialize the quick selection task.
        /// </summary>
        /// <param name="currentElement">The element on which the quick tasks are based.</param>
        /// <returns>A boolean indicating if the task should be displayed.  This is how the task can decide
        /// if it's relevant.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Throws InvalidCastException for a target that is not a Silverlight FrameworkElement.
            Silverlight.FrameworkElement element = (Silverlight.FrameworkElement)currentElement;
            // ToString turns ChartType into the text the verification gets, so the value is a
            // string, not the type itself.
            string value = element.As<ChartSeriesStepLine>().ChartType.ToString();
            Initialize("stepline", element, value);

            return true;
        }
    }
}
