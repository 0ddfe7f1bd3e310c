using System;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    /// <summary>
    /// Extended Silverlight wrapper class to manage automation for RadChart Series CandleStick.
    /// </summary>
    public class ChartSeriesCandleStick : ContentControl
    {
        private double rectangleHeight;

        private double rectangleWidth;

        private Color color;

        private Point startPoint;

        private Point endPoint;

        public ChartSeriesCandleStick()
        {

        }

        public ChartTypes ChartType
        {
            get
            {
                return (ChartTypes)(Enum.Parse(typeof(ChartTypes), this.XamlTag));
            }
        }

        public Color Color
        {
            get
            {
                return color;
            }
        }

        public string CandleStickSeriesColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.Color);
            }
        }

        public ParametricLine UpperLine
        {
            get
            {
                return this.Find.ByName<ParametricLine>("PART_UpperLine");
            }
        }

        public ParametricLine LowerLine
        {
            get
            {
                return this.Find.ByName<ParametricLine>("PART_LowerLine");
            }
        }

        public double RectangleWidth
        {
            get
            {
                return rectangleWidth;
            }
        }

        public double RectangleHeight
        {
            get
            {
                return rectangleHeight;
            }
        }

        public override string XamlTag
        {
            get
            {
                return "candlestick";
            }
        }

        /// <summary>
        /// Reads the center rectangle's size, then each wick line, and last the rectangle's color,
        /// so the color is the candle body's.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            Rectangle rect = this.Find.ByName<Rectangle>("PART_CenterRectangle");
            this.rectangleHeight = rect.Height;
            this.rectangleWidth = rect.Width;

            // Each line overwrites the color and points read before it, so the cached points end
            // up from the lower line; the rectangle's color, read after them, is the one kept.
            this.color = this.UpperLine.Fill == null ? null : this.UpperLine.Fill.Color;
            this.startPoint = new Point();
            this.startPoint.X = this.UpperLine.X1;
            this.startPoint.Y = this.UpperLine.Y1;
            this.endPoint = new Point();
            this.endPoint.X = this.UpperLine.X2;
            this.endPoint.Y = this.UpperLine.Y2;


            this.color = this.LowerLine.Fill == null ? null : this.LowerLine.Fill.Color;
            this.startPoint = new Point();
            this.startPoint.X = this.LowerLine.X1;
            this.startPoint.Y = this.LowerLine.Y1;
            this.endPoint = new Point();
            this.endPoint.X = this.LowerLine.X2;
            this.endPoint.Y = this.LowerLine.Y2;

            // A fill that is not a SolidColorBrush leaves the color null.
            this.color = (rect.Fill as SolidColorBrush) == null ? null : (rect.Fill as SolidColorBrush).Color;
        }
    }
}
