using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    /// <summary>
    /// ChartSeriesStackedArea automation peer
    /// </summary>
    public class ChartSeriesStackedArea : ChartSeriesArea
    {
        #region Fields
        #endregion

        #region Constructor
        public ChartSeriesStackedArea() : base() { }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the color value the <see cref="StackedAreaSeries"/> in the form '#AARRGGBB'
        /// </summary>
        public string StackedAreaSeriesColorValue
        {
            // Uses the Color inherited from ChartSeriesArea, formatted as '#AARRGGBB'.
            get
            {
                return Helper.GetColorRGBPatternValue(this.Color);
            }
        }

        /// <summary>
        /// gets the Xaml tag
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "stackedarea";
            }
        }
        #endregion

        /// <summary>
        /// Overriden AssignReference method that captures information about this control.
        /// </summary>
        /// <param name="reference">The new reference to be assigned to this peer.</param>
        public override void AssignReference(AutomationReference reference)
        {
            // The base AssignReference runs first, then the points are rebuilt from the live XAML
            // properties.
            base.AssignReference(reference);

            // Determine the StartPoint and EndPoint
            this.StartPoint = new ArtOfTest.WebAii.Silverlight.UI.Point();
            this.StartPoint.X = this.StartPointX;
            this.StartPoint.Y = this.StartPointY;

            this.EndPoint = new ArtOfTest.WebAii.Silverlight.UI.Point();
            this.EndPoint.X = this.EndPointX;
            this.EndPoint.Y = this.EndPointY;
        }
    }
}
