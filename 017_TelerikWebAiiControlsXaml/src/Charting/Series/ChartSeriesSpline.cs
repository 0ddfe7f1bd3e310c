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
    /// ChartSeriesSpline automation peer
    /// </summary>
    public class ChartSeriesSpline : ContentControl
    {
        #region Fields
        /// <summary>
        /// Rebuilt from the live StartPoint and EndPoint XAML properties each time a reference is
        /// assigned.
        /// </summary>
        private Point startPoint;
        private Point endPoint;
        #endregion

        #region Constructor
        public ChartSeriesSpline() : base() { }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the label that represents each series in the legend
        /// </summary>
        public virtual string LabelText
        {
            get
            {
                // Index of the 'Series' ancestor in 'ChartPanel', used as the count of earlier
                // series.
                int seriesIndex = this.SeriesIndex;
                // Store all series up until this series
                IEnumerable<FrameworkElement> seriesBeforeCurrent = this.Parent("ChartPanel").Children.Take(seriesIndex);

                // Find how many shapes are in each of the preceeding series
                int siblingIndex = 0;
                // With no earlier series, siblingIndex stays 0 and only AbsoluteSiblingTagIndex
                // counts.
                int totalSiblings = seriesBeforeCurrent.Count();
                if (totalSiblings > 0)
                {
                    // Each earlier series adds the child count of its first child's first child.
                    // For example, 1 + 1 = 2, so the third series with AbsoluteSiblingTagIndex 0
                    // reads LabelsPanel.Children[2].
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
        /// Finds the index of the <see cref="ChartSeriesSpline"/> object in the overall chart object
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
                // Case-sensitive parse of "spline". Subclasses change the result through their
                // XamlTag overrides.
                return (ChartTypes)Enum.Parse(typeof(ChartTypes), this.XamlTag);
            }
        }

        #region XAML Properties
        /// <summary>
        /// Gets the StartPointX of the <see cref="SplineSeries" />.
        /// </summary>
        /// <remarks>
        /// <strong>SplineSeries</strong> - <em>StartPointX</em> property of the <see cref="SplineSeries"/>.
        /// </remarks>
        public double StartPointX
        {
            get
            {
                // Every XAML point getter queries the live element on each access.
                return (double)GetProperty(startPointXProperty);
            }
            set
            {
                this.SetProperty(startPointXProperty, value);
            }
        }
        private static AutomationProperty startPointXProperty = new AutomationProperty("StartPointX", typeof(double));

        /// <summary>
        /// Gets the StartPointY of the <see cref="SplineSeries" />.
        /// </summary>
        /// <remarks>
        /// <strong>SplineSeries</strong> - <em>StartPointY</em> property of the <see cref="SplineSeries"/>.
        /// </remarks>
        public double StartPointY
        {
            get
            {
                return (double)GetProperty(startPointYProperty);
            }
            set
            {
                this.SetProperty(startPointYProperty, value);
            }
        }
        private static AutomationProperty startPointYProperty = new AutomationProperty("StartPointY", typeof(double));

        /// <summary>
        /// Gets the EndPointX of the <see cref="SplineSeries" />.
        /// </summary>
        /// <remarks>
        /// <strong>SplineSeries</strong> - <em>EndPointX</em> property of the <see cref="SplineSeries"/>.
        /// </remarks>
        public double EndPointX
        {
            get
            {
                return (double)GetProperty(endPointXProperty);
            }
            set
            {
                this.SetProperty(endPointXProperty, value);
            }
        }
        private static AutomationProperty endPointXProperty = new AutomationProperty("EndPointX", typeof(double));

        /// <summary>
        /// Gets the EndPointY of the <see cref="SplineSeries" />.
        /// </summary>
        /// <remarks>
        /// <strong>SplineSeries</strong> - <em>EndPointY</em> property of the <see cref="SplineSeries"/>.
        /// </remarks>
        public double EndPointY
        {
            get
            {
                return (double)GetProperty(endPointYProperty);
            }
            set
            {
                this.SetProperty(endPointYProperty, value);
            }
        }
        private static AutomationProperty endPointYProperty = new AutomationProperty("EndPointY", typeof(double));
        #endregion

        /// <summary>
        /// Gets the position of the StartPoint element of a <see cref="SplineSeries"/> on the <see cref="DisplayWindow"/>
        /// </summary>
        public Point StartPoint
        {
            get { return startPoint; }
            set { startPoint = value; }
        }

        /// <summary>
        /// Gets the position of the EndPoint element of a <see cref="SplineSeries"/> on the <see cref="DisplayWindow"/>.
        /// </summary>
        public Point EndPoint
        {
            get { return endPoint; }
            set { endPoint = value; }
        }

        /// <summary>
        /// gets the Xaml tag
        /// </summary>
        public override string XamlTag
        {
            get
            {
                // Subclasses override this tag, so ChartType reports their own type.
                return "spline";
            }
        }
        #endregion

        /// <summary>
        /// Overriden AssignReference method that captures information about this control.
        /// </summary>
        /// <param name="reference">The new reference to be assigned to this peer.</param>
        public override void AssignReference(AutomationReference reference)
        {
            // The base call must come first so the XAML property reads below resolve against the
            // new reference.
            base.AssignReference(reference);

            // Determine the StartPoint and EndPoint
            this.startPoint = new Point();
            this.startPoint.X = this.StartPointX;
            this.startPoint.Y = this.StartPointY;

            this.endPoint = new Point();
            this.endPoint.X = this.EndPointX;
            this.endPoint.Y = this.EndPointY;
        }
    }
}
