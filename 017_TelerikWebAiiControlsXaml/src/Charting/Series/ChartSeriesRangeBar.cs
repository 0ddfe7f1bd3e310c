using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using SynoNiaThickness = ArtOfTest.WebAii.Silverlight.UI.Thickness;
using SynoNiaPoint = ArtOfTest.WebAii.Silverlight.UI.Point;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    /// <summary>
    /// ChartSeriesRangeBar automation peer
    /// </summary>
    public class ChartSeriesRangeBar : ContentControl
    {
        #region Fields
        /// <summary>
        /// Colour and bar size are captured once at AssignReference and are not refreshed
        /// afterwards.
        /// </summary>
        private Color color;
        private double barWidth;
        private double barHeight;
        #endregion

        #region Constructor
        public ChartSeriesRangeBar() : base() { }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the label that represents each series in the legend
        /// </summary>
        public virtual string LabelText
        {
            get
            {
                // Index of the 'Series' ancestor in 'ChartPanel'. It also counts how many series
                // precede this one.
                int seriesIndex = this.SeriesIndex;
                // Store all series up until this series
                IEnumerable<FrameworkElement> seriesBeforeCurrent = this.Parent("ChartPanel").Children.Take(seriesIndex);

                // Find how many shapes are in each of the preceeding series
                int siblingIndex = 0;
                // The first series has no predecessors, so only AbsoluteSiblingTagIndex selects
                // the label.
                int totalSiblings = seriesBeforeCurrent.Count();
                if (totalSiblings > 0)
                {
                    // Sums the child counts of each earlier series' first child's first child. For
                    // example, counts of 2 and 2 give 4, so with AbsoluteSiblingTagIndex 1 the
                    // label is Children[5].
                    siblingIndex = seriesBeforeCurrent
                        // regular series have their line and area defined as the first child in the canvas
                        .Select(c => c.Children[0])
                        // pie series have their pie defined as the first child in the canvas
                        .Select(c => c.Children[0])
                        // sum the number of elements within the canvas - for regular series it should be 1, 
                        // for stacked series it should be 2
                        .Sum(c => c.Children.Count);
                }

                // Add the current element's sibling-index
                siblingIndex += this.AbsoluteSiblingTagIndex;

                // Last shape (label) in current series's canvas
                return this.Parent("ClipPanel")
                    .Find.ByType("LabelsPanel")
                        .Children[siblingIndex]
                            .Find.ByType<TextBlock>().Text;
            }
        }

        /// <summary>
        /// Gets the index of the serie from the main Chart element,
        /// e.g. if the serie is the only child in the chart, it will return 0. Otherwise,
        /// if there is another serie element above it, it will return 1 and so on
        /// </summary>
        public int SeriesIndex
        {
            get
            {
                return FindXIndex();
            }
        }

        /// <summary>
        /// Finds the index of the <see cref="ChartSeriesRangeBar"/> object in the overall chart object
        /// </summary>
        private int FindXIndex()
        {
            // Pie series are wrapped in a 'Series' panel within the 'ChartPanel', whereas
            // the 'Series' panel is wrapped in the 'CategoricalChart' panel.
            // Therefore we ned to find the index of the current parent object ('Series') in
            // the 'ChartPanel' object.
            FrameworkElement xChart = this.Parent("ChartPanel");
            FrameworkElement xSeries = this.Parent("Series");
            return xChart.Children.IndexOf(xSeries);
        }

        /// <summary>
        /// Gets the type of the series
        /// </summary>
        public ChartTypes ChartType
        {
            get
            {
                // Case-sensitive parse of "rangebar". It throws if no ChartTypes member has that
                // exact name.
                return (ChartTypes)Enum.Parse(typeof(ChartTypes), this.XamlTag);
            }
        }

        /// <summary>
        /// Gets the color of the <see cref="RangeBarSeries"/>
        /// </summary>
        public Color Color
        {
            get { return color; }
        }

        /// <summary>
        /// Gets the color value of the <see cref="RangeBarSeries"/> in the form '#AARRGGBB'
        /// </summary>
        public string RangeBarSeriesColorValue
        {
            get
            {
                // Uses the colour captured at reference time.
                return Helper.GetColorRGBPatternValue(this.Color);
            }
        }

        /// <summary>
        /// Gets the Width of the <see cref="RangeBar"/>.
        /// </summary>
        public double BarWidth
        {
            get { return barWidth; }
        }

        /// <summary>
        /// Gets the Height of the <see cref="RangeBar"/>.
        /// </summary>    
        public double BarHeight
        {
            get { return barHeight; }
        }

        /// <summary>
        /// Gets the xaml tag name of chart range bar series
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "rangebar";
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
            // PART_DefiningGeometry is looked up as a Rectangle. Its fill and size are read here
            // once.
            var definingRectangle = this.Find.ByName<Rectangle>("PART_DefiningGeometry");

            // Determine the Series color
            var definingGeometry = definingRectangle.Fill as SolidColorBrush;
            // A non-solid fill gives a null Color instead of throwing.
            this.color = definingGeometry == null ? null : definingGeometry.Color;
            // Width and Height are the rectangle's values at reference time, not its later layout.
            this.barWidth = definingRectangle.Width;
            this.barHeight = definingRectangle.Height;
        }
    }
}
