using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    #region ChartViewMarkedZone
    /// <summary>
    /// This class contains the properties of the ChartView MarkedZone
    /// </summary>
    public class ChartViewMarkedZone
    {
        #region Properties(7)
        /// <summary>
        /// Gets the ChartView MarkedZone
        /// </summary>
        public Rectangle MarkedZone { get; private set; }
        /// <summary>
        /// Gets the ChartView MarkedZone height
        /// </summary>
        public double MarkedZoneHeight 
        {
            // Uses the rectangle's set Height and Width, not its rendered size.
            get { return this.MarkedZone.Height; }
        }
        /// <summary>
        /// Gets the ChartView MarkedZone width
        /// </summary>
        public double MarkedZoneWidth
        {
            get { return this.MarkedZone.Width; }
        }
        /// <summary>
        /// Gets the ChartView MarkedZone CanvasLeft
        /// </summary>
        public double CanvasLeft
        {
            // Canvas.Left and Canvas.Top attached values give the zone's offset inside its canvas.
            // They are read on every call.
            get { return this.MarkedZone.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
        }
        /// <summary>
        /// Gets the ChartView MarkedZone CanvasTop
        /// </summary>
        public double CanvasTop
        {
            get { return this.MarkedZone.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
        }
        /// <summary>
        /// Gets the ChartView MarkedZone fill color
        /// </summary>
        public Color MarkedZoneFillColor
        {
            get
            {
                // Fill and stroke are read separately. Each is null unless its own brush is a
                // solid colour brush.
                return (MarkedZone.Fill as SolidColorBrush) == null ? null : (MarkedZone.Fill as SolidColorBrush).Color;
            }
        }
        /// <summary>
        /// Gets the ChartView MarkedZone stroke color
        /// </summary>
        public Color MarkedZoneStrokeColor
        {
            get
            {
                return (MarkedZone.Stroke as SolidColorBrush) == null ? null : (MarkedZone.Stroke as SolidColorBrush).Color;
            }
        }
        #endregion Properties

        #region Constructors(1)

        /// <summary>
        /// Initializes a new instance of ChartViewMarkedZone
        /// </summary>
        /// <param name="markedzone"></param>
        public ChartViewMarkedZone(Rectangle markedzone)
            : base()
        {
            // The rectangle is stored without a check. A null zone makes every property throw
            // NullReferenceException.
            this.MarkedZone = markedzone;
        }

        #endregion Constructors
    }
    #endregion ChartViewMarkedZone
}
