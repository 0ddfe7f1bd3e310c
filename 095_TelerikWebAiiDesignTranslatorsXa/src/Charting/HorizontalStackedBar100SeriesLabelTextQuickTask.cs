namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Controls.Xaml;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// This class represents the Horizontal Stacked Bar 100 Series Label Text Quick Task class.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class HorizontalStackedBar100SeriesLabelTextQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // The description is not passed on to the verification; only the element, the value
            // and "LabelText" are.
            get { return "horizontal stacked bar 100 series label text"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // "LabelText" matches the member read in Initialize and is the property name used by
            // every label text task in this folder.
            return new HorizontalStackedBar100SeriesLabelTextVerification(
                this.ControlElement, this.Value, "LabelText");
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement currentRadHorizontalBarSeriesElement = (FrameworkElement)currentElement;

            // Label text is read through As, while the numeric and color tasks in this folder read
            // through CastAs.
            string currentHorizontalBarSeriesLabelTextValue =
                currentRadHorizontalBarSeriesElement.As<ChartSeriesHorizontalStackedBar100>().LabelText;
            
            // The series key matches the other horizontal stacked bar 100 tasks.
            this.Initialize("horizontalstackedbar100", currentRadHorizontalBarSeriesElement, currentHorizontalBarSeriesLabelTextValue);

            // Always true; the cast above throws for a non-FrameworkElement target.
            return true;
        }
    }
}
