/*
 * Wraps one rendered bar of a RadChart bar series for Silverlight automation. AssignReference
 * reads the PART_DefiningGeometry rectangle once and caches its fill color, width and height.
 * Color, BarWidth and BarHeight then return those cached values without touching the UI again.
 * LabelText and SeriesIndex walk the live visual tree on every call: they find the enclosing
 * ChartPanel and Series parents, then work out which entry of the LabelsPanel belongs to this bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;


namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    /// <summary>
    /// Extended Silverlight wrapper class to manage automation for RadChart Series Bar.
    /// </summary>
    public class ChartSeriesBar : ContentControl
    {
        private Color color;

        private double barWidth;

        private double barHeight;

        public ChartSeriesBar()
        {

        }

        /// <summary>
        /// The Name of item that is Automated from ItemEntry Collection matching X Plot of the major gridline X value
        /// </summary>
        public virtual string LabelText
        {
            get
            {
                int index = SeriesIndex;

                // Only the series placed before this one in the ChartPanel are taken. If
                // SeriesIndex is -1, Take yields an empty sequence and the offset stays 0.
                IEnumerable<FrameworkElement> seriesChart = this.Parent("ChartPanel").Children.Take(index);
                int seriesChartCount = 0;
                if (seriesChart.Count() > 0)
                {
                    // Each earlier series' bar count is the child count of its first child's first
                    // child. For example, with earlier series of 4 and 3 bars and this bar at
                    // sibling index 1, the label at index 4 + 3 + 1 = 8 is read.
                    seriesChartCount = seriesChart.
                    Select(c => c.Children[0]).
                    Select(c => c.Children[0]).Sum(c => c.Children.Count);
                }
                seriesChartCount = seriesChartCount + this.AbsoluteSiblingTagIndex;

                return this.Parent("ClipPanel").
                            Find.ByType("LabelsPanel").Children[seriesChartCount].Find.ByType<TextBlock>().Text;
            }
        }


        public int SeriesIndex
        {
            get
            {
                return FindXIndex();
            }
        }

        private int FindXIndex()
        {

            FrameworkElement chartPanel = this.Parent("ChartPanel");

            FrameworkElement series = this.Parent("Series");

            // IndexOf gives -1 when the Series parent is not a direct child of the ChartPanel.
            return chartPanel.Children.IndexOf(series);
        }



        public ChartTypes ChartType
        {
            get
            {
                // Enum.Parse is case-sensitive here, so it throws ArgumentException unless
                // ChartTypes has a member named exactly as XamlTag returns.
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

        public string BarSeriesColorValue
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

        public override string XamlTag
        {
            get
            {
                return "bar";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // The lookup comes after the base call, which assigns the element it searches under.
            // The values are a snapshot, so later UI changes show only after the next
            // AssignReference.
            Rectangle rect = this.Find.ByName<Rectangle>("PART_DefiningGeometry");
            // Color is null when the rectangle's Fill is not a SolidColorBrush.
            this.color = (rect.Fill as SolidColorBrush) == null ? null : (rect.Fill as SolidColorBrush).Color;
            this.barWidth = rect.Width;
            this.barHeight = rect.Height;
        }
    }
}
