namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Quick Task to check the EndPointX value of the SplineArea Series.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class SplineAreaSeriesEndPointXPropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // This text is passed to the point verification as its last argument, so it reaches
            // that descriptor as well as the method name.
            get { return "end point x"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The start and end point tasks share this verification type; "EndPointX" and the
            // description select this one.
            return
                new SplineAreaSeriesStartEndPointPropertyVerification(
                    this.ControlElement, this.Value, "EndPointX", this.PropertyDescription);
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Throws InvalidCastException for a non-FrameworkElement target; the method does not
            // return false.
            FrameworkElement currentRadSplineAreaSeriesElement = (FrameworkElement)currentElement;

            // EndPointX is read as a double and passed to Initialize unchanged.
            double currentEndPointX =
                currentRadSplineAreaSeriesElement.CastAs<ChartSeriesSplineArea>().EndPointX;

            // The key "splinearea" is shared by every spline area task and must stay spelled the
            // same.
            this.Initialize("splinearea", currentRadSplineAreaSeriesElement, currentEndPointX);

            return true;
        }
    }
}
