using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    #region ChartViewGridlines
    /// <summary>
    /// This class contains the properties of the ChartView Gridlines
    /// </summary>
    public class ChartViewGridlines
    {
        #region Properties(9)
        /// <summary>
        /// Gets the ChartView Gridlines
        /// </summary>
        public Line Gridline { get; private set; }
        /// <summary>
        /// Gets the ChartView Gridlines visibility
        /// </summary>
        public Visibility Visibility
        {
            // Every property reads from the wrapped line on each call, so values follow the
            // current element.
            get { return this.Gridline.Visibility; }
        }
        /// <summary>
        /// Gets the Gridline x1 value
        /// </summary>
        public double GridlineX1Value
        {
            // End points are in the line's own coordinates. A horizontal line has Y1 equal to Y2,
            // and a vertical one has X1 equal to X2.
            get { return this.Gridline.X1; }
        }
        /// <summary>
        /// Gets the Gridline x2 value
        /// </summary>
        public double GridlineX2Value
        {
            get { return this.Gridline.X2; }
        }
        /// <summary>
        /// Gets the Gridline y1 value
        /// </summary>
        public double GridlineY1Value
        {
            get { return this.Gridline.Y1; }
        }
        /// <summary>
        /// Gets the Gridline y2 value
        /// </summary>
        public double GridlineY2Value
        {
            get { return this.Gridline.Y2; }
        }
        /// <summary>
        /// Gets the Gridline StrokeThickness
        /// </summary>
        public double GridlineStrokeThickness
        {
            get { return this.Gridline.StrokeThickness; }
        }
        /// <summary>
        /// Gets the ChartView Gridlines color
        /// </summary>
        public Color GridlineColor
        {
            // Reads the stroke, not the fill. The result is null when the stroke is not a solid
            // colour brush.
            get { return (Gridline.Stroke as SolidColorBrush) == null ? null : (Gridline.Stroke as SolidColorBrush).Color; }
        }
        /// <summary>
        /// Gets the ChartView Gridlines color value in rgb format ( #FFFFFFFF )
        /// </summary>
        public string GridlineColorValue
        {
            // A null GridlineColor goes to the helper unchanged.
            get { return Helper.GetColorRGBPatternValue(this.GridlineColor); }
        }
        #endregion Properties

        #region Constructors(1)

        /// <summary>
        /// Initializes a new instance of ChartViewGridlines
        /// </summary>
        /// <param name="gridline"></param>
        public ChartViewGridlines(Line gridline)
            : base()
        {
            // The line is stored without a check. A null gridline makes every property throw
            // NullReferenceException.
            this.Gridline = gridline;
        }

        #endregion Constructors
    }
    #endregion ChartViewGridlines
}
