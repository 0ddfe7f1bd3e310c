namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart SeriesItemLabel - text property
    /// </summary>
    public class SeriesItemLabelTextQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "chart series item label text"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // "LabelText" is the same name the series label tasks use, here paired with the
            // item-label verification type.
            return new SeriesItemLabelTextVerification(ControlElement, Value, "LabelText");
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
            // Read from one item label with As. A null or empty text is passed on unchecked.
            string value = element.As<Telerik.WebAii.Controls.Xaml.ChartSeriesItemLabel>().LabelText;
            Initialize("seriesitemlabel", element, value);

            // Always true, so a blank item label still offers the task.
            return true;
        }
    }
}
