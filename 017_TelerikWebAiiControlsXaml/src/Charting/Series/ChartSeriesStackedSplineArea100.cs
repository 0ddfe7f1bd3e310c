using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    /// <summary>
    /// ChartSeriesStackedSplineArea100 automation peer
    /// </summary>
    public class ChartSeriesStackedSplineArea100 : ChartSeriesSplineArea
    {
        #region Fields
        #endregion

        #region Constructor
        public ChartSeriesStackedSplineArea100() : base() { }
        #endregion

        #region Properties
        /// <summary>
        /// gets the Xaml tag
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "stackedsplinearea100";
            }
        }
        #endregion

        /// <summary>
        /// Overriden AssignReference method that captures information about this control.
        /// </summary>
        /// <param name="reference">The new reference to be assigned to this peer.</param>
        public override void AssignReference(AutomationReference reference)
        {
            // The base AssignReference runs first, then start and end are rebuilt from the live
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
