namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.WebAii.Core;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Quick Task to check the start angle value of the PieSeries.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class PieSeriesStartAngleQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // This text is passed as the last argument to the angle verification, so it reaches
            // that descriptor as well as the method name.
            get { return "pie start angle"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The sweep angle task builds the same verification type; only "PieStartAngle" and the
            // description distinguish this one.
            return 
                new PieSeriesStartSweepAngleVerification(
                    this.ControlElement, this.Value, "PieStartAngle", this.PropertyDescription);
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The cast throws InvalidCastException for a non-FrameworkElement target, so the
            // method cannot return false.
            FrameworkElement currentRadPieSeriesElement = (FrameworkElement)currentElement;

            // The angle is read as a double and passed to Initialize unchanged.
            double currentStartAngleValue = 
                currentRadPieSeriesElement.CastAs<ChartSeriesPie>().PieStartAngle;

            // The key "pie" is the same for the start angle, sweep angle and other pie tasks.
            this.Initialize("pie", currentRadPieSeriesElement, currentStartAngleValue);

            return true;
        }
    }
}
