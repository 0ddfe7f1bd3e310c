namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.WebAii.Core;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Pie Series Label Text Quick Task class.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class PieSeriesLabelTextQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // Not forwarded: the verification receives only the element, the value and
            // "LabelText".
            get { return "pie series label text"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // "LabelText" is the same property name used by every label text task in this folder.
            return new PieSeriesLabelTextVerification(
                this.ControlElement, this.Value, "LabelText");
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A target of another type throws InvalidCastException here rather than producing a
            // false result.
            FrameworkElement currentRadPieSeriesElement = (FrameworkElement)currentElement;

            // Label text is read through As, while the color and angle reads for this series use
            // CastAs.
            string currentSeriesLabelTextValue = 
                currentRadPieSeriesElement.As<ChartSeriesPie>().LabelText;

            // Uses the "pie" key shared by all pie series tasks.
            this.Initialize("pie", currentRadPieSeriesElement, currentSeriesLabelTextValue);

            return true;
        }
    } 
}
