using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    /// <summary>
    /// ChartSeriesSplineArea automation peer
    /// </summary>
    public class ChartSeriesSplineArea : ChartSeriesArea
    {
        #region Fields
        #endregion

        #region Constructor
        public ChartSeriesSplineArea() : base() { }
        #endregion

        #region Properties
        /// <summary>
        /// gets the Xaml tag
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "splinearea";
            }
        }
        #endregion

        /// <summary>
        /// Overriden AssignReference method that captures information about this control.
        /// </summary>
        /// <param name="reference">The new reference to be assigned to this peer.</param>
        public override void AssignReference(AutomationReference reference)
        {
            // The base AssignReference runs first, then the points are rebuilt here from the live
            // XAML properties.
            base.AssignReference(reference);

            // Determine the StartPoint and EndPoint
            this.StartPoint = new Point();
            this.StartPoint.X = this.StartPointX;
            this.StartPoint.Y = this.StartPointY;

            this.EndPoint = new Point();
            this.EndPoint.X = this.EndPointX;
            this.EndPoint.Y = this.EndPointY;
        }
    }
}
