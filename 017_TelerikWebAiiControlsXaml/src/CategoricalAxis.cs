namespace Telerik.WebAii.Controls.Xaml
{
    using System.Collections.Generic;
    using System.Linq;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// Line geometry, stroke and colour are captured once in AssignReference; labels, ticks and
    /// counts are searched live on each read.
    /// </summary>
    public class CategoricalAxis : Control
    {
        private double _X1Value;
        private double _X2Value;
        private double _Y1Value;
        private double _Y2Value;
        private double axisLineStrokeThickness;
        private Color axisLineColor;

        public CategoricalAxis()
        {
        }

        /// <summary>
        /// Gets the X1 double value of the CategoricalAxis Line.
        /// </summary>
        public double X1Value
        {
            get
            {
                return _X1Value;
            }
        }

        /// <summary>
        /// Gets the X2 double value of the CategoricalAxis Line.
        /// </summary>
        public double X2Value
        {
            get
            {
                return _X2Value;
            }
        }

        /// <summary>
        /// Gets the Y1 double value of the CategoricalAxis Line.
        /// </summary>
        public double Y1Value
        {
            get
            {
                return _Y1Value;
            }
        }

        /// <summary>
        /// Gets the Y2 double value of the CategoricalAxis Line.
        /// </summary>
        public double Y2Value
        {
            get
            {
                return _Y2Value;
            }
        }

        /// <summary>
        /// Gets the stroke color of the CategoricalAxis Line.
        /// </summary>
        public Color AxisLineColor
        {
            get
            {
                return axisLineColor;
            }
        }

        /// <summary>
        /// Gets the RGB stroke color value of the CategoricalAxis Line.
        /// </summary>
        public string AxisLineColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(AxisLineColor);
            }
        }

        /// <summary>
        /// Gets the stroke thickness of the CategoricalAxis Line.
        /// </summary>
        public double AxisLineStrokeThickness
        {
            get
            {
                return axisLineStrokeThickness;
            }
        }

        /// <summary>
        /// Gets all chart view labels from the current CategoricalAxis.
        /// </summary>
        public IList<ChartViewAxisLabel> Labels
        {
            get
            {
                return Find.AllByType<TextBlock>().Select(label => new ChartViewAxisLabel(label)).ToList();
            }
        }

        /// <summary>
        /// Gets all visible chart view labels from the current CategoricalAxis.
        /// </summary>
        public IList<ChartViewAxisLabel> VisibleLabels
        {
            get
            {
                // Keeps labels whose visibility text ends in "Visible", which matches Visible but
                // not Collapsed.
                return Find.AllByType<TextBlock>().Where((label => label.Visibility.ToString().EndsWith("Visible"))).Select(label => new ChartViewAxisLabel(label)).ToList();
            }
        }

        /// <summary>
        /// Gets the PanZoomBar of the current Cartesian Axis.
        /// </summary>
        public PanZoomBar PanZoomBar
        {
            get
            {
                return Find.ByType<PanZoomBar>();
            }
        }

        /// <summary>
        /// Gets the number of all labels from the current CategoricalAxis.
        /// </summary>
        public int LabelsCount
        {
            get
            {
                // Each count runs the full search again, so a count and a later list read can
                // disagree if the chart changes between them.
                return Labels.Count;
            }
        }

        /// <summary>
        /// Gets the number of all visible labels from the current CategoricalAxis.
        /// </summary>
        public int VisibleLabelsCount
        {
            get
            {
                return VisibleLabels.Count;
            }
        }

        /// <summary>
        /// Gets all chart view ticks from the current CategoricalAxis.
        /// </summary>
        public IList<ChartViewAxisTick> Ticks
        {
            get
            {
                // Every Rectangle below the axis is treated as a tick.
                return Find.AllByType<Rectangle>().Select(tick => new ChartViewAxisTick(tick)).ToList();
            }
        }

        /// <summary>
        /// Gets all visible chart view ticks from the current CategoricalAxis.
        /// </summary>
        public IList<ChartViewAxisTick> VisibleTicks
        {
            get
            {
                // Same visibility test as for labels, applied to tick rectangles.
                return Find.AllByType<Rectangle>().Where((tick => tick.Visibility.ToString().EndsWith("Visible"))).Select(tick => new ChartViewAxisTick(tick)).ToList();
            }
        }

        /// <summary>
        /// Gets the number of all ticks from the current CategoricalAxis.
        /// </summary>
        public int TicksCount
        {
            get
            {
                return Ticks.Count;
            }
        }

        /// <summary>
        /// Gets the number of all visible ticks from the current CategoricalAxis.
        /// </summary>
        public int VisibleTicksCount
        {
            get
            {
                return VisibleTicks.Count;
            }
        }

        /// <summary>
        /// Gets the content presenter of the CategoricalAxis.
        /// </summary>
        public ChartViewContentPresenter TitlePresenter
        {
            get
            {
                // Assumes the first content presenter found is the axis title.
                return new ChartViewContentPresenter(Find.ByType<ContentPresenter>());
            }
        }

        public override string XamlTag
        {
            get { return "categoricalaxis"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Takes the first Line found as the axis line; its end points and stroke are copied
            // now and not refreshed.
            var axisLine = Find.ByType<Line>();

            _X1Value = axisLine.X1;
            _X2Value = axisLine.X2;
            _Y1Value = axisLine.Y1;
            _Y2Value = axisLine.Y2;

            axisLineStrokeThickness = axisLine.StrokeThickness;

            var axisLineStroke = axisLine.Stroke as SolidColorBrush;
            // A stroke that is not a solid brush leaves the colour null, so the colour value
            // helper receives null.
            axisLineColor = axisLineStroke == null ? null : axisLineStroke.Color;
        }
    }
}
