namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The PropertyQuickTask implementation for testing Chart SeriesItemLabel - count property
    /// </summary>
    public class SeriesItemLabelCountQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "chart series item label count"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The name passed is a dotted string that matches the count read in Initialize.
            return new SeriesItemLabelCountVerification(ControlElement, Value, "SeriesItemLabels.Count");
        }

        /// <summary>
        /// Initialize the quick selection task.
        /// </summary>
        /// <param name="currentElement">The element on which the quick tasks are based.</param>
        /// <returns>A boolean indicating if the task should be displayed.  This is how the task can decide
        /// if it's relevant.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A target that is not a Silverlight FrameworkElement makes this direct cast throw
            // InvalidCastException.
            Silverlight.FrameworkElement element = (Silverlight.FrameworkElement)currentElement;
            // The count is taken from the chart area, not from a single label. A null
            // SeriesItemLabels throws NullReferenceException here.
            int value = element.As<Telerik.WebAii.Controls.Xaml.ChartArea>().SeriesItemLabels.Count;
            Initialize("chartarea", element, value);

            // True even when the count is zero, so an area with no item labels still offers the
            // task.
            return true;
        }
    }
}
