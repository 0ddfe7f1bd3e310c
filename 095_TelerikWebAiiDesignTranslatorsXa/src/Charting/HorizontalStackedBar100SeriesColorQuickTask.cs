namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Controls.Xaml;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// This class represents the Horizontal Stacked 100 Series Color Quick Task class.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class HorizontalStackedBar100SeriesColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // Unlike in the dimension tasks, this description is not handed to the verification by
            // GetTask.
            get { return "horizontal stacked bar 100 series color"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The property name string is the same member name that Initialize reads below, so a
            // rename of that member has to be made in both places.
            return new HorizontalStackedBar100SeriesColorVerification(
                this.ControlElement, this.Value, "HorizontalStackedBar100SeriesColorValue");
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement currentRadHorizontalBarSeriesElement = (FrameworkElement)currentElement;

            // The color comes back already as a string, so it goes to Initialize without any
            // conversion.
            string currentHorizontalBarSeriesColorValue = currentRadHorizontalBarSeriesElement.
                CastAs<ChartSeriesHorizontalStackedBar100>().HorizontalStackedBar100SeriesColorValue;

            // Uses the same series key as the other horizontal stacked bar 100 tasks.
            this.Initialize(
                "horizontalstackedbar100", currentRadHorizontalBarSeriesElement, currentHorizontalBarSeriesColorValue);

            // Always true; a target of the wrong type fails at the cast above instead.
            return true;
        }
    }
}
