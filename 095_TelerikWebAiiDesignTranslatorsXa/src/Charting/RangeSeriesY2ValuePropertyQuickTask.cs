namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Quick Task to check the Y2Value Property of the Range Series.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class RangeSeriesY2ValuePropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // This text also reaches the dimensions verification as its last argument.
            get { return "range series y2value property"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // Shares its verification type with the X value, Y1 value and range width tasks;
            // "Y2Value" selects the property.
            return
                new RangeSeriesDimensionsVerification(
                    this.ControlElement, this.Value, "Y2Value", this.PropertyDescription);
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The cast throws InvalidCastException for other element types, so the method never
            // returns false.
            FrameworkElement currentRadRangeSeriesElement = (FrameworkElement)currentElement;

            // Y2Value is read as a double and handed on unchanged.
            double currentY2Value =
                currentRadRangeSeriesElement.CastAs<ChartSeriesRange>().Y2Value;

            // Same "range" key as the other range series tasks.
            this.Initialize("range", currentRadRangeSeriesElement, currentY2Value);

            return true;
        }
    }
}
