using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    #region ChartViewPolarPlotBand
    /// <summary>
    /// This class contains the properties of the ChartView PolarPlotBand
    /// </summary>
    public class ChartViewPolarPlotBand
    {
        #region Properties(9)
        /// <summary>
        /// Gets the ChartView PlotBand
        /// </summary>
        public Path PlotBand { get; private set; }
        /// <summary>
        /// Gets the ChartView PlotBand visibility
        /// </summary>
        public Visibility Visibility
        {
            // Every property reads from the wrapped path on each call.
            get { return this.PlotBand.Visibility; }
        }
        /// <summary>
        /// Gets the ChartView PlotBand stroke thickness
        /// </summary>
        public double PlotBandStrokeThickness
        {
            get { return this.PlotBand.StrokeThickness; }
        }
        /// <summary>
        /// Gets the ChartView PlotBand X value
        /// </summary>
        public double PlotBandXValue
        {
            // Position and size come from the bounding box of the path geometry, in the path's own
            // coordinates. No Canvas offset is added.
            get { return this.PlotBand.Data.Bounds.X; }
        }
        /// <summary>
        /// Gets the ChartView PlotBand Y value
        /// </summary>
        public double PlotBandYValue
        {
            get { return this.PlotBand.Data.Bounds.Y; }
        }
        /// <summary>
        /// Gets the ChartView PlotBand height
        /// </summary>
        public double PlotBandHeight
        {
            // The box holds the whole shape, including any empty middle. For example, a quarter
            // ring between radius 50 and 100 around the origin has bounds 100 by 100.
            get { return this.PlotBand.Data.Bounds.Height; }
        }
        /// <summary>
        /// Gets the ChartView PlotBand width
        /// </summary>
        public double PlotBandWidth
        {
            get { return this.PlotBand.Data.Bounds.Width; }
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
        /// Initializes a new instance of ChartViewPolarPlotBand
        /// </summary>
        /// <param name="plotband"></param>
        public ChartViewPolarPlotBand(Path plotband)
            : base()
        {
            // The path is stored without a check. A null band makes every property throw
            // NullReferenceException.
            this.PlotBand = plotband;
        }

        #endregion Constructors
    }
    #endregion ChartViewPolarPlotBand    
}
