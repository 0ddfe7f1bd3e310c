using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Telerik.Windows.Controls.Charting;

namespace Telerik.Windows.Controls.Charting
{
    /// <summary>
    /// The change of a chart model property: its key with the old and the new value.
    /// </summary>
    internal class RadPropertyEventArgs : EventArgs
    {
        public RadPropertyEventArgs(int key, object oldValue, object newValue)
        {
            this.Key = key;
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        public int Key { get; private set; }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }
    }
}

namespace Telerik.Charting
{
    /// <summary>
    /// What of the chart area a property change makes out of date.
    /// </summary>
    [Flags]
    internal enum ChartAreaInvalidateFlags
    {
        None = 0,
        InvalidateSeries = 1,
        InvalidateAxes = 2,
        All = InvalidateSeries | InvalidateAxes
    }

    /// <summary>
    /// The keys of the chart model properties: each name registered for a type gets a key of its own.
    /// </summary>
    internal static class PropertyKeys
    {
        private static readonly object sync = new object();
        private static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        private static readonly Dictionary<int, Type> owners = new Dictionary<int, Type>();
        private static readonly Dictionary<int, ChartAreaInvalidateFlags> flags = new Dictionary<int, ChartAreaInvalidateFlags>();

        internal static int Register(Type ownerType, string name, ChartAreaInvalidateFlags invalidateFlags = ChartAreaInvalidateFlags.None)
        {
            lock (sync)
            {
                int key = names.Count + 1;
                names.Add(key, name);
                owners.Add(key, ownerType);
                flags.Add(key, invalidateFlags);
                return key;
            }
        }

        /// <summary>
        /// The name of the key, when the key was registered for the type, a base type or an interface of it; else null.
        /// </summary>
        internal static string GetNameByKey(Type type, int key)
        {
            lock (sync)
            {
                Type owner;
                if (owners.TryGetValue(key, out owner) && owner.IsAssignableFrom(type))
                {
                    return names[key];
                }

                return null;
            }
        }

        /// <summary>
        /// The key of the name registered for the type, a base type or an interface of it; else -1.
        /// </summary>
        internal static int GetKeyByName(Type type, string name)
        {
            lock (sync)
            {
                foreach (KeyValuePair<int, string> pair in names)
                {
                    if (pair.Value == name && owners[pair.Key].IsAssignableFrom(type))
                    {
                        return pair.Key;
                    }
                }

                return -1;
            }
        }
    }

    /// <summary>
    /// A node of the chart model: holds its properties by key and reports their changes.
    /// </summary>
    public abstract class ChartNode : INotifyPropertyChanged
    {
        internal ChartElement parent;
        internal RadRect layoutSlot;
        internal RadSize desiredSize;
        internal bool isVisible = true;

        private readonly Dictionary<int, object> values = new Dictionary<int, object>();

        /// <summary>
        /// Occurs when a property of the node changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Places the node in the given slot, rounded to whole pixels when asked.
        /// </summary>
        internal RadRect Arrange(RadRect rect, bool shouldRoundLayout)
        {
            this.layoutSlot = shouldRoundLayout ? RadRect.Round(rect) : rect;
            return this.layoutSlot;
        }

        internal object GetValue(int key)
        {
            object value;
            this.values.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// The value of the key, when one of type T is set; else the given default.
        /// </summary>
        internal T GetTypedValue<T>(int key, T defaultValue)
        {
            object value = this.GetValue(key);
            return value is T ? (T)value : defaultValue;
        }

        internal void SetValue(int key, object value)
        {
            object oldValue = this.GetValue(key);
            if (object.Equals(oldValue, value) && this.values.ContainsKey(key))
            {
                return;
            }

            this.values[key] = value;
            this.OnPropertyChanged(new RadPropertyEventArgs(key, oldValue, value));
        }

        internal virtual void OnPropertyChanged(RadPropertyEventArgs e)
        {
            this.RaisePropertyChanged(null, e.Key);
        }

        /// <summary>
        /// Reports the change; with no name given, the name registered for the key is reported.
        /// </summary>
        internal void RaisePropertyChanged(string name, int key)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name ?? PropertyKeys.GetNameByKey(this.GetType(), key)));
            }
        }
    }

    /// <summary>
    /// A chart model node that owns other nodes.
    /// </summary>
    public abstract class ChartElement : ChartNode
    {
        /// <summary>
        /// The visual element that shows the element.
        /// </summary>
        internal IChartElementPresenter presenter;

        /// <summary>
        /// Nodes were added to or removed from a collection the element owns.
        /// </summary>
        internal virtual void OnChildrenChanged()
        {
        }
    }

    /// <summary>
    /// The nodes owned by a chart element: each added node gets the element as its parent.
    /// </summary>
    public class ElementCollection<T> : Collection<T> where T : ChartNode
    {
        private readonly ChartElement owner;

        internal ElementCollection(ChartElement owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (item != null)
            {
                item.parent = this.owner;
            }

            this.owner.OnChildrenChanged();
        }

        protected override void SetItem(int index, T item)
        {
            this.Detach(this[index]);
            base.SetItem(index, item);
            if (item != null)
            {
                item.parent = this.owner;
            }

            this.owner.OnChildrenChanged();
        }

        protected override void RemoveItem(int index)
        {
            this.Detach(this[index]);
            base.RemoveItem(index);
            this.owner.OnChildrenChanged();
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                this.Detach(item);
            }

            base.ClearItems();
            this.owner.OnChildrenChanged();
        }

        private void Detach(T item)
        {
            if (item != null && item.parent == this.owner)
            {
                item.parent = null;
            }
        }
    }

    /// <summary>
    /// The model of a series: its data points.
    /// </summary>
    public abstract partial class ChartSeriesModel : ChartElement, ISeriesModel
    {
        internal bool isDataBound;

        /// <summary>
        /// Occurs when points are added to or removed from the series.
        /// </summary>
        internal event EventHandler DataPointsModified;

        internal override void OnChildrenChanged()
        {
            EventHandler handler = this.DataPointsModified;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        internal abstract IDataPointCollection DataPointsInternal { get; }

        /// <summary>
        /// Lays out the points of the series within the rectangle given to the series.
        /// </summary>
        internal virtual void ArrangeDataPoints(RadRect rect)
        {
        }

        IDataPointCollection ISeriesModel.DataPoints
        {
            get
            {
                return this.DataPointsInternal;
            }
        }

        /// <summary>
        /// The place of the series among the series of its plot area; -1 while it has none.
        /// </summary>
        public int Index
        {
            get
            {
                ChartPlotAreaModel plotArea = this.parent as ChartPlotAreaModel;
                return plotArea == null ? -1 : plotArea.series.IndexOf(this);
            }
        }

        /// <summary>
        /// False when the series is hidden: its points then take no part in the layout.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }
            set
            {
                this.isVisible = value;
            }
        }

        /// <summary>
        /// The series control that shows the model.
        /// </summary>
        internal IChartSeries Presenter
        {
            get
            {
                return this.presenter as IChartSeries;
            }
        }

        /// <summary>
        /// The place of the series among the series of its plot area.
        /// </summary>
        internal int CollectionIndex
        {
            get
            {
                return this.Index;
            }
        }

        /// <summary>
        /// True when the points come from the series' data source.
        /// </summary>
        public bool IsDataBound
        {
            get
            {
                return this.isDataBound;
            }
            set
            {
                this.isDataBound = value;
            }
        }

        /// <summary>
        /// True while the points may be added or removed.
        /// </summary>
        public bool CanModifyDataPoints { get; set; }
    }

    /// <summary>
    /// The model of a series whose points are of type T.
    /// </summary>
    public abstract class ChartSeriesModel<T> : ChartSeriesModel where T : DataPoint
    {
        private readonly DataPointCollection<T> dataPoints;

        protected ChartSeriesModel()
        {
            this.dataPoints = new DataPointCollection<T>(this);
        }

        public DataPointCollection<T> DataPoints
        {
            get
            {
                return this.dataPoints;
            }
        }

        internal override IDataPointCollection DataPointsInternal
        {
            get
            {
                return this.dataPoints;
            }
        }
    }

    /// <summary>
    /// The model of a funnel series.
    /// </summary>
    public class FunnelSeriesModel : ChartSeriesModel<FunnelDataPoint>
    {
        /// <summary>
        /// The format of the points' default labels (their share of the total).
        /// </summary>
        internal string labelFormat = "p0";

        public FunnelSeriesModel(bool isDynamicSlope)
        {
            this.IsDynamicSlope = isDynamicSlope;
            this.NeckRatio = 0.3f;
            this.DynamicHeight = true;
        }

        public string LabelFormat
        {
            get { return this.labelFormat; }
            set { this.labelFormat = value; }
        }

        /// <summary>
        /// The width of the funnel's bottom as a part of its top (a straight funnel narrows to it).
        /// </summary>
        public float NeckRatio { get; set; }

        /// <summary>
        /// True when each segment is as high as its value's share of the total; else the segments are equally high.
        /// </summary>
        public bool DynamicHeight { get; set; }

        /// <summary>
        /// True when each segment's top is as wide as its value against the greatest value (its bottom as wide as the
        /// next segment's top, the last one's as the neck); else the funnel narrows evenly from its top to its neck.
        /// </summary>
        public bool IsDynamicSlope { get; set; }

        /// <summary>
        /// The gap in pixels between two segments.
        /// </summary>
        public int SegmentSpacing { get; set; }

        /// <summary>
        /// Each point with a value gets its share of the total and its segment: a trapezoid (top left, top right,
        /// bottom right, bottom left) centred across the rectangle, the segments one below the other.
        /// </summary>
        internal override void ArrangeDataPoints(RadRect rect)
        {
            List<FunnelDataPoint> points = new List<FunnelDataPoint>();
            double total = 0;
            double greatest = 0;
            foreach (FunnelDataPoint point in this.DataPoints)
            {
                point.normalizedValue = 0;
                point.points = new System.Windows.Point[0];
                if (point.isEmpty)
                {
                    continue;
                }

                double value = Math.Abs(point.Value.Value);
                points.Add(point);
                total += value;
                greatest = Math.Max(greatest, value);
            }

            if (points.Count == 0)
            {
                return;
            }

            double height = Math.Max(0, rect.Height - this.SegmentSpacing * (points.Count - 1));
            double neckWidth = rect.Width * this.NeckRatio;
            double centerX = rect.X + rect.Width / 2;
            double top = rect.Y;
            for (int i = 0; i < points.Count; i++)
            {
                FunnelDataPoint point = points[i];
                double value = Math.Abs(point.Value.Value);
                point.normalizedValue = total == 0 ? 0 : value / total;
                double segmentHeight = this.DynamicHeight && total != 0 ? height * point.normalizedValue : height / points.Count;

                double topWidth;
                double bottomWidth;
                if (this.IsDynamicSlope)
                {
                    topWidth = greatest == 0 ? rect.Width : rect.Width * value / greatest;
                    bottomWidth = i + 1 < points.Count
                        ? (greatest == 0 ? rect.Width : rect.Width * Math.Abs(points[i + 1].Value.Value) / greatest)
                        : neckWidth;
                }
                else
                {
                    // The sides run straight from the top's full width down to the neck.
                    topWidth = GetStraightWidth(rect, neckWidth, top);
                    bottomWidth = GetStraightWidth(rect, neckWidth, top + segmentHeight);
                }

                double bottom = top + segmentHeight;
                point.points = new[]
                {
                    new System.Windows.Point(centerX - topWidth / 2, top),
                    new System.Windows.Point(centerX + topWidth / 2, top),
                    new System.Windows.Point(centerX + bottomWidth / 2, bottom),
                    new System.Windows.Point(centerX - bottomWidth / 2, bottom)
                };
                point.Arrange(new RadRect(centerX - Math.Max(topWidth, bottomWidth) / 2, top, Math.Max(topWidth, bottomWidth), segmentHeight), false);
                top = bottom + this.SegmentSpacing;
            }
        }

        private static double GetStraightWidth(RadRect rect, double neckWidth, double y)
        {
            double share = rect.Height == 0 ? 0 : Math.Min(1, Math.Max(0, (y - rect.Y) / rect.Height));
            return rect.Width - (rect.Width - neckWidth) * share;
        }
    }

    /// <summary>
    /// A point with a bubble size.
    /// </summary>
    public interface IBubbleDataPoint
    {
        double? BubbleSize { get; set; }
    }

    /// <summary>
    /// Where a point lies on a categorical axis.
    /// </summary>
    internal class CategoricalAxisPlotInfo
    {
    }

    /// <summary>
    /// Where a point lies on a numerical axis.
    /// </summary>
    internal class NumericalAxisPlotInfo
    {
    }
}
