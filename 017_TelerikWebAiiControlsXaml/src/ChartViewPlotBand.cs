using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    #region ChartViewPlotBand
    /// <summary>
    /// This class contains the properties of the ChartView PlotBand
    /// </summary>
    public class ChartViewPlotBand
    {
        #region Properties(8)
        /// <summary>
        /// Gets the ChartView PlotBand
        /// </summary>
        public Rectangle PlotBand { get; private set; }
        /// <summary>
        /// Gets the ChartView PlotBand visibility
        /// </summary>
        public Visibility Visibility
        {
            // Every property reads from the wrapped rectangle on each call.
            get { return this.PlotBand.Visibility; }
        }
        /// <summary>
        /// Gets the ChartView PlotBand height
        /// </summary>
        public double PlotBandHeight
        {
            // Uses the rectangle's set Height and Width, not its rendered size.
            get { return this.PlotBand.Height; }
        }
        /// <summary>
        /// Gets the ChartView PlotBand width
        /// </summary>
        public double PlotBandWidth
        {
            get { return this.PlotBand.Width; }
        }        
        /// <summary>
        /// Gets the ChartView PlotBand CanvasLeft
        /// </summary>
        public double CanvasLeft
        {
            // Canvas.Left and Canvas.Top attached values give the band's offset inside its canvas.
            get { return this.PlotBand.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
        }
        /// <summary>
        /// Gets the ChartView PlotBand CanvasTop
        /// </summary>
        public double CanvasTop
        {
            get { return this.PlotBand.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
        }
        /// <summary>
        /// Gets the ChartView PlotBand fill color
        /// </summary>
        public Color PlotBandFillColor
        {
            get
            {
                // Fill and stroke are read separately. Each is null unless its own brush is a
                // solid colour brush.
                return (PlotBand.Fill as SolidColorBrush) == null ? null : (PlotBand.Fill as SolidColorBrush).Color;
            }
        }
        /// <summary>
        /// Gets the ChartView PlotBand stroke color
        /// </summary>
        public Color PlotBandStrokeColor
        {
            get
            {
                return (PlotBand.Stroke as SolidColorBrush) == null ? null : (PlotBand.Stroke as SolidColorBrush).Color;
            }
        }
        #endregion Properties

        #region Constructors(1)

        /// <summary>
        /// Initializes a new instance of ChartViewPlotBand
        /// </summary>
        /// <param name="plotband"></param>
        public ChartViewPlotBand(Rectangle plotband)
            : base()
        {
            // The rectangle is stored without a check. A null band makes every property throw
            // NullReferenceException.
            this.PlotBand = plotband;
        }

        #endregion Constructors
    }
    #endregion ChartViewPlotBand    
}
