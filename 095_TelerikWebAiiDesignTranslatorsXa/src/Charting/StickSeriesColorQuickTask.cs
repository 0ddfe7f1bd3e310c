namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;
    /// <summary>
    /// The PropertyQuickTask implementation for testing series stick - color property
    /// </summary>
    public class StickSeriesColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "stick series color"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // "StickSeriesColorValue" is the member Initialize reads. Changing one without the
            // other leaves them naming different members.
            return new StickSeriesColorVerification(ControlElement, Value, "StickSeriesColorValue");
        }

        /// <summary>
        /// Initialize the quick selection task.
        /// </summary>
        /// <param name="currentElement">The element on which the quick tasks are based.</param>
        /// <returns>A boolean indicating if the task should be displayed.  This is how the task can decide
        /// if it's relevant.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A direct cast, so a target of another type throws InvalidCastException rather than
            // returning false.
            Silverlight.FrameworkElement element = (Silverlight.FrameworkElement)currentElement;
            // Read as a string and passed on unchecked. A null or empty color still yields a task,
            // and the task is always offered.
            string value = element.CastAs<ChartSeriesStick>().StickSeriesColorValue;
            Initialize("stick", element, value);

            return true;
        }
    }
}
