using Color = ArtOfTest.WebAii.Silverlight.UI.Color;
using AutomationReference = ArtOfTest.WebAii.Silverlight.AutomationReference;
using SolidColorBrush = ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Colour, width and height are captured once in AssignReference and kept until a new reference
    /// is assigned. The Canvas offsets and ZIndex are read on every call.
    /// </summary>
    public class OhlcStick : ArtOfTest.WebAii.Silverlight.UI.Shape
    {
        #region Fields

        private Color color;
        private double ohlcStickWidth;
        private double ohlcStickHeight;

        #endregion

        #region Properties

        /// <summary>
        /// Ohlc stick color 
        /// </summary>       
        public Color Color
        {
            get
            {
                return this.color;
            }
        }

        /// <summary>
        /// Returns a string with descriptive value of the ohlc stick color property
        /// </summary>
        public string OhlcSeriesColorValue
        {
            // Built from the captured colour, so it shows the stroke as it was when the reference
            // was assigned.
            get { return Helper.GetColorRGBPatternValue(this.Color); }
        }

        /// <summary>
        /// Ohlc stick width
        /// </summary>
        public double OhlcStickWidth
        {
            get { return this.ohlcStickWidth; }
        }

        /// <summary>
        /// Ohlc stick height
        /// </summary>
        public double OhlcStickHeight
        {
            get { return this.ohlcStickHeight; }
        }

        /// <summary>
        /// Returns the offset between the element's area and the left side of its parent Canvas.
        /// </summary>
        public double CanvasLeft
        {
            get { return GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
        }

        /// <summary>
        /// Returns the offset between the element's area and the top of its parent Canvas.
        /// </summary>
        public double CanvasTop
        {
            get { return GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
        }

        /// <summary>
        /// Gets the Silverlight ZIndex property
        /// </summary>
        public int ZIndex
        {
            get
            {
                return GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex");
            }
        }

        #endregion

        #region Miscellaneous

        /// <summary>
        /// Returns the XAML tag for this control. You will need this when finding 
        /// an element using Find.ByXPath.
        /// </summary>
        public override string XamlTag
        {
            // Find.ByXPath queries must use this exact lower-case tag to reach an OHLC stick.
            get { return "ohlcstick"; }
        }

        /// <summary>
        /// Associates a new reference object with this control proxy object
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            // Always call base.
            base.AssignReference(reference);

            // The base call must come first, so that these sizes and the stroke are read from the
            // newly assigned element.
            this.ohlcStickHeight = this.ActualHeight;
            this.ohlcStickWidth = this.ActualWidth;

            var absColor = this.Stroke as SolidColorBrush;
            // The stick takes its colour from the stroke, not the fill. A stroke that is not
            // solid, or is missing, leaves the colour null.
            this.color = absColor != null ? absColor.Color : null;
        }

        #endregion
    }
}
