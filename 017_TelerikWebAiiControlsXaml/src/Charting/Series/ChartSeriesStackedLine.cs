using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    /// <summary>
    /// ChartSeriesStackedLine automation peer
    /// </summary>
    public class ChartSeriesStackedLine : ChartSeriesLine
    {
        #region Fields
        /// <summary>
        /// Colour and end points are captured from PART_LineGeometry at reference time.
        /// </summary>
        private Color color;
        private Point startPoint;
        private Point endPoint;
        #endregion

        #region Constructor
        public ChartSeriesStackedLine() : base() { }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the color of the <see cref="StackedLineSeries"/>
        /// </summary>
        public Color Color
        {
            get { return color; }
        }

        /// <summary>
        /// Gets the color value of the <see cref="StackedLineSeries"/> in the form '#AARRGGBB'
        /// </summary>
        public string StackedLineSeriesColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.Color);
            }
        }
    
        /// <summary>
        /// Gets the start point of the <see cref="StackedLineSeries"/>
        /// </summary>
        public Point StartPoint
        {
            get { return startPoint; }
        }

        /// <summary>
        /// Gets the end point of the <see cref="StackedLineSeries"/>
        /// </summary>
        public Point EndPoint
        {
            get { return endPoint; }
        }

        /// <summary>
        /// gets the Xaml tag
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "stackedline";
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
            // The line geometry is looked up by name as a Line after the base call.
            var lineRoot = this.Find.ByName<Line>("PART_LineGeometry");

            // Colour comes from the line's Stroke. A non-solid brush gives a null Color.
            var definingGeometry = lineRoot.Stroke as SolidColorBrush;
            this.color = definingGeometry == null ? null : definingGeometry.Color;
            // The start and end points are the line's X1/Y1 and X2/Y2 values at reference time.
            this.startPoint = new Point();
            this.startPoint.X = lineRoot.X1;
            this.startPoint.Y = lineRoot.Y1;
            this.endPoint = new Point();
            this.endPoint.X = lineRoot.X2;
            this.endPoint.Y = lineRoot.Y2;
        }
    }
}
