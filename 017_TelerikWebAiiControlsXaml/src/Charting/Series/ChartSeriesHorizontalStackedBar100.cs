/*
 * Wraps one bar of a RadChart 100% horizontal stacked bar series. It adds a third layer of color,
 * width and height fields over ChartSeriesHorizontalStackedBar. Each level's AssignReference runs
 * before this one, and each reads the same PART_DefiningGeometry rectangle, so all three copies
 * end up equal.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;


namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    /// <summary>
    /// Extended Silverlight wrapper class to manage automation for RadChart Series HorizontalStackedBar100.
    /// </summary>
    public class ChartSeriesHorizontalStackedBar100 : ChartSeriesHorizontalStackedBar
    {
        private Color color;

        private double barWidth;

        private double barHeight;

        public ChartSeriesHorizontalStackedBar100()
        {

        }

        public Color Color
        {
            get
            {
                return color;
            }
        }

        public string HorizontalStackedBar100SeriesColorValue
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
        /// ChartType and the inherited label lookup use this tag through the virtual XamlTag.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "horizontalstackedbar100";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // This is the third read of the same rectangle in one assignment, one per class level.
            Rectangle rect = this.Find.ByName<Rectangle>("PART_DefiningGeometry");
            // Color is null when the rectangle's Fill is not a SolidColorBrush.
            this.color = (rect.Fill as SolidColorBrush) == null ? null : (rect.Fill as SolidColorBrush).Color;
            this.barWidth = rect.Width;
            this.barHeight = rect.Height;
        }
    }
}
