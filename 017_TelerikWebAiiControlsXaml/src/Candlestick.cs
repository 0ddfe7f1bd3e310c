/*
 * Wraps a candlestick shape for UI automation tests. When a reference is assigned, it snapshots
 * the element's actual size and solid fill color into fields, and the getters return those stored
 * values. Canvas position and z-index are fetched through GetAttachedProperty on each access
 * instead. The snapshotted values only change when AssignReference runs again.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    #region Candlestick
    public class Candlestick : Shape
    {
        #region Fields(3)

        private Color color;
        private double candlestickWidth;
        private double candlestickHeight;

        #endregion Fields

        #region Properties(8)

        public Candlestick() : base() { }

        /// <summary>
        /// Gets the color of the candlestick
        /// </summary>
        public Color Color
        {
            // Stays null until AssignReference runs, and stays null when the fill is not a solid
            // brush.
            get { return color; }
        }

        /// <summary>
        /// Gets the candlestick color value in rgb format ( #FFFFFFFF )
        /// </summary>
        public string CandlestickSeriesColorValue
        {
            get { return Helper.GetColorRGBPatternValue(Color); }
        }
        /// <summary>
        /// Gets the candlestick width
        /// </summary>
        public double CandlestickWidth
        {
            // Both size fields keep their default of zero until AssignReference stores ActualWidth
            // and ActualHeight.
            get { return candlestickWidth; }
        }
        /// <summary>
        /// Gets the candlestick height
        /// </summary>
        public double CandlestickHeight
        {
            get { return candlestickHeight; }
        }

        public double CanvasLeft
        {
            get
            {
                return this.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left");
            }
        }

        public double CanvasTop
        {
            get
            {
                return this.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
            }
        }

        public int ZIndex
        {
            get
            {
                return this.GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex");
            }
        }

        public override string XamlTag
        {
            get
            {
                return "candlestick";
            }
        }

        #endregion Properties

        #region Methods(1)

        public override void AssignReference(AutomationReference reference)
        {
            // The base assignment runs first so that ActualHeight, ActualWidth and Fill below are
            // read from the newly assigned element.
            base.AssignReference(reference);
            candlestickHeight = this.ActualHeight;
            candlestickWidth = this.ActualWidth;
            // A gradient fill or a missing fill fails the SolidColorBrush cast, so the color is
            // stored as null.
            color = (Fill as SolidColorBrush) == null ? null : (Fill as SolidColorBrush).Color;
        }

        #endregion Methods
    }
    #endregion
}
