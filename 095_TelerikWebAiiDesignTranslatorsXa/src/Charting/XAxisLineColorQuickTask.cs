namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart XAxis Line - color property
    /// </summary>
    public class XAxisLineColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "xaxis line color"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The y-axis line task passes this same "SelectedAxisLineColorValue" name to its own
            // verification type.
            return new XAxisLineColorVerification(ControlElement, Value, "SelectedAxisLineColorValue");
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
            // Read from the x-axis itself. The string is passed on unchecked, null or empty
            // included.
            string value = (element.CastAs<Telerik.WebAii.Controls.Xaml.ChartAxisX>()).SelectedAxisLineColorValue;
            // The axisx2d tag is shared with the x-axis title color and title text tasks.
            Initialize("axisx2d", element, value);

            return true;
        }
    }
}
