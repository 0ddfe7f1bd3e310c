namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart YAxis - item tick color property
    /// </summary>
    public class YAxisItemTickColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "yaxis item tick color"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // Same "SelectedAxisTickColorValue" name as the y-axis minor ticks task and both
            // x-axis tick tasks. The verification type tells them apart.
            return new YAxisItemTickColorVerification(ControlElement, Value, "SelectedAxisTickColorValue");
        }

        /// <summary>
        /// Initialize the quick selection task.
        /// </summary>
        /// <param name="currentElement">The element on which the quick tasks are based.</param>
        /// <returns>A boolean indicating if the task should be displayed.  This is how the task can decide
        /// if it's relevant.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Other target types throw InvalidCastException at this direct cast.
            Silverlight.FrameworkElement element = (Silverlight.FrameworkElement)currentElement;
            // Read straight from the CastAs result and passed on unchecked, null or empty
            // included.
            string value = element.CastAs<Telerik.WebAii.Controls.Xaml.ChartYAxisItem>().SelectedAxisTickColorValue;
            // Shares the axisyitem2d tag with the y-axis item text task.
            Initialize("axisyitem2d", element, value);

            return true;
        }
    }
}
