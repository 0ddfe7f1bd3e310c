namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart YAxis - title color property
    /// </summary>
    public class YAxisTitleColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "yaxis title color"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // Same "SelectedAxisTitleColorValue" name as the x-axis title color task; only the
            // verification type differs.
            return new YAxisTitleColorVerification(ControlElement, Value, "SelectedAxisTitleColorValue");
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
            // Reads ChartAxisTitle, the same type the x-axis title color task reads. The axisy2d
            // tag and the verification type are what differ.
            string value = (element.CastAs<Telerik.WebAii.Controls.Xaml.ChartAxisTitle>()).SelectedAxisTitleColorValue;
            // Shares axisy2d with the y-axis line color and title text tasks.
            Initialize("axisy2d", element, value);

            return true;
        }
    }
}
