namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Quick Task to check the Y1Value Property of the Range Series.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class RangeSeriesY1ValuePropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // This text is forwarded to the dimensions verification as its last argument, not only
            // used as the method name.
            get { return "range series y1value property"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // Shares its verification type with the X value, Y2 value and range width tasks;
            // "Y1Value" selects the property.
            return
                new RangeSeriesDimensionsVerification(
                    this.ControlElement, this.Value, "Y1Value", this.PropertyDescription);
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A target of another type throws InvalidCastException here, so false is never
            // returned.
            FrameworkElement currentRadRangeSeriesElement = (FrameworkElement)currentElement;


            // Y1Value is read as a double and passed on without conversion.
            double currentY1Value =
                currentRadRangeSeriesElement.CastAs<ChartSeriesRange>().Y1Value;

            // Uses the "range" key shared by all range series tasks.
            this.Initialize("range", currentRadRangeSeriesElement, currentY1Value);

            return true;
        }
    }
}
