namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.WebAii.Core;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Quick Task to check the sweep angle value of the PieSeries.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class PieSeriesSweepAngleQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // This text also reaches the angle verification as its last argument, not only the
            // method name.
            get { return "pie sweep angle"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // This task shares its verification type with the start angle task; "PieSweepAngle"
            // and the description tell the two apart.
            return 
                new PieSeriesStartSweepAngleVerification(
                    this.ControlElement, this.Value, "PieSweepAngle", this.PropertyDescription);
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Other element types throw InvalidCastException here; false is never returned.
            FrameworkElement currentRadPieSeriesElement = (FrameworkElement)currentElement;

            // The sweep angle is read as a double and handed on without conversion.
            double currentSweepAngleValue = 
                currentRadPieSeriesElement.CastAs<ChartSeriesPie>().PieSweepAngle;

            // Same "pie" key as the start angle task and the other pie tasks.
            this.Initialize("pie", currentRadPieSeriesElement, currentSweepAngleValue);

            return true;
        }
    }
}
