namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart YAxis - item text property
    /// </summary>
    public class YAxisItemTextQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "yaxis item text"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // "Text" is the FrameworkElement member read below, as in the x-axis item text task.
            return new YAxisItemTextVerification(ControlElement, Value, "Text");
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
            // as returns null if the CastAs result is not a FrameworkElement, and reading Text
            // then throws NullReferenceException.
            string value = (element.CastAs<Telerik.WebAii.Controls.Xaml.ChartYAxisItem>() as ArtOfTest.WebAii.Silverlight.FrameworkElement).Text;
            // Same axisyitem2d tag as the y-axis item tick color task.
            Initialize("axisyitem2d", element, value);

            // True for any text, including empty.
            return true;
        }
    }
}
