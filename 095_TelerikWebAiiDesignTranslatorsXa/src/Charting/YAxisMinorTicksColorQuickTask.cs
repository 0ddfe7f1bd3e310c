namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart YAxis - minor ticks color property
    /// </summary>
    public class YAxisMinorTicksColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "yaxis minor ticks color"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // Passes the same "SelectedAxisTickColorValue" name as the other tick tasks; only the
            // verification type differs.
            return new YAxisMinorTicksColorVerification(ControlElement, Value, "SelectedAxisTickColorValue");
        }

        /// <summary>
        /// Initialize the quick selection task.
        /// </summary>
        /// <param name="currentElement">The element on which the quick tasks are based.</param>
        /// <returns>A boolean indicating if the task should be displayed.  This is how the task can decide
        /// if it's relevant.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Direct cast: other target types throw InvalidCastException.
            Silverlight.FrameworkElement element = (Silverlight.FrameworkElement)currentElement;
            // Read as a string and passed on unchecked. The parentheses around CastAs change
            // nothing.
            string value = (element.CastAs<Telerik.WebAii.Controls.Xaml.ChartYAxisMinorTicks>()).SelectedAxisTickColorValue;
            // The y-axis minor ticks use horizontalminortick2d, while the x-axis task uses
            // verticalminortick2d.
            Initialize("horizontalminortick2d", element, value);

            return true;
        }
    }
}
