namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;
    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart YAxis - label text property
    /// </summary>
    public class YAxisLabelTextQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "yaxis label text"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // "Text" names the FrameworkElement member read below.
            return new YAxisLabelTextVerification(ControlElement, Value, "Text");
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
            // A CastAs result that is not a FrameworkElement becomes null through as, and reading
            // Text then throws NullReferenceException.
            string value = (element.CastAs<Telerik.WebAii.Controls.Xaml.ChartYAxisLabel>() as ArtOfTest.WebAii.Silverlight.FrameworkElement).Text;
            // Same axislabel2d tag as the x-axis label tasks and the y-axis label color task.
            Initialize("axislabel2d", element, value);

            // Offered whatever the text, empty included.
            return true;
        }
    }
}
