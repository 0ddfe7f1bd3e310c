namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Quick Task to check the label text of the RangeBar Series.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class RangeBarSeriesLabelTextQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // Not forwarded; the verification receives only the element, the value and
            // "LabelText".
            get { return "rangebar series label text"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // "LabelText" is the same property name used by every label text task in this folder.
            return new RangeBarSeriesLabelTextVerification(
                this.ControlElement, this.Value, "LabelText");
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The cast throws InvalidCastException for other target types; the method never
            // returns false.
            FrameworkElement currentRadRangeBarSeriesElement = (FrameworkElement)currentElement;

            // Label text is read through As, while the numeric and color reads for this series use
            // CastAs.
            string currentRangeSeriesLabelTextValue = 
                currentRadRangeBarSeriesElement.As<ChartSeriesRangeBar>().LabelText;

            // The "rangebar" key must match the other range bar tasks.
            this.Initialize("rangebar", currentRadRangeBarSeriesElement, currentRangeSeriesLabelTextValue);

            return true;
        }
    }
}
