using System;
using System.Collections.Generic;
using System.Windows;

namespace Telerik.Charting
{
    /// <summary>
    /// The chart control as its model sees it: zoom, pan and viewport.
    /// </summary>
    internal interface IChartView
    {
        double ZoomWidth { get; }

        double ZoomHeight { get; }

        double PanOffsetX { get; }

        double PanOffsetY { get; }

        ValueRange<decimal> HorizontalZoomRange { get; }

        ValueRange<decimal> VerticalZoomRange { get; }

        double ViewportWidth { get; }

        double ViewportHeight { get; }

        StackedAreaSeriesContext GetStackedAreaSeriesContext();
    }

    /// <summary>
    /// The visual element that shows a chart model node.
    /// </summary>
    public interface IChartElementPresenter
    {
        Thickness Margin { get; }
    }

    /// <summary>
    /// Thickness of the four sides of a chart layout box.
    /// </summary>
    public struct RadThickness
    {
        public double Left;
        public double Top;
        public double Right;
        public double Bottom;

        public RadThickness(double left, double top, double right, double bottom)
        {
            this.Left = left;
            this.Top = top;
            this.Right = right;
            this.Bottom = bottom;
        }
    }

    /// <summary>
    /// The side of the plot area a vertical axis stands on.
    /// </summary>
    public enum AxisHorizontalLocation
    {
        Left,
        Right
    }

    /// <summary>
    /// A tick of an axis, at a value's place along the axis (0 the start, 1 the end).
    /// </summary>
    internal class AxisTickModel : ChartNode
    {
        internal object value;
        internal decimal normalizedValue;
        internal AxisLabelModel associatedLabel;

        internal AxisTickModel(object value, decimal normalizedValue)
        {
            this.value = value;
            this.normalizedValue = normalizedValue;
        }
    }

    /// <summary>
    /// A label of an axis with its content and its place along the axis.
    /// </summary>
    internal class AxisLabelModel : ChartNode
    {
        internal object content;
        internal decimal normalizedPosition;

        internal AxisLabelModel(object content, decimal normalizedPosition)
        {
            this.content = content;
            this.normalizedPosition = normalizedPosition;
        }
    }

    /// <summary>
    /// The title of an axis.
    /// </summary>
    internal class AxisTitleModel : ChartNode
    {
    }

    /// <summary>
    /// The pan and zoom bar of an axis.
    /// </summary>
    internal class AxisPanZoomBarModel : ChartNode
    {
    }

    /// <summary>
    /// The model of a chart axis: its ticks and labels along its length, its title and its pan and zoom bar.
    /// </summary>
    internal abstract class AxisModel : ChartElement
    {
        /// <summary>
        /// The key of the direction in which a series' points are plotted (its stacks grow along it).
        /// </summary>
        internal static readonly int PlotDirectionPropertyKey = PropertyKeys.Register(typeof(AxisModel), "PlotDirection", ChartAreaInvalidateFlags.All);

        internal ChartAreaModel chartArea;

        /// <summary>
        /// True for an axis of the chart itself (not of one of its series).
        /// </summary>
        internal bool isPrimary;

        /// <summary>
        /// True for an axis that runs from its end back to its start (the largest value first).
        /// </summary>
        internal bool isInverse;

        internal bool IsInverse
        {
            get
            {
                return this.isInverse;
            }
        }
        internal readonly List<AxisTickModel> ticks = new List<AxisTickModel>();
        internal readonly List<AxisLabelModel> labels = new List<AxisLabelModel>();
        internal readonly AxisTitleModel title = new AxisTitleModel();
        internal readonly AxisPanZoomBarModel panZoomBar = new AxisPanZoomBarModel();

        protected AxisModel()
        {
            this.TickThickness = 1;
            this.LineThickness = 1;
            this.MajorTickLength = 5;
            this.ActualPlotMode = AxisPlotMode.OnTicks;
            this.ShowLabels = true;
            this.LabelInterval = 1;
        }

        internal AxisPlotMode ActualPlotMode { get; set; }

        internal AxisHorizontalLocation HorizontalLocation { get; set; }

        internal AxisLastLabelVisibility LastLabelVisibility { get; set; }

        internal double TickThickness { get; set; }

        internal double LineThickness { get; set; }

        internal double MajorTickLength { get; set; }

        internal bool ShowLabels { get; set; }

        /// <summary>
        /// Every how many ticks' values get a label.
        /// </summary>
        internal int LabelInterval { get; set; }

        /// <summary>
        /// The index of the first value that gets a label; the ones before get none.
        /// </summary>
        internal int LabelOffset { get; set; }

        /// <summary>
        /// The index of the first category at which a categorical axis puts a tick.
        /// </summary>
        internal int MajorTickOffset { get; set; }

        /// <summary>
        /// The tick at the start of the axis (the lowest place).
        /// </summary>
        internal AxisTickModel BottomOrLeftTick
        {
            get
            {
                return this.ticks.Count > 0 ? this.ticks[0] : null;
            }
        }

        /// <summary>
        /// The tick at the end of the axis (the highest place).
        /// </summary>
        internal AxisTickModel TopOrRightTick
        {
            get
            {
                return this.ticks.Count > 0 ? this.ticks[this.ticks.Count - 1] : null;
            }
        }

        /// <summary>
        /// The value at a place along the axis (0 its start, 1 its end); null where the axis has none.
        /// </summary>
        internal abstract object GetValueAt(double normalizedPosition);

        /// <summary>
        /// The place of the value along the axis (0 its start, 1 its end); NaN for a value the axis does not hold.
        /// </summary>
        internal abstract double GetNormalizedPosition(object value);

        /// <summary>
        /// Tells the axis control the range its layout settled on; an axis without a range of values has none.
        /// </summary>
        internal virtual void UpdateActualRangeProperties()
        {
        }

        /// <summary>
        /// The label settings changed: an axis that makes its labels once (not at each layout) makes them again.
        /// </summary>
        internal virtual void OnLabelSettingsChanged()
        {
        }

        /// <summary>
        /// Of the labels made for the values, keeps none when the labels are off, else every LabelInterval-th from
        /// the LabelOffset-th on; a tick whose label goes keeps no label.
        /// </summary>
        internal void UpdateShownLabels()
        {
            int interval = Math.Max(1, this.LabelInterval);
            List<AxisLabelModel> shown = new List<AxisLabelModel>();
            for (int i = 0; i < this.labels.Count; i++)
            {
                if (this.ShowLabels && i >= this.LabelOffset && (i - this.LabelOffset) % interval == 0)
                {
                    shown.Add(this.labels[i]);
                }
            }

            this.labels.Clear();
            this.labels.AddRange(shown);
            foreach (AxisTickModel tick in this.ticks)
            {
                if (tick.associatedLabel != null && !shown.Contains(tick.associatedLabel))
                {
                    tick.associatedLabel = null;
                }
            }
        }

        internal double GetTickLength(AxisTickModel tick)
        {
            return this.MajorTickLength;
        }

        internal AxisLabelModel GetBottomOrLeftLabel()
        {
            return this.labels.Count > 0 ? this.labels[0] : null;
        }

        internal AxisLabelModel GetTopOrRightLabel()
        {
            return this.labels.Count > 0 ? this.labels[this.labels.Count - 1] : null;
        }

        /// <summary>
        /// The labels at the asked ends of the axis: the first (bottom or left) and the last (top or right).
        /// </summary>
        internal IEnumerable<AxisLabelModel> GetLastLabels(bool first, bool last)
        {
            AxisLabelModel label;
            if (first && (label = this.GetBottomOrLeftLabel()) != null)
            {
                yield return label;
            }

            if (last && (label = this.GetTopOrRightLabel()) != null && (!first || this.labels.Count > 1))
            {
                yield return label;
            }
        }
    }

    /// <summary>
    /// Lays out an axis of one direction: places its ticks and labels, measures it and hides what falls outside the plot area.
    /// </summary>
    internal abstract class AxisModelLayoutStrategy
    {
        internal AxisModel owner;
        internal double maxLabelHeight;
        internal double maxLabelWidth;

        internal abstract AxisLastLabelVisibility DefaultLastLabelVisibility { get; }

        internal abstract double GetZoom();

        internal abstract void ApplyLayoutRounding();

        internal abstract void UpdateTicksVisibility(RadRect clipRect);

        internal abstract void Arrange(RadRect availableRect);

        internal abstract void ArrangeTicks(RadRect availableRect);

        internal abstract ValueRange<decimal> GetVisibleRange();

        internal abstract void UpdateLastLabelsVisibility();

        internal abstract RadThickness GetDesiredMargin(RadSize availableSize);

        internal abstract RadSize GetDesiredSize(RadSize availableSize);

        protected abstract void ArrangeLabelMultiline(AxisLabelModel label, RadRect rect);

        protected abstract void ArrangeLabelNone(AxisLabelModel label, RadRect rect);
    }

    /// <summary>
    /// The range and the ticks of a numeric axis, by the rules of the 3D chart's numeric axis: the data range widened
    /// to round steps (1, 2, 5 times a power of ten, about seven ticks), a tick and a label at each step.
    /// </summary>
    internal abstract partial class NumericalAxisModel
    {
        internal static readonly double[] stepBasis = new double[] { 1, 2, 5 };

        internal ValueRange<double> actualRange;

        private double majorStep;
        private double actualMajorStep;
        private int desiredTickCount = 7;

        /// <summary>
        /// Occurs when the step between the ticks changes.
        /// </summary>
        internal event EventHandler ActualMajorStepChanged;

        /// <summary>
        /// The step the user asks for; 0 (the default) lets the axis choose.
        /// </summary>
        internal double MajorStep
        {
            get
            {
                return this.majorStep;
            }
            set
            {
                this.majorStep = value;
            }
        }

        internal double ActualMajorStep
        {
            get
            {
                return this.actualMajorStep;
            }
        }

        /// <summary>
        /// The number at the place within the axis' range.
        /// </summary>
        internal override object GetValueAt(double normalizedPosition)
        {
            return this.actualRange.minimum + normalizedPosition * (this.actualRange.maximum - this.actualRange.minimum);
        }

        /// <summary>
        /// The place of a number within the axis' range (outside 0..1 when the number lies outside it).
        /// </summary>
        internal override double GetNormalizedPosition(object value)
        {
            double number;
            double length = this.actualRange.maximum - this.actualRange.minimum;
            if (!NumericConverter.TryConvertToDouble(value, out number) || length == 0)
            {
                return double.NaN;
            }

            return (number - this.actualRange.minimum) / length;
        }

        /// <summary>
        /// Takes the range of the values plotted on the axis: rounds it out to whole steps (counted from the tick
        /// origin of a linear axis, else from 0) and makes a tick and a label at each step.
        /// </summary>
        internal void Update(double minimum, double maximum)
        {
            if (maximum == minimum)
            {
                minimum -= 0.5;
                maximum += 0.5;
            }

            double step = this.majorStep > 0 ? this.majorStep : NormalizeStep((maximum - minimum) / (this.desiredTickCount - 1), 0, stepBasis);
            LinearAxisModel linearAxis = this as LinearAxisModel;
            double origin = linearAxis == null ? 0 : (double)linearAxis.TickOrigin.GetValueOrDefault();
            double rangeStart = origin + Math.Floor((minimum - origin) / step) * step;
            double rangeEnd = origin + Math.Ceiling((maximum - origin) / step) * step;
            this.actualRange = new ValueRange<double>(rangeStart, rangeEnd);

            if (step != this.actualMajorStep)
            {
                this.actualMajorStep = step;
                EventHandler handler = this.ActualMajorStepChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }

            this.ticks.Clear();
            this.labels.Clear();
            int count = (int)Math.Round((rangeEnd - rangeStart) / step);
            for (int i = 0; i <= count; i++)
            {
                double value = rangeStart + i * step;
                decimal normalized = (decimal)i / count;
                AxisTickModel tick = new AxisTickModel(value, normalized);
                AxisLabelModel label = new AxisLabelModel(value, normalized);
                tick.associatedLabel = label;
                this.ticks.Add(tick);
                this.labels.Add(label);
            }

            this.UpdateShownLabels();
        }
    }
}

namespace Telerik.Charting
{
    using System.Collections.Generic;

    /// <summary>
    /// An axis of categories: each distinct category, in the order met, gets an equal slot; ticks bound the slots and a
    /// label names every <see cref="MajorTickInterval"/>-th category (from the <see cref="AxisModel.MajorTickOffset"/>-th)
    /// at the middle of its slot.
    /// </summary>
    internal class CategoricalAxisModel : AxisModel, IAxisSupportsCombinedSeriesPlot
    {
        internal readonly List<object> categories = new List<object>();

        private int majorTickInterval = 1;

        public CategoricalAxisModel()
        {
            this.ActualPlotMode = AxisPlotMode.BetweenTicks;
        }

        internal int MajorTickInterval
        {
            get
            {
                return this.majorTickInterval;
            }
            set
            {
                this.majorTickInterval = value;
            }
        }

        /// <summary>
        /// The category whose slot holds the place; null outside the axis or when it has no categories.
        /// </summary>
        internal override object GetValueAt(double normalizedPosition)
        {
            int count = this.categories.Count;
            if (count == 0 || normalizedPosition < 0 || normalizedPosition > 1)
            {
                return null;
            }

            return this.categories[System.Math.Min(count - 1, (int)(normalizedPosition * count))];
        }

        /// <summary>
        /// The middle of the category's slot.
        /// </summary>
        internal override double GetNormalizedPosition(object value)
        {
            int index = this.categories.IndexOf(value);
            return index < 0 ? double.NaN : (index + 0.5) / this.categories.Count;
        }

        /// <summary>
        /// Takes the categories of the points plotted on the axis and makes its ticks and labels.
        /// </summary>
        internal virtual void Update(IEnumerable<object> dataCategories)
        {
            this.categories.Clear();
            foreach (object category in dataCategories)
            {
                if (category != null && !this.categories.Contains(category))
                {
                    this.categories.Add(category);
                }
            }

            this.ticks.Clear();
            this.labels.Clear();
            int count = this.categories.Count;
            if (count == 0)
            {
                return;
            }

            int interval = System.Math.Max(1, this.majorTickInterval);
            int offset = System.Math.Max(0, this.MajorTickOffset);
            for (int i = 0; i <= count; i++)
            {
                if ((i >= offset && (i - offset) % interval == 0) || i == count)
                {
                    this.ticks.Add(new AxisTickModel(i < count ? this.categories[i] : null, (decimal)i / count));
                }
            }

            for (int i = offset; i < count; i += interval)
            {
                this.labels.Add(new AxisLabelModel(this.categories[i], (i + 0.5m) / count));
            }

            this.UpdateShownLabels();
        }
    }

    /// <summary>
    /// An axis whose slots series of the same kind share (clustered or stacked), as categories do.
    /// </summary>
    internal interface IAxisSupportsCombinedSeriesPlot
    {
    }

    /// <summary>
    /// The categorical axis of a polar chart: its categories around the circle.
    /// </summary>
    internal class CategoricalRadialAxisModel : CategoricalAxisModel
    {
        /// <summary>
        /// The spoke of the category: its share of the circle, the first category at the start.
        /// </summary>
        internal override double GetNormalizedPosition(object value)
        {
            int index = this.categories.IndexOf(value);
            return index < 0 ? double.NaN : (double)index / this.categories.Count;
        }

        /// <summary>
        /// The category of the nearest spoke.
        /// </summary>
        internal override object GetValueAt(double normalizedPosition)
        {
            int count = this.categories.Count;
            if (count == 0 || normalizedPosition < 0 || normalizedPosition > 1)
            {
                return null;
            }

            return this.categories[(int)System.Math.Round(normalizedPosition * count) % count];
        }
    }
}
