namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart Gridlines - vertical gridline color property
    /// </summary>
    public class VerticalGridlineColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "vertical gridline color"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // Mirrors the horizontal gridline task, with its own verification type and the member
            // name read in Initialize.
            return new VerticalGridlineColorVerification(ControlElement, Value, "SelectedVerticalGridlineColorValue");
        }

        /// <summary>
        /// Initialize the quick selection task.
        /// </summary>
        /// <param name="currentElement">The element on which the quick tasks are based.</param>
        /// <returns>A boolean indicating if the task should be displayed.  This is how the task can decide
        /// if it's relevant.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Direct cast: any other target type throws InvalidCastException before a value is
            // read.
            Silverlight.FrameworkElement element = (Silverlight.FrameworkElement)currentElement;
            // Read as a string from the vertical gridlines and passed on unchecked. A null or
            // empty value still creates the task.
            string value = (element.CastAs<Telerik.WebAii.Controls.Xaml.ChartVerticalGridLines>()).SelectedVerticalGridlineColorValue;
            Initialize("verticalgridline2d", element, value);

            return true;
        }
    }
}
