namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Silverlight = ArtOfTest.WebAii.Silverlight;
    /// <summary>
    /// The PropertyQuickTask implementation for testing series steparea - series type property
    /// </summary>
    public class StepAreaSeriesTypeQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Property description displayed in the Quick Selection Tasks
        /// </summary>
        protected override string PropertyDescription
        {
            // The step line and stick series-type tasks use the same text, so the label alone does
            // not tell them apart.
            get { return "series type"; }
        }

        /// <summary>
        /// Gets the AutomationDescriptor when the quick task executes.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new StepAreaSeriesTypeVerification(ControlElement, Value, "ChartType");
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
            // ChartType is turned into text with ToString, so the verification is given a string
            // form of the type rather than the ChartType value.
            string value = element.As<ChartSeriesStepArea>().ChartType.ToString();
            Initialize("steparea", element, value);

            // Offered once the cast and read succeed, whatever type name is read.
            return true;
        }
    }
}
