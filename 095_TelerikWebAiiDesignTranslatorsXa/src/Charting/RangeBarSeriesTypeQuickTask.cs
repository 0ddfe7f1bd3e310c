namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Quick Task to check the Series Type of the RangeBar Series.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class RangeBarSeriesTypeQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // The same text is used by every series type task in this folder.
            get { return "series type"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new RangeBarSeriesTypeVerification(
                this.ControlElement, this.Value, "ChartType");
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Throws InvalidCastException for a non-FrameworkElement target, so false is never
            // reported.
            FrameworkElement currentRadRangeBarSeriesElement = (FrameworkElement)currentElement;

            // ToString makes the captured value text rather than a ChartType.
            string currentSeriesTypeValue =
                currentRadRangeBarSeriesElement.As<ChartSeriesRangeBar>().ChartType.ToString();

            // Same "rangebar" key as the other range bar tasks.
            this.Initialize("rangebar", currentRadRangeBarSeriesElement, currentSeriesTypeValue);

            return true;
        }
    }
}
