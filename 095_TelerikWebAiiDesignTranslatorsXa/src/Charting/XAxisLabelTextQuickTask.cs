namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;
    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart XAxis Label - text property
    /// </summary>
    public class XAxisLabelTextQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "xaxis label text"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // "Text" names the member read below through the FrameworkElement type.
            return new XAxisLabelTextVerification(ControlElement, Value, "Text");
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
            // The as cast yields null when CastAs returns something other than a FrameworkElement,
            // and Text then throws NullReferenceException.
            string value = (element.CastAs<Telerik.WebAii.Controls.Xaml.ChartXAxisLabel>() as ArtOfTest.WebAii.Silverlight.FrameworkElement).Text;
            // Same axislabel2d tag as the x- and y-axis label color tasks and the y-axis label
            // text task.
            Initialize("axislabel2d", element, value);

            // Offered for any text, empty included.
            return true;
        }
    }
}
