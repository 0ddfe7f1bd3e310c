namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;

    using ArtOfTest.WebAii.Core;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Line Series Type Quick Task class.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class LineSeriesTypeQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // This text is identical across the series type tasks of every chart kind.
            get { return "series type"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new LineSeriesTypeVerification(this.ControlElement, this.Value, "ChartType");
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The cast throws InvalidCastException for a non-FrameworkElement target, so false is
            // never returned.
            FrameworkElement currentRadLineSeriesElement = (FrameworkElement)currentElement;

            // ToString makes the captured value text rather than a ChartType.
            string currentSeriesTypeValue =
                currentRadLineSeriesElement.As<ChartSeriesLine>().ChartType.ToString();

            // Same "line" key as the color and label text tasks.
            this.Initialize("line", currentRadLineSeriesElement, currentSeriesTypeValue);

            return true;
        }
    }
}
