namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.WebAii.Core;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Line Series Color Quick Task class.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class LineSeriesColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // This description is not forwarded by GetTask.
            get { return "line series color"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The property name string repeats the member read in Initialize, so the two must be
            // renamed together.
            return new LineSeriesColorVerification(
                this.ControlElement, this.Value, "LineSeriesColorValue");
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A target that is not a FrameworkElement throws InvalidCastException here, and the
            // method never returns false.
            FrameworkElement currentRadLineSeriesElement = (FrameworkElement)currentElement;

            // The color is already a string and is passed on without conversion.
            string currentSeriesColorValue = 
                currentRadLineSeriesElement.CastAs<ChartSeriesLine>().LineSeriesColorValue;

            // The key "line" is shared by the color, label text and type tasks for line series.
            this.Initialize("line", currentRadLineSeriesElement, currentSeriesColorValue);

            return true;
        }
    }
}
