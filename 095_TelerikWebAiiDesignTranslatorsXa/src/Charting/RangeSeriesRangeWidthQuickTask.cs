namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Quick Task to check the RangeWidth value of the Range Series.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class RangeSeriesRangeWidthQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // This text reaches the dimensions verification as its last argument, as well as
            // naming the method.
            get { return "range series range width"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // RangeWidth, XValue, Y1Value and Y2Value all share this verification type; only the
            // property name and description differ.
            return
                new RangeSeriesDimensionsVerification(
                    this.ControlElement, this.Value, "RangeWidth", this.PropertyDescription);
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

            // RangeWidth is read as a double and passed on without conversion.
            double currentBarHeightValue =
                currentRadRangeBarSeriesElement.CastAs<ChartSeriesRange>().RangeWidth;

            // The key "range" differs from "rangebar" and is shared by every range series task.
            this.Initialize("range", currentRadRangeBarSeriesElement, currentBarHeightValue);

            return true;
        }
    }
}
