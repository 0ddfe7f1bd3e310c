namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Quick Task to check the XValue Property of the Range Series.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class RangeSeriesXValuePropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // This text is passed on to the dimensions verification, so a change reaches that
            // descriptor as well as the method name.
            get { return "range series xvalue property"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // This task shares the verification type with the range width and Y value tasks;
            // "XValue" selects the property.
            return
                new RangeSeriesDimensionsVerification(
                    this.ControlElement, this.Value, "XValue", this.PropertyDescription);
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Throws InvalidCastException for a non-FrameworkElement target, so the method cannot
            // return false.
            FrameworkElement currentRadRangeSeriesElement = (FrameworkElement)currentElement;

            // XValue is read as a double and handed to Initialize unchanged.
            double currentXValue =
                currentRadRangeSeriesElement.CastAs<ChartSeriesRange>().XValue;

            // The key "range" must match the other range series tasks.
            this.Initialize("range", currentRadRangeSeriesElement, currentXValue);

            return true;
        }
    }
}
