using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    /// <summary>
    /// ChartSeriesSplineRange automation peer
    /// </summary>
    public class ChartSeriesSplineRange : ChartSeriesRange
    {
        #region Constructor
        public ChartSeriesSplineRange() : base() { }
        #endregion

        #region Properties
        /// <summary>
        /// gets the Xaml tag
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "splinerange";
            }
        }
        #endregion

        /// <summary>
        /// Overriden AssignReference method that captures information about this control.
        /// </summary>
        /// <param name="reference">The new reference to be assigned to this peer.</param>
        public override void AssignReference(AutomationReference reference)
        {
            // Repeats the range derivation from ChartSeriesRange after the base call.
            base.AssignReference(reference);

            // For example, StartPointX 4 and EndPointX 9 give RangeWidth 5. Y1 comes from the end
            // point and Y2 from the start point, as in the base class.
            RangeWidth = this.EndPointX - this.StartPointX;
            Y1Value = this.EndPointY;
            Y2Value = this.StartPointY;
            XValue = this.StartPointX;
        }
    }
}
