namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Quick Task to check the StartPointX value of the SplineArea Series.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class SplineAreaSeriesStartPointXPropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // This text is passed to the point verification as its last argument, not only used as
            // the method name.
            get { return "start point x"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // Shares its verification type with the end point tasks; "StartPointX" and the
            // description select this one.
            return
                new SplineAreaSeriesStartEndPointPropertyVerification(
                    this.ControlElement, this.Value, "StartPointX", this.PropertyDescription);
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Throws InvalidCastException for a non-FrameworkElement target, so false is never
            // returned.
            FrameworkElement currentRadSplineAreaSeriesElement = (FrameworkElement)currentElement;

            // StartPointX is read as a double and passed to Initialize unchanged.
            double currentStartPointX =
                currentRadSplineAreaSeriesElement.CastAs<ChartSeriesSplineArea>().StartPointX;

            // Same "splinearea" key as the other spline area tasks.
            this.Initialize("splinearea", currentRadSplineAreaSeriesElement, currentStartPointX);

            return true;
        }
    }
}
