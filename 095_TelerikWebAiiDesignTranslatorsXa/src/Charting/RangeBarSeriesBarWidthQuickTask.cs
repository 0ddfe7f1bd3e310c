namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents a Quick Task to check the bar width value of the RangeBar Series.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class RangeBarSeriesBarWidthQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // This description is passed to the dimensions verification, so editing it changes
            // that descriptor's input.
            get { return "rangebar width"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // "BarWidth" pairs with the member read below; the height task passes "BarHeight" to
            // the same verification type.
            return
                new RangeBarSeriesDimensionsVerification(
                    this.ControlElement, this.Value, "BarWidth", this.PropertyDescription);
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The cast throws InvalidCastException for other element types; false is never
            // returned.
            FrameworkElement currentRadRangeBarSeriesElement = (FrameworkElement)currentElement;

            // BarWidth is a double and reaches Initialize unchanged.
            double currentBarHeightValue =
                currentRadRangeBarSeriesElement.CastAs<ChartSeriesRangeBar>().BarWidth;

            // Same "rangebar" key as the height, color, label and type tasks.
            this.Initialize("rangebar", currentRadRangeBarSeriesElement, currentBarHeightValue);

            return true;
        }
    }
}
