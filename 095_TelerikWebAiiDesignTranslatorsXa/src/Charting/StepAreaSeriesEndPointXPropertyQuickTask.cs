namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The PropertyQuickTask implementation for testing series steparea - end point x property
    /// </summary>
    public class StepAreaSeriesEndPointXPropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "end point x"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // PropertyDescription is passed too, so changing the display text changes what the
            // verification receives. The four point tasks differ only in this name and the member
            // read.
            return new StepAreaSeriesStartEndPointPropertyVerification(ControlElement, Value, "EndPointX", PropertyDescription);
        }

        /// <summary>
        /// Initialize the quick selection task.
        /// </summary>
        /// <param name="currentElement">The element on which the quick tasks are based.</param>
        /// <returns>A boolean indicating if the task should be displayed.  This is how the task can decide
        /// if it's relevant.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Direct cast: a target that is not a Silverlight FrameworkElement throws
            // InvalidCastException rather than hiding the task.
            Silverlight.FrameworkElement element = (Silverlight.FrameworkElement)currentElement;
            double value = element.CastAs<ChartSeriesStepArea>().EndPointX;
            Initialize("steparea", element, value);

            // Offered for every element that passes the cast. Any EndPointX value, zero included,
            // keeps the task visible.
            return true;
        }
    }
}
