namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;

    using ArtOfTest.WebAii.Controls;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// This class represents the Horizontal Stacked Bar Series Type Quick Task class.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class HorizontalStackedBarSeriesTypeQuickTask : RadControlPropertyQuickTask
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
            return new HorizontalStackedBarSeriesTypeVerification(this.ControlElement, this.Value, "ChartType");
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The cast throws InvalidCastException for any other element type, so false is never
            // returned.
            FrameworkElement currentRadHorizontalBarSeriesElement = (FrameworkElement)currentElement;

            // ToString makes the captured value a string, so the check works on text and not on a
            // ChartType.
            string currentSeriesTypeValue =
                currentRadHorizontalBarSeriesElement.As<ChartSeriesHorizontalStackedBar>().ChartType.ToString();

            // Same series key as the other horizontal stacked bar tasks.
            this.Initialize("horizontalstackedbar", currentRadHorizontalBarSeriesElement, currentSeriesTypeValue);

            return true;
        }
    }
}
