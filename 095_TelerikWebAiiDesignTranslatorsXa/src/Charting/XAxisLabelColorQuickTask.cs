namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;
    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart XAxis Label - color property
    /// </summary>
    public class XAxisLabelColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "xaxis label color"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The y-axis label color task passes "SelectedAxisLabelColorValue" as well; only the
            // verification type differs.
            return new XAxisLabelColorVerification(ControlElement, Value, "SelectedAxisLabelColorValue");
        }

        /// <summary>
        /// Initialize the quick selection task.
        /// </summary>
        /// <param name="currentElement">The element on which the quick tasks are based.</param>
        /// <returns>A boolean indicating if the task should be displayed.  This is how the task can decide
        /// if it's relevant.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The direct cast throws InvalidCastException for other target types.
            Silverlight.FrameworkElement element = (Silverlight.FrameworkElement)currentElement;
            // The color string is passed on as read. Null or empty is not checked.
            string value = element.CastAs<Telerik.WebAii.Controls.Xaml.ChartXAxisLabel>().SelectedAxisLabelColorValue;
            // The axislabel2d tag is shared with both label text tasks and the y-axis label color
            // task.
            Initialize("axislabel2d", element, value);

            return true;
        }
    }
}
