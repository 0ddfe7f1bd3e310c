using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls.Sparklines;

namespace Telerik.Windows.Controls.Sparklines
{
    /// <summary>
    /// The smallest and largest value of the points along one axis.
    /// </summary>
    public struct DataRange
    {
        public DataRange(double minimum, double maximum)
            : this()
        {
            this.Minimum = minimum;
            this.Maximum = maximum;
        }

        public double Minimum { get; set; }

        public double Maximum { get; set; }

        /// <summary>
        /// The place of a value within the range, from 0 at the minimum to 1 at the maximum;
        /// a range of one value puts it in the middle.
        /// </summary>
        public double ScaleToRange(double value)
        {
            double span = this.Maximum - this.Minimum;
            if (span == 0)
            {
                return 0.5;
            }

            return (value - this.Minimum) / span;
        }
    }

    /// <summary>
    /// A value of a sparkline: its X and Y values, its index along X and the ranges it is scaled in.
    /// </summary>
    public class SparkDataPoint
    {
        private object xValue;
        private object yValue;
        private int xIndex;
        private DataRange xRange;
        private DataRange yRange;

        public object XValue
        {
            get { return this.xValue; }
            set { this.xValue = value; this.OnDataValueChanged(); }
        }

        public object YValue
        {
            get { return this.yValue; }
            set { this.yValue = value; this.OnDataValueChanged(); }
        }

        public int XIndex
        {
            get { return this.xIndex; }
            set { this.xIndex = value; this.OnXIndexChanged(); }
        }

        public DataRange XRange
        {
            get { return this.xRange; }
            set { this.xRange = value; this.OnDataRangeChanged(); }
        }

        public DataRange YRange
        {
            get { return this.yRange; }
            set { this.yRange = value; this.OnDataRangeChanged(); }
        }

        internal virtual void OnXIndexChanged()
        {
        }

        protected virtual void OnDataRangeChanged()
        {
        }

        protected virtual void OnDataValueChanged()
        {
        }
    }

    /// <summary>
    /// A spark data point shown by an indicator of its own.
    /// </summary>
    public class VisualDataPoint : SparkDataPoint
    {
    }

    /// <summary>
    /// A spark data point of a <see cref="RadWinLossSparkline"/>.
    /// </summary>
    public class SparklineWinLossDataPoint : VisualDataPoint
    {
    }

    public interface IDataPointsCollectionView<out T> : IEnumerable<T>
        where T : SparkDataPoint
    {
        DataRange XRange { get; }

        DataRange YRange { get; }
    }

    /// <summary>
    /// The data points of a source: a number gives the Y value at its index, which is also its X value.
    /// Every point gets the X and Y ranges of all the values.
    /// </summary>
    public class DataPointsCollectionView<T> : IDataPointsCollectionView<T>
        where T : SparkDataPoint, new()
    {
        private readonly List<T> points = new List<T>();

        public DataPointsCollectionView(IEnumerable source)
        {
            if (source != null)
            {
                int index = 0;
                foreach (object item in source)
                {
                    var point = new T();
                    point.XValue = (double)index;
                    point.YValue = item == null ? null : (object)Convert.ToDouble(item, System.Globalization.CultureInfo.InvariantCulture);
                    point.XIndex = index++;
                    this.points.Add(point);
                }
            }

            var ys = this.points.Where(p => p.YValue != null).Select(p => (double)p.YValue).ToList();
            this.XRange = new DataRange(0, Math.Max(0, this.points.Count - 1));
            this.YRange = ys.Count == 0 ? new DataRange() : new DataRange(ys.Min(), ys.Max());
            foreach (var point in this.points)
            {
                point.XRange = this.XRange;
                point.YRange = this.YRange;
            }
        }

        public DataRange XRange { get; private set; }

        public DataRange YRange { get; private set; }

        public IEnumerator<T> GetEnumerator()
        {
            return this.points.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>
    /// An items control whose realized containers can be listed.
    /// </summary>
    public interface IVirtualizingFastItemsControl
    {
        IEnumerable VisibleContainers { get; }
    }

    /// <summary>
    /// The items control of a sparkline's template that holds the point indicators.
    /// </summary>
    public class IndicatorsContainer : ItemsControl, IVirtualizingFastItemsControl
    {
        public IEnumerable VisibleContainers
        {
            get
            {
                return this.Items.Cast<object>().Select(item => this.ItemContainerGenerator.ContainerFromItem(item)).Where(container => container != null).ToList();
            }
        }
    }

    /// <summary>
    /// An indicators container whose items are <typeparamref name="TItem"/> in a <typeparamref name="TPanel"/>.
    /// </summary>
    public class IndicatorsContainerBase<TItem, TPanel> : IndicatorsContainer
        where TItem : FrameworkElement, new()
        where TPanel : Panel
    {
        internal TPanel HostPanel
        {
            get { return FindPanel(this); }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TItem;
        }

        private static TPanel FindPanel(DependencyObject parent)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var panel = child as TPanel ?? FindPanel(child);
                if (panel != null)
                {
                    return panel;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// The indicators container of a column sparkline.
    /// </summary>
    public class ColumnsContainer : IndicatorsContainer
    {
    }

    /// <summary>
    /// The indicator of one data point.
    /// </summary>
    public class SparklineItemBase : Control
    {
    }

    internal static class SparklineDependencyObjectExtensions
    {
        /// <summary>
        /// The nearest visual ancestor that is a <typeparamref name="T"/>, or null.
        /// </summary>
        internal static T GetParentOfType<T>(DependencyObject element)
            where T : class
        {
            var parent = element == null ? null : VisualTreeHelper.GetParent(element);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            return parent as T;
        }
    }

    internal static class SparklineExtensions
    {
        /// <summary>
        /// The band between the normal range's bottom and top in pixels of a sparkline of the given size,
        /// Y growing downwards; a bound that is NaN stands at the edge of the Y range.
        /// </summary>
        internal static Rect CalculateNormalRect(ISupportsNormalRange sparkline, Size size, DataRange yRange)
        {
            double top = double.IsNaN(sparkline.NormalRangeTop) ? yRange.Maximum : sparkline.NormalRangeTop;
            double bottom = double.IsNaN(sparkline.NormalRangeBottom) ? yRange.Minimum : sparkline.NormalRangeBottom;
            double topY = size.Height - size.Height * yRange.ScaleToRange(top);
            double bottomY = size.Height - size.Height * yRange.ScaleToRange(bottom);
            return new Rect(new Point(0, topY), new Point(size.Width, bottomY));
        }
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A sparkline with a normal range band between two values.
    /// </summary>
    public interface ISupportsNormalRange
    {
        double NormalRangeTop { get; }

        double NormalRangeBottom { get; }
    }

    /// <summary>
    /// A sparkline that draws each of its data points as an item of its indicators container.
    /// </summary>
    public class RadItemDrawnSparklineBase : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(RadItemDrawnSparklineBase), new PropertyMetadata(null, OnItemsSourceChanged));

        private double zoomFactor = 1;
        private double visibleXRangeOrigin;

        public RadItemDrawnSparklineBase()
        {
            this.SizeChanged += this.OnSizeChanged;
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)this.GetValue(ItemsSourceProperty); }
            set { this.SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// How many times the points are spread wider than the control.
        /// </summary>
        public double ZoomFactor
        {
            get { return this.zoomFactor; }
            set { this.zoomFactor = value; this.UpdateItemsPanelsZoomSettings(); }
        }

        /// <summary>
        /// The first visible X, relative from 0 to 1.
        /// </summary>
        public double VisibleXRangeOrigin
        {
            get { return this.visibleXRangeOrigin; }
            set { this.visibleXRangeOrigin = value; this.UpdateItemsPanelsZoomSettings(); }
        }

        public DataRange XRange
        {
            get { return this.DataPoints == null ? new DataRange() : this.DataPoints.XRange; }
        }

        public DataRange YRange
        {
            get { return this.DataPoints == null ? new DataRange() : this.DataPoints.YRange; }
        }

        internal IndicatorsContainer IndicatorsContainer { get; private set; }

        internal IDataPointsCollectionView<SparkDataPoint> DataPoints { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.IndicatorsContainer = this.GetTemplateChild("PART_IndicatorsContainer") as IndicatorsContainer;
            this.OnDataChanged();
            this.UpdateItemsPanelsZoomSettings();
        }

        internal virtual IDataPointsCollectionView<SparkDataPoint> GenerateDataPointsView(IEnumerable newSource)
        {
            return new DataPointsCollectionView<VisualDataPoint>(newSource);
        }

        internal virtual void UpdateItemsPanelsZoomSettings()
        {
            if (this.IndicatorsContainer != null)
            {
                this.IndicatorsContainer.InvalidateArrange();
            }
        }

        /// <summary>
        /// Gives the data points to the indicators container.
        /// </summary>
        protected virtual void OnDataChanged()
        {
            if (this.IndicatorsContainer != null)
            {
                this.IndicatorsContainer.ItemsSource = this.DataPoints;
            }
        }

        protected virtual void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sparkline = (RadItemDrawnSparklineBase)d;
            sparkline.DataPoints = sparkline.GenerateDataPointsView((IEnumerable)e.NewValue);
            sparkline.OnDataChanged();
        }
    }

    /// <summary>
    /// A sparkline of columns that stand on the zero line.
    /// </summary>
    public class RadColumnSparkline : RadItemDrawnSparklineBase
    {
        public static readonly DependencyProperty ShowNegativePointIndicatorsProperty =
            DependencyProperty.Register("ShowNegativePointIndicators", typeof(bool), typeof(RadColumnSparkline), new PropertyMetadata(false));

        public bool ShowNegativePointIndicators
        {
            get { return (bool)this.GetValue(ShowNegativePointIndicatorsProperty); }
            set { this.SetValue(ShowNegativePointIndicatorsProperty, value); }
        }

        /// <summary>
        /// The Y in pixels of the zero line.
        /// </summary>
        public double ZeroYPosition { get; protected set; }

        protected override void OnDataChanged()
        {
            base.OnDataChanged();
            this.CalculateYPosition();
        }

        protected override void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            base.OnSizeChanged(sender, e);
            this.CalculateYPosition();
        }

        /// <summary>
        /// Puts the zero line where 0 falls within the Y range, kept inside the control.
        /// </summary>
        protected virtual void CalculateYPosition()
        {
            double relative = Math.Max(0, Math.Min(1, this.YRange.ScaleToRange(0)));
            this.ZeroYPosition = this.ActualHeight - this.ActualHeight * relative;
        }
    }
}
