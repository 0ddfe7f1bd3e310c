namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// This class represents the Horizontal Stacked Series Color Quick Task class.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class HorizontalStackedBarSeriesColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // GetTask does not forward this description; it is kept only for the verification
            // method name.
            get { return "horizontal stacked bar series color"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The property name string repeats the member read in Initialize, so the two must be
            // renamed together.
            return new HorizontalStackedBarSeriesColorVerification(
                this.ControlElement, this.Value, "HorizontalStackedBarSeriesColorValue");
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A target of another type throws InvalidCastException here rather than making the
            // method return false.
            FrameworkElement currentRadHorizontalBarSeriesElement = (FrameworkElement)currentElement;

            // The color value is already a string and reaches Initialize as is.
            string currentHorizontalBarSeriesColorValue = currentRadHorizontalBarSeriesElement.
                CastAs<ChartSeriesHorizontalStackedBar>().HorizontalStackedBarSeriesColorValue;

            // The series key is shared with the other horizontal stacked bar tasks.
            this.Initialize("horizontalstackedbar", currentRadHorizontalBarSeriesElement, currentHorizontalBarSeriesColorValue);

            return true;
        }
    }
}
