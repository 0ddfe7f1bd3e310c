namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Design.Execution;

    using Telerik.WebAii.Controls.Xaml.Charting;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// This class represents the Quick Task to check the bar height value of the RadHorizontalStackedBarSeries.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class HorizontalStackedBarSeriesBarHeightQuickTask : RadControlPropertyQuickTask
    {   
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // This text also goes to the dimensions verification as its last argument, so a change
            // reaches that descriptor as well.
            get { return "horizontal stacked bar height"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The "BarHeight" name pairs with the BarHeight member read in Initialize; the width
            // task passes "BarWidth" to the same verification type.
            return
                new HorizontalStackedBarSeriesDimensionsVerification(
                    this.ControlElement, this.Value, "BarHeight", this.PropertyDescription);
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // InvalidCastException is thrown here for a target that is not a FrameworkElement; no
            // false result is produced.
            FrameworkElement currentRadHorizontalBarSeriesElement = (FrameworkElement)currentElement;

            // BarHeight is a double and is handed to Initialize as a number, not as formatted
            // text.
            double currentBarHeightValue =
                currentRadHorizontalBarSeriesElement.CastAs<ChartSeriesHorizontalStackedBar>().BarHeight;

            // The series key "horizontalstackedbar", without the 100 suffix, is shared by all
            // horizontal stacked bar tasks.
            this.Initialize("horizontalstackedbar", currentRadHorizontalBarSeriesElement, currentBarHeightValue);

            return true;
        }
    }
}
