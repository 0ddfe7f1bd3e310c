namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Quick Task to check the Series Type of the Range Series.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class RangeSeriesTypeQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // Every series type task uses this same text, whatever chart kind it targets.
            get { return "series type"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new RangeSeriesTypeVerification(
                this.ControlElement, this.Value, "ChartType");
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The cast throws InvalidCastException for other element types; false is never
            // returned.
            FrameworkElement currentRadRangeSeriesElement = (FrameworkElement)currentElement;

            // ToString makes the captured value a string rather than a ChartType.
            string currentSeriesTypeValue =
                currentRadRangeSeriesElement.As<ChartSeriesRange>().ChartType.ToString();

            // Uses the "range" key shared by all range series tasks, which is not the "rangebar"
            // key.
            this.Initialize("range", currentRadRangeSeriesElement, currentSeriesTypeValue);

            return true;
        }
    }
}
