namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;
    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart XAxis Item - tick color property
    /// </summary>
    public class XAxisItemTickColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "xaxis item tick color"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The x-axis minor ticks task passes this same "SelectedAxisTickColorValue" name, but
            // the verification types differ.
            return new XAxisItemTickColorVerification(ControlElement, Value, "SelectedAxisTickColorValue");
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
            // Read directly from the CastAs result, without the FrameworkElement step the item
            // text task uses.
            string value = element.CastAs<Telerik.WebAii.Controls.Xaml.ChartXAxisItem>().SelectedAxisTickColorValue;
            // Same axisxitem2d tag as the x-axis item text task.
            Initialize("axisxitem2d", element, value);

            return true;
        }
    }
}
