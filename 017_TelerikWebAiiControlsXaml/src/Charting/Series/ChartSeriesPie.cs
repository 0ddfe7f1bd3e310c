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
    /// ChartSeriesPie automation peer
    /// </summary>
    public class ChartSeriesPie : ContentControl
    {
        #region Fields
        /// <summary>
        /// Set once in AssignReference from the fill of PART_DefiningGeometry. It stays null when
        /// that fill is not a SolidColorBrush.
        /// </summary>
        private Color color;
        private double pieStartAngle;
        private double pieSweepAngle;
        /// <summary>
        /// Static descriptors are shared by every instance. The name strings must match the
        /// automation property names read from the live element.
        /// </summary>
        private static AutomationProperty startAngleProperty = new AutomationProperty("StartAngle", typeof(double));
        private static AutomationProperty sweepAngleProperty = new AutomationProperty("SweepAngle", typeof(double));
        #endregion

        #region Constructor
        public ChartSeriesPie() : base() { }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the label that represents each series in the legend
        /// </summary>
        public virtual string LabelText
        {
            get
            {
                // Position of the enclosing 'Series' panel inside 'ChartPanel'. It is used as the
                // number of series that come before this one.
                int seriesIndex = this.SeriesIndex;
                // Store all series up until this series
                IEnumerable<FrameworkElement> seriesBeforeCurrent = this.Parent("ChartPanel").Children.Take(seriesIndex);

                // Find how many shapes are in each of the preceeding series
                int siblingIndex = 0;
                // For the first series Take(0) yields nothing, so siblingIndex stays 0 and only
                // AbsoluteSiblingTagIndex counts.
                int totalSiblings = seriesBeforeCurrent.Count();
                if (totalSiblings > 0)
                {
                    // Each preceding series adds the child count of its first child's first child.
                    // For example, two earlier series holding 1 and 2 elements give 3, and with
                    // AbsoluteSiblingTagIndex 0 the label is read from LabelsPanel.Children[3].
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
        /// Finds the index of the <see cref="ChartSeriesPie"/> object in the overall chart object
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
                // Enum.Parse is case-sensitive by default, so XamlTag must spell a ChartTypes
                // member exactly. Any other value throws ArgumentException.
                return (ChartTypes)Enum.Parse(typeof(ChartTypes), this.XamlTag);
            }
        }

        /// <summary>
        /// Gets the color of the <see cref="PieSeries"/>
        /// </summary>
        public Color Color
        {
            get { return color; }
        }

        /// <summary>
        /// Gets the color value of the <see cref="PieSeries"/> in the form '#AARRGGBB'
        /// </summary>
        public string PieSeriesColorValue
        {
            get
            {
                // Formats the colour captured at AssignReference, not the element's current fill.
                return Helper.GetColorRGBPatternValue(this.Color);
            }
        }

        /// <summary>
        /// Gets and sets the Start angle in degrees, where the 0 points at the top of the screen in a clockwise direction.
        /// </summary>
        public double StartAngle
        {
            get
            {
                // Read from the live element on every access, unlike PieStartAngle, which keeps
                // the value from reference time.
                return (double)GetProperty(startAngleProperty);
            }
            set
            {
                this.SetProperty(startAngleProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the Sweep angle in degrees, clockwise from the start angle
        /// </summary>
        public double SweepAngle
        {
            get
            {
                // Read live on every access. PieSweepAngle keeps the value from reference time.
                return (double)GetProperty(sweepAngleProperty);
            }
            set
            {
                this.SetProperty(sweepAngleProperty, value);
            }
        }

        /// <summary>
        /// Gets the initial PieSeries start angle at the time it was referenced
        /// </summary>
        public double PieStartAngle
        {
            get { return pieStartAngle; }
            set { pieStartAngle = value; }
        }

        /// <summary>
        /// Gets the initial PieSeries sweep angle at the time it was referenced
        /// </summary>
        public double PieSweepAngle
        {
            get { return pieSweepAngle; }
            set { pieSweepAngle = value; }
        }
        /// <summary>
        /// gets the Xaml tag
        /// </summary>
        public override string XamlTag
        {
            get
            {
                // ChartType also parses this value, so changing the tag changes the reported chart
                // type.
                return "pie";
            }
        }
        #endregion

        /// <summary>
        /// Overriden AssignReference method that captures information about this control.
        /// </summary>
        /// <param name="reference">The new reference to be assigned to this peer.</param>
        public override void AssignReference(AutomationReference reference)
        {
            // The base call comes first so that Find and GetProperty resolve against the new
            // reference.
            base.AssignReference(reference);

            // Determine the Series color
            var pathRoot = this.Find.ByName<Path>("PART_DefiningGeometry");
            // A gradient or any other non-solid brush gives null here, so Color becomes null
            // instead of throwing.
            var definingGeometry = pathRoot.Fill as SolidColorBrush;
            this.color = definingGeometry == null ? null : definingGeometry.Color;

            // Takes a snapshot of the angles now, so tests can compare later live values against
            // the ones present when the peer was bound.
            this.pieStartAngle = StartAngle;
            this.pieSweepAngle = SweepAngle;
        }
    }
}
