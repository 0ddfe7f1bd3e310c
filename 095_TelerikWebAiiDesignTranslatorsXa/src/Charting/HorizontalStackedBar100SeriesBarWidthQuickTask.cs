namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Quick Task to check the bar width value of the RadHorizontalStackedBar100Series.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class HorizontalStackedBar100SeriesBarWidthQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // This text is also passed to the verification as its last argument in GetTask, so
            // editing it changes what that descriptor receives, not only the method name.
            get { return "horizontal stacked bar 100 width"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // "BarWidth" names the same member that Initialize reads, which keeps the checked
            // property and the captured value paired.
            return
                new HorizontalStackedBar100SeriesDimensionsVerification(
                    this.ControlElement, 
                    this.Value, 
                    "BarWidth", 
                    this.PropertyDescription);
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A target that is not a FrameworkElement throws InvalidCastException here, so this
            // method never returns false.
            FrameworkElement currentRadHorizontalBarSeriesElement = (FrameworkElement)currentElement;

            double currentBarHeightValue =
                currentRadHorizontalBarSeriesElement.CastAs<ChartSeriesHorizontalStackedBar100>().BarWidth;

            // The series key "horizontalstackedbar100" is shared by every stacked bar 100 task and
            // has to stay spelled the same in all of them.
            this.Initialize("horizontalstackedbar100", currentRadHorizontalBarSeriesElement, currentBarHeightValue);

            return true;
        }
    }
}
