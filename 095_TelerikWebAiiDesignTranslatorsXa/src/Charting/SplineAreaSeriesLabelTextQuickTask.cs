namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Quick Task to check the label text of the SplineArea Series.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class SplineAreaSeriesLabelTextQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // Not forwarded; only the element, the value and "LabelText" reach the verification.
            get { return "spline area series label text"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // "LabelText" is the same property name used by every label text task in this folder.
            return new SplineAreaSeriesLabelTextVerification(
                this.ControlElement, this.Value, "LabelText");
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The cast throws InvalidCastException for other element types, so the method never
            // reports false.
            FrameworkElement currentRadSplineAreaSeriesElement = (FrameworkElement)currentElement;

            // Label text is read through As, while the point reads for this series use CastAs.
            string currentLabelTextValue =
                currentRadSplineAreaSeriesElement.As<ChartSeriesSplineArea>().LabelText;

            // The "splinearea" key must match the other spline area tasks.
            this.Initialize("splinearea", currentRadSplineAreaSeriesElement, currentLabelTextValue);

            return true;
        }
    }
}
