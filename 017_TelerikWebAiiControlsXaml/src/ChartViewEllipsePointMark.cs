using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    #region ChartViewEllipsePointMark
    /// <summary>
    /// This class contains the properties of the ChartView EllipsePointMark
    /// </summary>
    public class ChartViewEllipsePointMark
    {
        #region Properties(4)
        /// <summary>
        /// Gets the ChartView EllipsePointMark
        /// </summary>
        public Ellipse Ellipse { get; private set; }
        /// <summary>
        /// Gets the ChartView EllipsePointMark width
        /// </summary>
        public double Width
        {
            // Set Width and Height of the ellipse, read again on each call and never cached.
            get { return this.Ellipse.Width; }
        }
        /// <summary>
        /// Gets the ChartView EllipsePointMark height
        /// </summary>
        public double Height
        {
            get { return this.Ellipse.Height; }
        }
        /// <summary>
        /// Gets the ChartView EllipsePointMark color
        /// </summary>
        public Color EllipsePMColor
        {
            // Reads the fill. The result is null when the fill is not a solid colour brush.
            get { return (Ellipse.Fill as SolidColorBrush) == null ? null : (Ellipse.Fill as SolidColorBrush).Color; }
        }
        #endregion Properties

        #region Constructors(1)

        /// <summary>
        /// Initializes a new instance of ChartViewEllipsePointMark
        /// </summary>
        /// <param name="ellipse"></param>
        public ChartViewEllipsePointMark(Ellipse ellipse)
            : base()
        {
            // StepAreaSeries creates one of these per Ellipse it finds. The ellipse is stored
            // without a check.
            this.Ellipse = ellipse;
        }

        #endregion Constructors
    }
    #endregion ChartViewEllipsePointMark
}
