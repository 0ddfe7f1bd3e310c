namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml.Charting;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents a Quick Task to check the bar height value of the RangeBar Series.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class RangeBarSeriesBarHeightQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // This text is forwarded to the dimensions verification as its last argument, so a
            // change reaches that descriptor as well.
            get { return "rangebar height"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The width task uses the same verification type; "BarHeight" pairs with the member
            // read in Initialize.
            return
                new RangeBarSeriesDimensionsVerification(
                    this.ControlElement, this.Value, "BarHeight", this.PropertyDescription);
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A target of another type throws InvalidCastException here, so the method never
            // returns false.
            FrameworkElement currentRadRangeBarSeriesElement = (FrameworkElement)currentElement;
            
            // BarHeight is read as a double and passed to Initialize unchanged.
            double currentBarHeightValue = 
                currentRadRangeBarSeriesElement.CastAs<ChartSeriesRangeBar>().BarHeight;

            // The key "rangebar" is shared by every range bar task and must stay spelled the same.
            this.Initialize("rangebar", currentRadRangeBarSeriesElement, currentBarHeightValue);

            return true;
        }
    }
}
