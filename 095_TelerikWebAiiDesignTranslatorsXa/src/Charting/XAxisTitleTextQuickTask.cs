namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart XAxis - title text property
    /// </summary>
    public class XAxisTitleTextQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "xaxis title text"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // "TitleText" is the member read below from the x-axis, not a Text property of a title
            // element.
            return new XAxisTitleTextVerification(ControlElement, Value, "TitleText");
        }

        /// <summary>
        /// Initialize the quick selection task.
        /// </summary>
        /// <param name="currentElement">The element on which the quick tasks are based.</param>
        /// <returns>A boolean indicating if the task should be displayed.  This is how the task can decide
        /// if it's relevant.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Direct cast: throws InvalidCastException for other target types.
            Silverlight.FrameworkElement element = (Silverlight.FrameworkElement)currentElement;
            // Read on ChartAxisX, while the title color task reads ChartAxisTitle. Both use the
            // axisx2d tag.
            string value = (element.CastAs<Telerik.WebAii.Controls.Xaml.ChartAxisX>()).TitleText;
            Initialize("axisx2d", element, value);

            // Offered for any title text, empty included.
            return true;
        }
    }
}
