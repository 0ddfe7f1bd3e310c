namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The PropertyQuickTask implementation for testing series steparea - start point y property
    /// </summary>
    public class StepAreaSeriesStartPointYPropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "start point y"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // Passing PropertyDescription means "start point y" reaches the verification as well
            // as the task list.
            return new StepAreaSeriesStartEndPointPropertyVerification(ControlElement, Value, "StartPointY", PropertyDescription);
        }

        /// <summary>
        /// Initialize the quick selection task.
        /// </summary>
        /// <param name="currentElement">The element on which the quick tasks are based.</param>
        /// <returns>A boolean indicating if the task should be displayed.  This is how the task can decide
        /// if it's relevant.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Direct cast: a target of any other type throws InvalidCastException instead of
            // hiding the task.
            Silverlight.FrameworkElement element = (Silverlight.FrameworkElement)currentElement;
            // Read once here as a double and handed to the base Initialize. GetTask does not read
            // the element again.
            double value = element.CastAs<ChartSeriesStepArea>().StartPointY;
            Initialize("steparea", element, value);

            return true;
        }
    }
}
