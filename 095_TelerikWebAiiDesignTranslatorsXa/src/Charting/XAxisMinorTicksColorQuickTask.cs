namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;
    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart XAxis MinorTicks - color property
    /// </summary>
    public class XAxisMinorTicksColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "xaxis minor ticks color"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // Passes the same "SelectedAxisTickColorValue" name as the x-axis item tick task, with
            // its own verification type.
            return new XAxisMinorTicksColorVerification(ControlElement, Value, "SelectedAxisTickColorValue");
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
            // The minor tick color is read as a string and passed on unchecked.
            string value = element.CastAs<Telerik.WebAii.Controls.Xaml.ChartXAxisMinorTicks>().SelectedAxisTickColorValue;
            // The x-axis minor ticks use the verticalminortick2d tag. The y-axis task uses
            // horizontalminortick2d.
            Initialize("verticalminortick2d", element, value);

            return true;
        }
    }
}
