namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The PropertyQuickTask implementation for testing series steparea - end point y property
    /// </summary>
    public class StepAreaSeriesEndPointYPropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "end point y"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // Shares its verification type with the other point tasks. Only the "EndPointY" name
            // and the description passed here tell them apart.
            return new StepAreaSeriesStartEndPointPropertyVerification(ControlElement, Value, "EndPointY", PropertyDescription);
        }

        /// <summary>
        /// Initialize the quick selection task.
        /// </summary>
        /// <param name="currentElement">The element on which the quick tasks are based.</param>
        /// <returns>A boolean indicating if the task should be displayed.  This is how the task can decide
        /// if it's relevant.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Throws InvalidCastException for a target that is not a Silverlight FrameworkElement,
            // so the method never returns false.
            Silverlight.FrameworkElement element = (Silverlight.FrameworkElement)currentElement;
            // Read now and handed to the base Initialize. GetTask itself reads no chart property.
            double value = element.CastAs<ChartSeriesStepArea>().EndPointY;
            Initialize("steparea", element, value);

            return true;
        }
    }
}
