using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    #region ChartViewConcentricCurves
    /// <summary>
    /// This class contains the properties of the ChartView ConcentricCurves
    /// </summary>
    public class ChartViewConcentricCurves
    {
        #region Properties(8)
        /// <summary>
        /// Gets the ChartView Concentric Curves ellipse
        /// </summary>
        public Ellipse Curve { get; private set; }
        /// <summary>
        /// Gets the ChartView Concentric Curve height
        /// </summary>
        public double CurveHeight
        {
            // Uses the ellipse's set Height and Width, not ActualHeight and ActualWidth. They are
            // read again on each call.
            get { return this.Curve.Height; }
        }
        /// <summary>
        /// Gets the ChartView Concentric Curve width
        /// </summary>
        public double CurveWidth
        {
            get { return this.Curve.Width; }
        }
        /// <summary>
        /// Gets the ChartView Concentric Curve StrokeThickness
        /// </summary>
        public double CurveStrokeThickness
        {
            get { return this.Curve.StrokeThickness; }
        }
        /// <summary>
        /// Gets the ChartView Concentric Curve CanvasLeft
        /// </summary>
        public double CanvasLeft
        {
            // Canvas.Left and Canvas.Top attached values of the ellipse give its offset inside the
            // parent canvas. They are read on every call.
            get { return this.Curve.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
        }
        /// <summary>
        /// Gets the ChartView Concentric Curve CanvasTop
        /// </summary>
        public double CanvasTop
        {
            get { return this.Curve.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
        }
        /// <summary>
        /// Gets the ChartView Concentric Curve color
        /// </summary>
        public Color CurveColor
        {
            get 
            {
                // Reads the stroke, not the fill. The result is null when the stroke is not a
                // solid colour brush.
                return (Curve.Stroke as SolidColorBrush) == null ? null : (Curve.Stroke as SolidColorBrush).Color;
            }
        }
        /// <summary>
        /// Gets the ChartView Concentric Curve color value in rgb format ( #FFFFFFFF )
        /// </summary>
        public string CurveColorValue
        {
            // A null CurveColor goes to the helper unchanged.
            get { return Helper.GetColorRGBPatternValue(this.CurveColor); }
        }
        #endregion Properties

        #region Constructors(1)

        /// <summary>
        /// Initializes a new instance of ChartViewConcentricCurves
        /// </summary>
        /// <param name="curve"></param>
        public ChartViewConcentricCurves(Ellipse curve)
            : base()
        {
            // The ellipse is stored without a check. A null curve makes every property throw
            // NullReferenceException.
            this.Curve = curve;
        }

        #endregion Constructors
    }
    #endregion ChartViewConcentricCurves
}
