namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Quick Task to check the bar width value of the RadHorizontalStackedBarSeries.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class HorizontalStackedBarSeriesBarWidthQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // This text is passed as the last argument to the dimensions verification, not only
            // used as the method name.
            get { return "horizontal stacked bar width"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // "BarWidth" pairs with the member read below; the height task uses the same
            // verification type with "BarHeight".
            return
                new HorizontalStackedBarSeriesDimensionsVerification(
                    this.ControlElement, this.Value, "BarWidth", this.PropertyDescription);
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The explicit cast throws InvalidCastException for any other element type, so the
            // method cannot report false.
            FrameworkElement currentRadHorizontalBarSeriesElement = (FrameworkElement)currentElement;

            // BarWidth is read as a double and passed to Initialize unchanged.
            double currentBarHeightValue =
                currentRadHorizontalBarSeriesElement.CastAs<ChartSeriesHorizontalStackedBar>().BarWidth;

            // Same series key as the height, color, label and type tasks for this series.
            this.Initialize("horizontalstackedbar", currentRadHorizontalBarSeriesElement, currentBarHeightValue);

            return true;
        }
    }
}
