using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    #region ChartViewRectanglePointMark
    /// <summary>
    /// This class contains the properties of the ChartView RectanglePointMark
    /// </summary>
    public class ChartViewRectanglePointMark
    {
        #region Properties(4)
        /// <summary>
        /// Gets the ChartView RectanglePointMark
        /// </summary>
        public Rectangle Rectangle { get; private set; }
        /// <summary>
        /// Gets the ChartView RectanglePointMark width
        /// </summary>
        public double Width
        {
            // Set Width and Height of the rectangle, read again on each call and never cached.
            get { return this.Rectangle.Width; }
        }
        /// <summary>
        /// Gets the ChartView RectanglePointMark height
        /// </summary>
        public double Height
        {
            get { return this.Rectangle.Height; }
        }
        /// <summary>
        /// Gets the ChartView RectanglePointMark color
        /// </summary>
        public Color RectanglePMColor
        {
            // Reads the fill. The result is null when the fill is not a solid colour brush.
            get { return (Rectangle.Fill as SolidColorBrush) == null ? null : (Rectangle.Fill as SolidColorBrush).Color; }
        }
        #endregion Properties

        #region Constructors(1)

        /// <summary>
        /// Initializes a new instance of ChartViewRectanglePointMark
        /// </summary>
        /// <param name="rectangle"></param>
        public ChartViewRectanglePointMark(Rectangle rectangle)
            : base()
        {
            // StepAreaSeries creates one of these per Rectangle it finds. The rectangle is stored
            // without a check.
            this.Rectangle = rectangle;
        }

        #endregion Constructors
    }
    #endregion ChartViewRectanglePointMark
}
