namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;

    using ArtOfTest.WebAii.Core;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Pie Series Type Quick Task class.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class PieSeriesTypeQuickTask : RadControlPropertyQuickTask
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
            return new PieSeriesTypeVerification(this.ControlElement, this.Value, "ChartType");
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Throws InvalidCastException for a target that is not a FrameworkElement, so false is
            // never reported.
            FrameworkElement currentRadPieSeriesElement = (FrameworkElement)currentElement;

            // ToString turns ChartType into text, so the captured value is a string.
            string currentSeriesTypeValue =
                currentRadPieSeriesElement.As<ChartSeriesPie>().ChartType.ToString();

            // Uses the "pie" key shared by all pie series tasks.
            this.Initialize("pie", currentRadPieSeriesElement, currentSeriesTypeValue);

            return true;
        }
    }
}
