/*
 * Wraps one bar of a RadChart horizontal stacked bar series, inheriting the label and series
 * lookup of ChartSeriesHorizontalBar. It declares its own color, width and height fields and
 * properties under the base's names. AssignReference first lets the base fill the base copies,
 * then reads PART_DefiningGeometry again to fill these, so both sets hold the same values.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
   /// <summary>
    /// Extended Silverlight wrapper class to manage automation for RadChart Series HorizontalStackedBar.
    /// </summary>
    public class ChartSeriesHorizontalStackedBar : ChartSeriesHorizontalBar
    {
        private Color color;

        private double barWidth;

        private double barHeight;

        public ChartSeriesHorizontalStackedBar()
        {

        }

        public Color Color
        {
            get
            {
                return color;
            }
        }

        public string HorizontalStackedBarSeriesColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.Color);
            }
        }

        public double BarWidth
        {
            get
            {
                return barWidth;
            }
        }

        public double BarHeight
        {
            get
            {
                return barHeight;
            }
        }

        /// <summary>
        /// The inherited ChartType reads this virtual tag and so parses "horizontalstackedbar".
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "horizontalstackedbar";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            Rectangle rect = this.Find.ByName<Rectangle>("PART_DefiningGeometry");
            // Color is null when the Fill is not a SolidColorBrush.
            this.color = (rect.Fill as SolidColorBrush) == null ? null : (rect.Fill as SolidColorBrush).Color;
            this.barWidth = rect.Width;
            this.barHeight = rect.Height;
        }
    }
}
