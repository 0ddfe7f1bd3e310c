using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    /// <summary>
    /// ChartSeriesStackedArea100 automation peer
    /// </summary>
    public class ChartSeriesStackedArea100 : ChartSeriesArea
    {
        #region Fields
        #endregion

        #region Constructor
        public ChartSeriesStackedArea100() : base() { }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the color value the <see cref="StackedArea100Series"/> in the form '#AARRGGBB'
        /// </summary>
        public string StackedArea100SeriesColorValue
        {
            get
            {
                // Formats the inherited Color in the same way as the stacked-area peer.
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
                return "stackedarea100";
            }
        }
        #endregion

        /// <summary>
        /// Overriden AssignReference method that captures information about this control.
        /// </summary>
        /// <param name="reference">The new reference to be assigned to this peer.</param>
        public override void AssignReference(AutomationReference reference)
        {
            // The base AssignReference runs first. The points are then taken from the current XAML
            // values.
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
