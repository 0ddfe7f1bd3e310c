namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart XAxis - title color property
    /// </summary>
    public class XAxisTitleColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "xaxis title color"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The y-axis title color task passes "SelectedAxisTitleColorValue" as well; only the
            // verification type differs.
            return new XAxisTitleColorVerification(ControlElement, Value, "SelectedAxisTitleColorValue");
        }

        /// <summary>
        /// Initialize the quick selection task.
        /// </summary>
        /// <param name="currentElement">The element on which the quick tasks are based.</param>
        /// <returns>A boolean indicating if the task should be displayed.  This is how the task can decide
        /// if it's relevant.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            Silverlight.FrameworkElement element = (Silverlight.FrameworkElement)currentElement;
            // The value comes from a ChartAxisTitle, the same type the y-axis title color task
            // reads.
            string value = (element.CastAs<Telerik.WebAii.Controls.Xaml.ChartAxisTitle>()).SelectedAxisTitleColorValue;
            // Uses the axisx2d tag, the same one as the x-axis line color task, although the value
            // is read from the axis title.
            Initialize("axisx2d", element, value);

            return true;
        }
    }
}
