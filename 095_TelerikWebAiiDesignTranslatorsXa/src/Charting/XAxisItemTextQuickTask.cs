namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart XAxis Item - text property
    /// </summary>
    public class XAxisItemTextQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "xaxis item text"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // "Text" names the member read below, which binds through the FrameworkElement type.
            return new XAxisItemTextVerification(ControlElement, Value, "Text");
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
            // If CastAs returns an object that is not a FrameworkElement, as yields null and
            // reading Text throws NullReferenceException.
            string value = (element.CastAs<Telerik.WebAii.Controls.Xaml.ChartXAxisItem>() as ArtOfTest.WebAii.Silverlight.FrameworkElement).Text;
            // Shares the axisxitem2d tag with the x-axis item tick color task.
            Initialize("axisxitem2d", element, value);

            // Offered for any text, empty included.
            return true;
        }
    }
}
