namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.WebAii.Core;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Pie Series Color Quick Task class.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class PieSeriesColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // GetTask does not pass this description to the verification.
            get { return "pie series color"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The property name string matches the member read in Initialize, so the two must
            // change together.
            return new PieSeriesColorVerification(
                this.ControlElement, this.Value, "PieSeriesColorValue");
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Throws InvalidCastException for other target types; the method never returns false.
            FrameworkElement currentRadPieSeriesElement = (FrameworkElement)currentElement;

            // The color is already a string and goes to Initialize as is.
            string currentSeriesColorValue = 
                currentRadPieSeriesElement.CastAs<ChartSeriesPie>().PieSeriesColorValue;

            // The key "pie" is shared by all pie series tasks, including the start and sweep angle
            // tasks.
            this.Initialize("pie", currentRadPieSeriesElement, currentSeriesColorValue);

            return true;
        }
    }
}
