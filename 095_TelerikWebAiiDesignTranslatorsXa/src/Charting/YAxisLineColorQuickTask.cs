namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart YAxis - line color property
    /// </summary>
    public class YAxisLineColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "yaxis line color"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // Same "SelectedAxisLineColorValue" name as the x-axis line task, with the y-axis
            // verification type.
            return new YAxisLineColorVerification(ControlElement, Value, "SelectedAxisLineColorValue");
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
            // Read from the y-axis itself. Null or empty strings are passed on unchecked.
            string value = (element.CastAs<Telerik.WebAii.Controls.Xaml.ChartAxisY>()).SelectedAxisLineColorValue;
            // The axisy2d tag is shared with the y-axis title color and title text tasks.
            Initialize("axisy2d", element, value);

            return true;
        }
    }
}
