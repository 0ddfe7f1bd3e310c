namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;

    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Controls.Xaml;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// This class represents the Horizontal Stacked Bar 100 Series Type Quick Task class.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class HorizontalStackedBar100SeriesTypeQuickTask : RadControlPropertyQuickTask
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
            return new HorizontalStackedBar100SeriesTypeVerification(this.ControlElement, this.Value, "ChartType");
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement currentRadHorizontalBarSeriesElement = (FrameworkElement)currentElement;

            // ToString turns ChartType into text, so the value captured for the check is a string
            // and not a ChartType.
            string currentSeriesTypeValue =
                currentRadHorizontalBarSeriesElement.As<ChartSeriesHorizontalStackedBar100>().ChartType.ToString();

            // Same series key as the other stacked bar 100 tasks.
            this.Initialize("horizontalstackedbar100", currentRadHorizontalBarSeriesElement, currentSeriesTypeValue);

            // Always true; a wrong target type throws at the cast instead.
            return true;
        }
    }
}
