namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The PropertyQuickTask implementation for testing series steparea - start point x property
    /// </summary>
    public class StepAreaSeriesStartPointXPropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "start point x"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // StartPointX shares this verification type with the end-point tasks. The property
            // name string and the description are what set it apart.
            return new StepAreaSeriesStartEndPointPropertyVerification(ControlElement, Value, "StartPointX", PropertyDescription);
        }

        /// <summary>
        /// Initialize the quick selection task.
        /// </summary>
        /// <param name="currentElement">The element on which the quick tasks are based.</param>
        /// <returns>A boolean indicating if the task should be displayed.  This is how the task can decide
        /// if it's relevant.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A target that is not a Silverlight FrameworkElement makes this cast throw
            // InvalidCastException; false is never returned for it.
            Silverlight.FrameworkElement element = (Silverlight.FrameworkElement)currentElement;
            double value = element.CastAs<ChartSeriesStepArea>().StartPointX;
            Initialize("steparea", element, value);

            // Always true, so the task appears for any start point value, including zero or
            // negative.
            return true;
        }
    }
}
