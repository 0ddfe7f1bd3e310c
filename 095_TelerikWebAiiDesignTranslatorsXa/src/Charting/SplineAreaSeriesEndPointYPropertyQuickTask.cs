namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml.Charting.Series;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// This class represents the Quick Task to check the EndPointY value of the SplineArea Series.
    /// </summary>
    /// <seealso cref="RadControlPropertyQuickTask" />
    public class SplineAreaSeriesEndPointYPropertyQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the name of the property that this Quick Task will configure.
        /// </summary>
        /// <remarks>
        /// This is used as the name of the verification method.
        /// </remarks>
        protected override string PropertyDescription
        {
            // This text is also forwarded to the point verification as its last argument.
            get { return "end point y"; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // Same verification type as the other point tasks; "EndPointY" and the description
            // identify this one.
            return
                new SplineAreaSeriesStartEndPointPropertyVerification(
                    this.ControlElement, this.Value, "EndPointY", this.PropertyDescription);
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A target of another type throws InvalidCastException here, so false is never
            // returned.
            FrameworkElement currentRadSplineAreaSeriesElement = (FrameworkElement)currentElement;

            // EndPointY is read as a double and handed on without conversion.
            double currentEndPointY =
                currentRadSplineAreaSeriesElement.CastAs<ChartSeriesSplineArea>().EndPointY;

            // Uses the "splinearea" key shared by all spline area tasks.
            this.Initialize("splinearea", currentRadSplineAreaSeriesElement, currentEndPointY);

            return true;
        }
    }
}
