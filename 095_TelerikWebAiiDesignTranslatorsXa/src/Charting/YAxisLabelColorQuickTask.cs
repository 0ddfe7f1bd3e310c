namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;
    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart YAxis - label color property
    /// </summary>
    public class YAxisLabelColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "yaxis label color"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // Mirrors the x-axis label color task: the same "SelectedAxisLabelColorValue" name
            // with a separate verification type.
            return new YAxisLabelColorVerification(ControlElement, Value, "SelectedAxisLabelColorValue");
        }

        /// <summary>
        /// Initialize the quick selection task.
        /// </summary>
        /// <param name="currentElement">The element on which the quick tasks are based.</param>
        /// <returns>A boolean indicating if the task should be displayed.  This is how the task can decide
        /// if it's relevant.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Direct cast: throws InvalidCastException for other target types.
            Silverlight.FrameworkElement element = (Silverlight.FrameworkElement)currentElement;
            // Read from ChartYAxisLabel. The color string is passed on unchecked.
            string value = element.CastAs<Telerik.WebAii.Controls.Xaml.ChartYAxisLabel>().SelectedAxisLabelColorValue;
            // Uses axislabel2d, the same tag as the x-axis label tasks, so the tag alone does not
            // say which axis.
            Initialize("axislabel2d", element, value);

            return true;
        }
    }
}
