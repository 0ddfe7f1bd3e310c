/*
 * Provides geometry helpers and supporting types for a 3D Cartesian chart model. RadMath3D is
 * stateless math: distances, degree and radian conversion, linear interpolation, triangle and
 * rectangle tests, and screen angles. Chart3DMessageDispatcher sends one named
 * Chart3DDispatcherMessage to the chart's three axes, then each series, then the grid.
 * TrackableCollection and DataPoint3DCollection raise CollectionModifiedEventArgs after each
 * insert, remove, replace or clear. DataPoint3DCollection also holds a PropertyChanged
 * subscription on each point it contains and relays those changes through its own event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Telerik.Charting
{
    internal static class RadMath3D
    {
        /// <summary>
        /// Multiplying degrees by this ratio gives radians, and dividing radians by it gives
        /// degrees, so 180 maps to Math.PI and Math.PI maps back to 180.
        /// </summary>
        internal const double PiTo180Ratio = Math.PI / 180;

        /// <summary>
        /// Computes the distance between two points.
        /// </summary>
        internal static double ComputeDistance(RadPoint3D p1, RadPoint3D p2)
        {
            return RadMath3D.ComputeDistance(p1.X, p1.Y, p1.Z, p2.X, p2.Y, p2.Z);
        }

        /// <summary>
        /// Computes the distance between two points.
        /// </summary>
        internal static double ComputeDistance(double p1X, double p1Y, double p1Z, double p2X, double p2Y, double p2Z)
        {
            // Squared differences per axis. For example, (0,0,0) to (1,2,2) gives 1 + 4 + 4 = 9,
            // so the distance is 3.
            double deltaX = ((p2X - p1X) * (p2X - p1X));
            double deltaY = ((p2Y - p1Y) * (p2Y - p1Y));
            double deltaZ = ((p2Z - p1Z) * (p2Z - p1Z));

            return Math.Sqrt(deltaX + deltaY + deltaZ);
        }

        internal static double FromDegreesToRadians(double angleInDegrees)
        {
            return (angleInDegrees * RadMath3D.PiTo180Ratio);
        }

        internal static double FromRadiansToDegrees(double angleInRadians)
        {
            return angleInRadians / RadMath3D.PiTo180Ratio;
        }

        internal static bool IsPointInTriangle(RadPoint point, RadPoint p0, RadPoint p1, RadPoint p2)
        {
            return IsPointInTriangle(point.X, point.Y, p0.X, p0.Y, p1.X, p1.Y, p2.X, p2.Y);
        }

        /// <summary>
        /// Barycentric sign test. c1 and c2 are the point's weights for p1 and p2, each scaled by
        /// A, which is twice the triangle's signed area. A zero-area triangle makes A zero, so the
        /// final test cannot pass and the result is false.
        /// </summary>
        internal static bool IsPointInTriangle(double pointX, double pointY, double p0X, double p0Y, double p1X, double p1Y, double p2X, double p2Y)
        {
            double c1 = (p0Y * p2X - p0X * p2Y) + (p2Y - p0Y) * pointX + (p0X - p2X) * pointY;
            double c2 = (p0X * p1Y - p0Y * p1X) + (p0Y - p1Y) * pointX + (p1X - p0X) * pointY;

            // If the two weights have different signs, the point is outside whatever the winding.
            // A zero weight counts as non-negative here.
            if ((c1 < 0) != (c2 < 0))
                return false;

            // A is positive when p0, p1, p2 run counterclockwise with Y pointing up. For example,
            // (0,0), (1,0), (0,1) gives A = 1.
            double A = (-p1Y * p2X + p0Y * (p2X - p1X) + p0X * (p1Y - p2Y) + p1X * p2Y);

            // Negating all three values makes the remaining comparisons independent of the winding
            // order of the vertices.
            if (A < 0.0)
            {
                c1 = -c1;
                c2 = -c2;
                A = -A;
            }

            // For the triangle (0,0), (1,0), (0,1) and the point (0.25,0.25), c1 = c2 = 0.25 and
            // their sum 0.5 <= 1, so the result is true. The strict > 0 rejects points on edges
            // p0-p1 and p0-p2, while <= accepts points on edge p1-p2.
            return (c1 > 0) && (c2 > 0) && ((c1 + c2) <= A);
        }

        /// <summary>
        /// Linear interpolation: 0 yields point1, 1 yields point2, and other values extrapolate.
        /// For example, (0,0), (10,4) and 0.25 gives (2.5,1).
        /// </summary>
        internal static RadPoint GetPoint(RadPoint point1, RadPoint point2, double relativePosition)
        {
            double deltaX = (point2.X - point1.X) * relativePosition;
            double deltaY = (point2.Y - point1.Y) * relativePosition;

            return new RadPoint(point1.X + deltaX, point1.Y + deltaY);
        }

        internal static RadPoint3D GetPoint(RadPoint3D point1, RadPoint3D point2, double relativePosition)
        {
            double deltaX = (point2.X - point1.X) * relativePosition;
            double deltaY = (point2.Y - point1.Y) * relativePosition;
            double deltaZ = (point2.Z - point1.Z) * relativePosition;

            RadPoint3D result = new RadPoint3D(point1.X + deltaX, point1.Y + deltaY, point1.Z + deltaZ);

            return result;
        }

        /// <summary>
        /// Computes the angle between a line defined by orign and point and the horizontal line lying at origin.  
        /// </summary>
        internal static double GetScreenAngleInDegrees(RadPoint origin, RadPoint point)
        {
            // Screen Y grows downward, so it is negated to measure the angle counterclockwise as
            // seen. With origin (0,0), the point (0,-10) gives 90 and (0,10) gives 270.
            double deltaY = -(point.Y - origin.Y);
            double deltaX = (point.X - origin.X);

            double radians = Math.Atan2(deltaY, deltaX);

            double result = RadMath3D.FromRadiansToDegrees(radians);

            // Atan2 yields degrees in (-180,180]. Adding 360 to negative results maps the range to
            // [0,360).
            if (result < 0)
            {
                result += 360;
            }

            return result;
        }

        internal static bool IntersectsWith(RadRect rect1, RadRect rect2)
        {
            // Comparisons are inclusive, so rectangles that only touch along an edge or at a
            // corner count as intersecting. This relies on Right >= X and Bottom >= Y for both
            // rectangles.
            return rect2.X <= rect1.Right &&
                   rect2.Right >= rect1.X &&
                   rect2.Y <= rect1.Bottom &&
                   rect2.Bottom >= rect1.Y;
        }

        /// <summary>
        /// Converts polar to Cartesian: x is the radius and angle is in degrees from the X axis,
        /// and the result is (x·cos, x·sin). The tempY variable holds the cosine term. For example,
        /// x = 2 at 90 degrees gives roughly (0,2).
        /// </summary>
        internal static RadPoint Rotate(double x, double angle)
        {
            double angleInRadians = RadMath3D.FromDegreesToRadians(angle);
            double sin = Math.Sin(angleInRadians);
            double cos = Math.Cos(angleInRadians);
            double tempX = x * sin;
            double tempY = x * cos;

            RadPoint result = new RadPoint(tempY, tempX);

            return result;
        }

        internal static double ComputeDistance(RadPoint point1, RadPoint point2)
        {
            // Arguments go in the order x1, x2, y1, y2, unlike the coordinate order of the 3D
            // overload above.
            return RadMath.GetPointDistance(point1.X, point2.X, point1.Y, point2.Y);
        }

        internal static double ComputeDistanceFromPointToLine(RadPoint point, RadLine line)
        {
            // A zero-length line has no direction, so the method returns the distance to its
            // single point. This also avoids dividing by a zero length below.
            if (line.X1 == line.X2 && line.Y1 == line.Y2)
            {
                return RadMath.GetPointDistance(point.X, line.X1, point.Y, line.Y1);
            }

            // The absolute cross product divided by the line length gives the perpendicular
            // distance to the infinite line through both ends, not clamped to the segment. For
            // example, the line (0,0)-(2,0) and the point (1,3) give |2·(0-3) - (0-1)·0| / 2 = 3.
            double result = Math.Abs((line.X2 - line.X1) * (line.Y1 - point.Y) - (line.X1 - point.X) * (line.Y2 - line.Y1)) / Math.Sqrt(Pow2(line.X2 - line.X1) + Pow2(line.Y2 - line.Y1));

            return result;
        }

        internal static bool IsValidSize(double value)
        {
            // NaN fails both comparisons, so it is rejected. Zero, negatives, double.MaxValue and
            // positive infinity are rejected as well.
            bool result = value > 0 && value < double.MaxValue;

            return result;
        }

        internal static bool IsValidLocation(RadPoint3D point3D)
        {
            return LinearAxisModel.IsValidDouble(point3D.X) && LinearAxisModel.IsValidDouble(point3D.Y) && LinearAxisModel.IsValidDouble(point3D.Z);
        }

        internal static double Pow2(double value)
        {
            return value * value;
        }
    }

    /// <summary>
    /// Pairs a message name with an optional payload. The one-argument constructor leaves
    /// MessageArgs null.
    /// </summary>
    internal class Chart3DDispatcherMessage
    {
        internal Chart3DDispatcherMessage(string message) : this(message, null)
        {
        }

        internal Chart3DDispatcherMessage(string message, object messageArgs)
        {
            this.Message = message;
            this.MessageArgs = messageArgs;
        }

        internal string Message { get; private set; }
        internal object MessageArgs { get; private set; }
    }

    internal class PlaneEdgesTuple
    {
        internal PlaneEdgesTuple(PlotAreaEdge3D edge1, PlotAreaEdge3D edge2)
        {
            this.Edge1 = edge1;
            this.Edge2 = edge2;
        }

        internal PlotAreaEdge3D Edge1 { get; private set; }
        internal PlotAreaEdge3D Edge2 { get; private set; }
    }

    internal class GridUpdateContext3D
    {
        /// <summary>
        /// Stores the arguments as given, so the list references are shared with the caller.
        /// GridLinesType is derived from axisType rather than passed in.
        /// </summary>
        internal GridUpdateContext3D(ChartAxis3DModel axis, Axis3DType axisType, PlaneType3D planeType, CartesianChart3DGridLinesVisibility gridLinesVisibility, CartesianChart3DGridLinesVisibility stripLinesVisibility, List<double> axisTickPositions, PlotArea3D plotArea, List<GridLine3D> gridLines, List<StripLine3D> stripLines)
        {
            this.Axis = axis;
            this.AxisType = axisType;
            this.GridLinesVisibility = gridLinesVisibility;
            this.StripLinesVisibility = stripLinesVisibility;
            this.PlaneType = planeType;
            this.GridLinesType = FromAxisType(this.AxisType);
            this.PlotArea = plotArea;
            this.AxisTickPositions = axisTickPositions;
            this.GridLines = gridLines;
            this.StripLines = stripLines;
        }

        internal ChartAxis3DModel Axis { get; private set; }
        internal Axis3DType AxisType { get; private set; }
        internal PlotArea3D PlotArea { get; private set; }

        internal PlaneType3D PlaneType { get; private set; }
        internal CartesianChart3DGridLinesVisibility GridLinesVisibility { get; private set; }
        internal CartesianChart3DGridLinesVisibility StripLinesVisibility { get; private set; }
        internal CartesianChart3DGridLinesVisibility GridLinesType { get; private set; }

        internal List<double> AxisTickPositions { get; private set; }
        internal List<GridLine3D> GridLines { get; private set; }
        internal List<StripLine3D> StripLines { get; private set; }

        /// <summary>
        /// Any axis type other than X or Y maps to Z.
        /// </summary>
        private static CartesianChart3DGridLinesVisibility FromAxisType(Axis3DType axisType)
        {
            switch(axisType)
            {
                case Axis3DType.X:
                    return CartesianChart3DGridLinesVisibility.X;

                case Axis3DType.Y:
                    return CartesianChart3DGridLinesVisibility.Y;

                default:
                    return CartesianChart3DGridLinesVisibility.Z;
            }
        }
    }
    

    /// <summary>
    /// Manages dispatching of messages between the Series and Axes objects.
    /// </summary>
    internal class Chart3DMessageDispatcher
    {
        internal const string AxisChangedMessage = "AxisChanged";
        internal const string AxisRangeChangedMessage = "AxisRangeChanged";
        internal const string AxisPlotModeChangedMessage = "AxisPlotModeChangedMessage";
        internal const string DataPointsModifiedMessage = "DataPointsModified";
        internal const string DataPointPropertyChangedMessage = "DataPointPropertyChanged";
        internal const string PlotAreaSizeChangedMessage = "PlotAreaSizeChanged";

        CartesianChart3DModel chart;

        internal Chart3DMessageDispatcher(CartesianChart3DModel chart3D)
        {
            this.chart = chart3D;
        }

        internal void DispatchMessage(Chart3DDispatcherMessage message)
        {
            // The receiver list is rebuilt on every call, so it reflects the chart's current axes,
            // series and grid. Delivery order is X, Y and Z axes, then the series in collection
            // order, then the grid.
            List<IChart3DModelPart> receivers = new List<IChart3DModelPart>();

            receivers.Add(this.chart.XAxis);
            receivers.Add(this.chart.YAxis);
            receivers.Add(this.chart.ZAxis);

            foreach (CartesianSeries3DModel item in this.chart.series)
            {
                receivers.Add(item);
            }

            receivers.Add(this.chart.Grid);

            foreach (var r in receivers)
            {
                // A missing axis or grid, or a null series entry, is skipped rather than sent the
                // message.
                if (r != null)
                {
                    r.ReceiveDispatcherMessage(message);
                }
            }
        }
    }

    internal class AxisPlotModeChangedArgs
    {
        internal AxisPlotModeChangedArgs(AxisPlotMode oldPlotMode, AxisPlotMode newPlotMode, Axis3DType axisType)
        {
            this.OldPlotMode = oldPlotMode;
            this.NewPlotMode = newPlotMode;
            this.AxisType = axisType;
        }

        internal AxisPlotMode OldPlotMode { get; private set; }
        internal AxisPlotMode NewPlotMode { get; private set; }
        internal Axis3DType AxisType { get; private set; }
    }

    internal class CollectionModifiedEventArgs : EventArgs
    {
        internal CollectionModifiedEventArgs(CollectionModifiedAction action, object oldItem, object newItem, IList clearedItems)
        {
            this.Action = action;
            this.OldItem = oldItem;
            this.NewItem = newItem;
            this.ClearedItems = clearedItems;
        }

        internal CollectionModifiedAction Action { get; private set; }
        internal object OldItem { get; private set; }
        internal object NewItem { get; private set; }
        internal IList ClearedItems { get; private set; }
    }

    /// <summary>
    /// Each override changes the base collection first and then raises CollectionModified, so
    /// handlers see the new contents.
    /// </summary>
    internal class TrackableCollection<T> : Collection<T>, ITrackableCollection
    {
        public event EventHandler<CollectionModifiedEventArgs> CollectionModified;

        #region Collection<T> methods overrides

        protected override void ClearItems()
        {
            // The snapshot is taken before clearing so that ClearedItems can report what was
            // removed. The event fires even when the collection was already empty.
            List<T> oldItems = new List<T>(this);

            base.ClearItems();

            OnCollectionChanged(new CollectionModifiedEventArgs(CollectionModifiedAction.ClearItems, null, null, oldItems));
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);

            OnCollectionChanged(new CollectionModifiedEventArgs(CollectionModifiedAction.InsertItem, null, item, null));
        }

        protected override void RemoveItem(int index)
        {
            // The item is read before removal so that the event can report it as OldItem.
            T item = this[index];

            base.RemoveItem(index);

            OnCollectionChanged(new CollectionModifiedEventArgs(CollectionModifiedAction.RemoveItem, item, null, null));
        }

        protected override void SetItem(int index, T item)
        {
            T oldItem = this[index];

            base.SetItem(index, item);

            OnCollectionChanged(new CollectionModifiedEventArgs(CollectionModifiedAction.ReplaceItem, oldItem, item, null));
        }

        #endregion

        #region Private methods

        private void OnCollectionChanged(CollectionModifiedEventArgs args)
        {
            if (this.CollectionModified != null)
            {
                this.CollectionModified(this, args);
            }
        }

        #endregion
    }

    /// <summary>
    /// Stores items as T but also exposes them as IList&lt;DataPoint3D&gt; and IDataPointCollection
    /// by casting. Passing a DataPoint3D or IDataPoint that is not a T through those interfaces
    /// throws InvalidCastException.
    /// </summary>
    public class DataPoint3DCollection<T> : Collection<T>, IList<DataPoint3D>, IDataPointCollection, ITrackableCollection where T : DataPoint3D
    {
        #region Public interface implementations

        #region IList members

        DataPoint3D IList<DataPoint3D>.this[int index]
        {
            get
            {
                return (DataPoint3D)this[index];
            }
            set
            {
                this[index] = (T)value;
            }
        }

        int IList<DataPoint3D>.IndexOf(DataPoint3D item)
        {
            return base.IndexOf((T)item);
        }

        void IList<DataPoint3D>.Insert(int index, DataPoint3D item)
        {
            // base.Insert still routes through the overridden InsertItem, so the new point gets
            // its PropertyChanged subscription and the event is raised.
            base.Insert(index, (T)item);
        }

        void IList<DataPoint3D>.RemoveAt(int index)
        {
            // this.RemoveAt resolves to the public Collection<T>.RemoveAt, not back to this
            // explicit member, and it calls the RemoveItem override below.
            this.RemoveAt(index);
        }

        #endregion

        #region ICollection members

        int ICollection<DataPoint3D>.Count
        {
            get { return this.Count; }
        }

        bool ICollection<DataPoint3D>.IsReadOnly
        {
            get { return false; }
        }

        void ICollection<DataPoint3D>.Add(DataPoint3D item)
        {
            base.Add((T)item);
        }

        void ICollection<DataPoint3D>.Clear()
        {
            this.Clear();
        }

        bool ICollection<DataPoint3D>.Contains(DataPoint3D item)
        {
            return base.Contains((T)item);
        }

        void ICollection<DataPoint3D>.CopyTo(DataPoint3D[] array, int arrayIndex)
        {
            // Copies in index order starting at arrayIndex. An array too short for Count items
            // throws IndexOutOfRangeException partway through.
            for (int i = 0; i < this.Count; i++)
            {
                array[arrayIndex + i] = this[i];
            }
        }

        bool ICollection<DataPoint3D>.Remove(DataPoint3D item)
        {
            return base.Remove((T)item);
        }

        #endregion

        #endregion

        #region Internal event/event handler

        internal event EventHandler<PropertyChangedEventArgs> DataPointPropertyChanged;

        #endregion

        #region IDataPointCollection implementation members

        event EventHandler<PropertyChangedEventArgs> IDataPointCollection.DataPointPropertyChanged
        {
            add
            {
                this.DataPointPropertyChanged += value;
            }

            remove
            {
                this.DataPointPropertyChanged -= value;
            }
        }

        int IDataPointCollection.Count
        {
            get { return this.Count; }
        }

        IDataPoint IDataPointCollection.this[int index]
        {
            get
            {
                return (IDataPoint)this[index];
            }

            set
            {
                this[index] = (T)value;
            }
        }

        void IDataPointCollection.Add(IDataPoint dataPoint)
        {
            base.Add((T)dataPoint);
        }

        void IDataPointCollection.Clear()
        {
            this.Clear();
        }

        void IDataPointCollection.Insert(int index, IDataPoint dataPoint)
        {
            base.Insert(index, (T)dataPoint);
        }

        void IDataPointCollection.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }

        #endregion

        #region IEnumerable<> implementation

        IEnumerator<IDataPoint> System.Collections.Generic.IEnumerable<IDataPoint>.GetEnumerator()
        {
            foreach (var p in this)
            {
                yield return p;
            }
        }

        IEnumerator<DataPoint3D> System.Collections.Generic.IEnumerable<DataPoint3D>.GetEnumerator()
        {
            foreach (var p in this)
            {
                yield return p;
            }
        }

        IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            foreach (var p in this)
            {
                yield return p;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Relays a point's change with the collection as the sender and the original arguments.
        /// Handlers therefore cannot tell from the sender which point changed.
        /// </summary>
        private void DataPoint_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.DataPointPropertyChanged != null)
            {
                this.DataPointPropertyChanged(this, e);
            }
        }

        #endregion

        #region ITrackableCollection members 

        ///<exclude/>
        private event EventHandler<CollectionModifiedEventArgs> CollectionModifiedEvent;

        event EventHandler<CollectionModifiedEventArgs> ITrackableCollection.CollectionModified
        {
            add
            {
                this.CollectionModifiedEvent += value;
            }

            remove
            {
                this.CollectionModifiedEvent -= value;
            }
        }

        #endregion

        #region Collection<T> methods overrides

        protected override void ClearItems()
        {
            // Clearing an empty collection returns early, so no ClearItems event is raised in that
            // case.
            if (this.Count == 0)
            {
                return;
            }

            // Each point is unsubscribed before it is dropped, so a cleared point no longer
            // reports changes through this collection.
            foreach (T point in this)
            {
                point.PropertyChanged -= this.DataPoint_PropertyChanged;
            }

            List<T> oldItems = new List<T>(this);

            base.ClearItems();

            this.OnCollectionChanged(new CollectionModifiedEventArgs(CollectionModifiedAction.ClearItems, null, null, oldItems));
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);

            // Subscribes once per insertion, so a point inserted twice holds two subscriptions.
            // Each removal takes off one of them, which keeps the counts balanced.
            item.PropertyChanged += this.DataPoint_PropertyChanged;

            this.OnCollectionChanged(new CollectionModifiedEventArgs(CollectionModifiedAction.InsertItem, null, item, null));
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];

            // Unsubscribes before removal, mirroring the subscription made in InsertItem.
            item.PropertyChanged -= this.DataPoint_PropertyChanged;

            base.RemoveItem(index);

            this.OnCollectionChanged(new CollectionModifiedEventArgs(CollectionModifiedAction.RemoveItem, item, null, null));
        }

        protected override void SetItem(int index, T item)
        {
            T oldItem = this[index];

            // Both checks guard against null slots. SetItem accepts a null item and skips the
            // subscription for it.
            if (oldItem != null)
            {
                oldItem.PropertyChanged -= this.DataPoint_PropertyChanged;
            }

            base.SetItem(index, item);

            if (item != null)
            {
                item.PropertyChanged += this.DataPoint_PropertyChanged;
            }

            this.OnCollectionChanged(new CollectionModifiedEventArgs(CollectionModifiedAction.ReplaceItem, oldItem, item, null));
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Raises the private event that backs ITrackableCollection.CollectionModified, only when a
        /// handler is attached.
        /// </summary>
        private void OnCollectionChanged(CollectionModifiedEventArgs args)
        {
            if (this.CollectionModifiedEvent != null)
            {
                this.CollectionModifiedEvent(this, args);
            }
        }

        #endregion
    }
}
