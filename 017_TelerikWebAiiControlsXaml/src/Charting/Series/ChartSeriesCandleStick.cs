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
        /// Reads the center rectangle first, then each wick line; every later step writes the same
        /// fields again.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            Rectangle rect = this.Find.ByName<Rectangle>("PART_CenterRectangle");
            // A fill that is not a SolidColorBrush leaves the color null.
            this.color = (rect.Fill as SolidColorBrush) == null ? null : (rect.Fill as SolidColorBrush).Color;
            this.rectangleHeight = rect.Height;
            this.rectangleWidth = rect.Width;

            // This overwrites the rectangle color, and the upper line points are in turn
            // overwritten by the lower line below, so the cached color and points end up from the
            // lower line.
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
        }
    }
}
