namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart Title - text property
    /// </summary>
    public class ChartTitleTextQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "chart title text"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // "Text" names the property read below, which binds through the FrameworkElement type
            // rather than ChartTitle.
            return new ChartTitleTextVerification(ControlElement, Value, "Text");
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
            // The as cast gives null if CastAs returns something that is not a FrameworkElement,
            // and reading Text on it then throws NullReferenceException.
            string value = (element.CastAs<Telerik.WebAii.Controls.Xaml.ChartTitle>() as ArtOfTest.WebAii.Silverlight.FrameworkElement).Text;
            Initialize("charttitle", element, value);

            // Offered whatever the text, including an empty title.
            return true;
        }
    }
}
