namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Controls.Xaml;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// This class represents the Horizontal Stacked Bar Series Label Text Quick Task class.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class HorizontalStackedBarSeriesLabelTextQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // The description is not forwarded; GetTask passes only the element, the value and
            // "LabelText".
            get { return "horizontal stacked bar series label text"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // "LabelText" is the same property name used by every label text task in this folder.
            return new HorizontalStackedBarSeriesLabelTextVerification(
                this.ControlElement, this.Value, "LabelText");
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Throws InvalidCastException for a target that is not a FrameworkElement; the method
            // never returns false.
            FrameworkElement currentRadHorizontalBarSeriesElement = (FrameworkElement)currentElement;

            // Label text is read through As, unlike the numeric and color reads, which use CastAs.
            string currentHorizontalBarSeriesLabelTextValue =
                currentRadHorizontalBarSeriesElement.As<ChartSeriesHorizontalStackedBar>().LabelText;
            
            // Uses the series key shared by all horizontal stacked bar tasks.
            this.Initialize("horizontalstackedbar", currentRadHorizontalBarSeriesElement, currentHorizontalBarSeriesLabelTextValue);

            return true;
        }
    }
}
