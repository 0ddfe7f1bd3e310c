namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart Gridlines - horizontal gridline color property
    /// </summary>
    public class HorizontalGridlineColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "horizontal gridline color"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The name passed is the member Initialize reads,
            // SelectedHorizontalGridlineColorValue. The vertical gridline task mirrors this with
            // its own name.
            return new HorizontalGridlineColorVerification(ControlElement, Value, "SelectedHorizontalGridlineColorValue");
        }

        /// <summary>
        /// Initialize the quick selection task.
        /// </summary>
        /// <param name="currentElement">The element on which the quick tasks are based.</param>
        /// <returns>A boolean indicating if the task should be displayed.  This is how the task can decide
        /// if it's relevant.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Throws InvalidCastException when the target is not a Silverlight FrameworkElement.
            Silverlight.FrameworkElement element = (Silverlight.FrameworkElement)currentElement;
            // The extra parentheses around the CastAs call change nothing. The color comes back as
            // a string and is passed on unchecked.
            string value = (element.CastAs<Telerik.WebAii.Controls.Xaml.ChartHorizontalGridLines>()).SelectedHorizontalGridlineColorValue;
            Initialize("horizontalgridline2d", element, value);

            // Always offered, whatever color is read.
            return true;
        }
    }
}
