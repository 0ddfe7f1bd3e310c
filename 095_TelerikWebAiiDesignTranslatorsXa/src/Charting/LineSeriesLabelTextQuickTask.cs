namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.WebAii.Core;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Line Series Label Text Quick Task class.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class LineSeriesLabelTextQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // Only the element, the value and "LabelText" reach the verification; this text does
            // not.
            get { return "line series label text"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // "LabelText" is the same property name used by every label text task in this folder.
            return new LineSeriesLabelTextVerification(
                this.ControlElement, this.Value, "LabelText");
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // InvalidCastException is thrown here for other element types; the method does not
            // report false.
            FrameworkElement currentRadLineSeriesElement = (FrameworkElement)currentElement;

            // Label text is read through As, while the color task for this series uses CastAs.
            string currentSeriesLabelTextValue = 
                currentRadLineSeriesElement.As<ChartSeriesLine>().LabelText;

            // The key "line" must match the other line series tasks.
            this.Initialize("line", currentRadLineSeriesElement, currentSeriesLabelTextValue);

            return true;
        }
    } 
}
