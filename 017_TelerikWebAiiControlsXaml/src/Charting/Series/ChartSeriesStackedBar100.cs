using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    /// <summary>
    /// ChartSeriesStackedBar100 automation peer
    /// </summary>
    public class ChartSeriesStackedBar100 : ChartSeriesBar
    {
        #region Fields
        /// <summary>
        /// These fields are declared on this class and are filled by this class's AssignReference.
        /// </summary>
        private Color color;
        private double barWidth;
        private double barHeight;
        #endregion

        #region Constructor
        public ChartSeriesStackedBar100() : base() { }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the color of the <see cref="StackedBar100Series"/>
        /// </summary>
        public Color Color
        {
            get { return color; }
        }

        /// <summary>
        /// Gets the color value of the <see cref="StackedBar100Series"/> in the form '#AARRGGBB'
        /// </summary>
        public string StackedBar100SeriesColorValue
        {
            get
            {
                // Uses the colour captured at reference time.
                return Helper.GetColorRGBPatternValue(this.Color);
            }
        }

        /// <summary>
        /// Gets the Width of the <see cref="StackedBar100"/>.
        /// </summary>
        public double BarWidth
        {
            get { return barWidth; }
        }

        /// <summary>
        /// Gets the Height of the <see cref="StackedBar100"/>.
        /// </summary>    
        public double BarHeight
        {
            get { return barHeight; }
        }

        /// <summary>
        /// gets the Xaml tag
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "stackedbar100";
            }
        }
        #endregion

        /// <summary>
        /// Overriden AssignReference method that captures information about this control.
        /// </summary>
        /// <param name="reference">The new reference to be assigned to this peer.</param>
        public override void AssignReference(AutomationReference reference)
        {            
            base.AssignReference(reference);
            // The rectangle is looked up after the base call. Its fill, width and height are
            // captured once.
            var definingRectangle = this.Find.ByName<Rectangle>("PART_DefiningGeometry");

            // Determine the Series color
            var definingGeometry = definingRectangle.Fill as SolidColorBrush;
            // A non-solid fill yields a null Color.
            this.color = definingGeometry == null ? null : definingGeometry.Color;
            this.barWidth = definingRectangle.Width;
            this.barHeight = definingRectangle.Height;
        }
    }
}
