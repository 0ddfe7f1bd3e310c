namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Quick Task to check the Color of the RangeBar Series.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class RangeBarSeriesColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // GetTask does not forward this description.
            get { return "rangebar series color"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The verification receives the element, the captured color string and this fixed
            // property name.
            return new RangeBarSeriesColorVerification(
                this.ControlElement, this.Value, "RangeBarSeriesColorValue");
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // InvalidCastException is thrown here for a non-FrameworkElement target, so the method
            // does not return false.
            FrameworkElement currentRadRangeBarSeriesElement = (FrameworkElement)currentElement;

            // The color is read as a string and goes to Initialize without conversion.
            string currentRangeSeriesColorValue = currentRadRangeBarSeriesElement.
                CastAs<ChartSeriesRangeBar>().RangeBarSeriesColorValue;

            // Uses the "rangebar" key shared by all range bar tasks.
            this.Initialize("rangebar", currentRadRangeBarSeriesElement, currentRangeSeriesColorValue);

            return true;
        }
    }
}
