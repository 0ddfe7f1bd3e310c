/*
 * Draws a trackball over a cartesian chart: a polyline through the data points nearest the
 * pointer, an info box listing them, and optional per-series markers at those points. Mouse events
 * on the adorner canvas and touch events on the chart all set Position. Its coerce callback raises
 * PositionChanging, and its change callback copies the stored value into location and calls
 * UpdateUI. UpdateUI hides everything when the pointer is outside the plot area or no data points
 * are found. Otherwise it calls PrepareVisuals once per showing, then UpdateVisuals, which filters
 * the data context in place before the info box, line and markers read it. The other dependency
 * properties only copy their values into cache fields that the getters and drawing code read.
 */
namespace Telerik.Windows.Controls.ChartView
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using Telerik.Charting;
    using Telerik.Windows.Input.Touch;
    using TouchEventArgs = System.Windows.Input.TouchEventArgs;

    /// <summary>
    /// Represents Chart TrackBallBehavior.
    /// </summary>
    public class ChartTrackBallBehavior : ChartBehavior
    {
        /// <summary>
        /// Identifies the <see cref="SnapMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SnapModeProperty = DependencyProperty.Register(
            "SnapMode",
            typeof(TrackBallSnapMode),
            typeof(ChartTrackBallBehavior),
            new PropertyMetadata(TrackBallSnapMode.ClosestPoint, ChartTrackBallBehavior.OnSnapModeChanged));

        /// <summary>
        /// Identifies the <see cref="ShowTrackInfo"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowTrackInfoProperty = DependencyProperty.Register(
            "ShowTrackInfo",
            typeof(bool),
            typeof(ChartTrackBallBehavior),
            new PropertyMetadata(true, ChartTrackBallBehavior.OnShowTrackInfoChanged));

        /// <summary>
        /// Identifies the <see cref="ShowIntersectionPoints"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowIntersectionPointsProperty = DependencyProperty.Register(
            "ShowIntersectionPoints",
            typeof(bool),
            typeof(ChartTrackBallBehavior),
            new PropertyMetadata(false, ChartTrackBallBehavior.OnShowIntersectionPointsChanged));

        /// <summary>
        /// Identifies the <see cref="Position"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PositionProperty = DependencyPropertyExtensions.Register(
            "Position",
            typeof(Point),
            typeof(ChartTrackBallBehavior),
            new PropertyMetadata(new Point(double.NaN, double.NaN), ChartTrackBallBehavior.OnPositionChanged, ChartTrackBallBehavior.CoercePosition));

        /// <summary>
        /// Set on the info control in the constructor, so it draws above adorner siblings that keep
        /// the default z-index of 0.
        /// </summary>
        internal const int TrackInfoControlZIndex = 1;
        /// <summary>
        /// Limit used by CoerceLinePoints: every line point coordinate is clamped to the range
        /// -15000 to 15000, so a point at X = 20000 becomes 15000.
        /// </summary>
        private const int MaxPointCoordinate = 15000;
        /// <summary>
        /// Mirrors ShowIntersectionPointsProperty and is written only by
        /// OnShowIntersectionPointsChanged; its default of false matches the property metadata.
        /// </summary>
        private bool showIntersectionPointsCache;
        /// <summary>
        /// True from PrepareVisuals until HideVisuals. It makes PrepareVisuals restyle and
        /// subscribe only once per showing, and lets UpdateUI skip HideVisuals when the pointer
        /// leaves the plot area while nothing is shown.
        /// </summary>
        private bool showingVisuals;
        /// <summary>
        /// The list last reported through TrackInfoUpdated. UpdateTrackInfo compares each new
        /// context against it and raises the event only when the set of data points changes. It
        /// holds the context's own list, not a copy.
        /// </summary>
        private List<DataPointInfo> previousDataPointInfos;
        /// <summary>
        /// Set by a touch lift. The next mouse move on the adorner canvas clears it and is
        /// otherwise ignored, so that move does not set Position and bring back the visuals just
        /// hidden.
        /// </summary>
        private bool touchHandled;
        
        /// <summary>
        /// Backing value of Position, holding the coerced value stored by OnPositionChanged; NaN,
        /// NaN means the pointer is outside the chart.
        /// </summary>
        private Point location;
        /// <summary>
        /// Created once in the constructor and added to the adorner canvas in
        /// OnChartTemplateChanged; UpdateLine rebuilds its points on every update.
        /// </summary>
        private Polyline line;
        private TrackBallInfoControl trackInfoControl;
        /// <summary>
        /// Marker presenters reused by index. GetIntersectionPointPresenter grows the list on
        /// demand; entries are never removed from it, only collapsed.
        /// </summary>
        private List<ContentPresenter> intersectionPoints;

        /// <summary>
        /// Touch handlers go on the chart element itself rather than on the adorner canvas;
        /// AttachAdornerContainerEvents calls this together with the mouse subscriptions.
        /// </summary>
        private void AttachTouchHandlers()
        {
            TouchManager.AddTouchDownEventHandler(this.chart, this.OnTouchDown, false);
            TouchManager.AddTouchMoveEventHandler(this.chart, this.OnTouchMove, false);
            TouchManager.AddTouchUpEventHandler(this.chart, this.OnTouchUp, false);
        }

        /// <summary>
        /// Counterpart of AttachTouchHandlers, called from DetachAdornerContainerEvents so touch
        /// and mouse subscriptions are added and removed together.
        /// </summary>
        private void DetachTouchHandlers()
        {
            TouchManager.RemoveTouchDownEventHandler(this.chart, this.OnTouchDown);
            TouchManager.RemoveTouchMoveEventHandler(this.chart, this.OnTouchMove);
            TouchManager.RemoveTouchUpEventHandler(this.chart, this.OnTouchUp);
        }

        /// <summary>
        /// Converts the touch to chart-relative coordinates, forwards it to the internal overload
        /// and marks the event handled.
        /// </summary>
        private void OnTouchDown(object sender, TouchEventArgs args)
        {
            var touchPoint = args.GetTouchPoint(this.chart);
            this.OnTouchDown(touchPoint.Position);
            args.Handled = true;
        }

        private void OnTouchMove(object sender, TouchEventArgs args)
        {
            var touchPoint = args.GetTouchPoint(this.chart);
            this.OnTouchMove(touchPoint.Position);
            args.Handled = true;
        }

        /// <summary>
        /// A touch lift has no position to report; it only hides the visuals and arms the one-shot
        /// mouse-move skip.
        /// </summary>
        private void OnTouchUp(object sender, TouchEventArgs args)
        {
            this.OnTouchUp();
            args.Handled = true;
        }

        /// <summary>
        /// Default true matches ShowTrackInfoProperty's metadata. PrepareVisuals and
        /// UpdateTrackInfo read this field to decide whether to touch the info control at all.
        /// </summary>
        private bool showTrackInfoCache = true;
        /// <summary>
        /// Default matches SnapModeProperty's metadata; UpdateLine branches on this field, while
        /// UpdateDataContext goes through the SnapMode getter, which returns the same field.
        /// </summary>
        private TrackBallSnapMode snapModeCache = TrackBallSnapMode.ClosestPoint;

        /// <summary>
        /// Initializes a new instance of the ChartTrackBallBehavior class.
        /// </summary>
        public ChartTrackBallBehavior()
        {
            // All visuals exist before any chart is attached. The info control starts collapsed
            // until PrepareVisuals shows it, and location starts as NaN, NaN, the same as
            // Position's default.
            this.line = new Polyline();
            this.trackInfoControl = new TrackBallInfoControl { Visibility = Visibility.Collapsed };
            Panel.SetZIndex(this.trackInfoControl, ChartTrackBallBehavior.TrackInfoControlZIndex);
            this.intersectionPoints = new List<ContentPresenter>(4);
            this.previousDataPointInfos = new List<DataPointInfo>();
            this.location = new Point(double.NaN, double.NaN);
        }

        /// <summary>
        /// Raised when track info changes.
        /// </summary>
        public event EventHandler<TrackBallInfoEventArgs> TrackInfoUpdated;

        /// <summary>
        /// Raised when the mouse (touch) location changes (both X and Y values) and the <see cref="Position"/> value is about to be updated.
        /// </summary>
        public event EventHandler<TrackBallPositionChangingEventArgs> PositionChanging;

        #region Properties

        /// <summary>
        /// Gets or sets the ShowTrackInfo property.
        /// Defines if track info box should be shown when mouse moves over the plot area.
        /// The default value is true.
        /// </summary>
        public bool ShowTrackInfo
        {
            // Returns the field kept in step by OnShowTrackInfoChanged instead of calling GetValue
            // on every read.
            get
            {
                return this.showTrackInfoCache;
            }
            set
            {
                this.SetValue(ChartTrackBallBehavior.ShowTrackInfoProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the ShowIntersectionPoints property.
        /// Defines if intersection points should be shown.
        /// If <see cref="SnapMode"/> is AllClosePoints, intersection points will be drawn for the closest data points
        /// (if there are data points close to each other, not only one).
        /// Otherwise the intersection points for the closest data point depending on the
        /// <see cref="TrackBallSnapMode"/> will be drawn.
        /// The default value is false.
        /// </summary>
        public bool ShowIntersectionPoints
        {
            get
            {
                return this.showIntersectionPointsCache;
            }
            set
            {
                this.SetValue(ChartTrackBallBehavior.ShowIntersectionPointsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the SnapMode property.
        /// Defines how the TrackBall should snap to data points.
        /// The default value is ClosestPoint.
        /// </summary>
        public TrackBallSnapMode SnapMode
        {
            // Returns the cache written by OnSnapModeChanged. A new value takes effect only on the
            // next UpdateUI, because the change callback does not redraw.
            get
            {
                return this.snapModeCache;
            }
            set
            {
                this.SetValue(ChartTrackBallBehavior.SnapModeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Position property.
        /// Represents the coordinates (screen) of the mouse (touch). If the mouse (touch) is outside the plot area, both X and Y are NaN.
        /// </summary>
        public Point Position
        {
            // Returns location, which holds the coerced value, so it reflects any replacement made
            // by a PositionChanging handler.
            get
            {
                return this.location;
            }
            set
            {
                this.SetValue(ChartTrackBallBehavior.PositionProperty, value);
            }
        }

        #endregion

        internal Polyline Line
        {
            get
            {
                return this.line;
            }
        }

        internal TrackBallInfoControl InfoControl
        {
            get
            {
                return this.trackInfoControl;
            }
        }

        internal List<ContentPresenter> IntersectionPoints
        {
            get
            {
                return this.intersectionPoints;
            }
        }

        /// <summary>
        /// True only for a RadCartesianChart whose area has a secondary axis implementing
        /// IAxisSupportsCombinedSeriesPlot. The line direction, the point sort order and the
        /// info-box placement all switch on it. Any other chart type yields false.
        /// </summary>
        internal bool IsChartHorizontal
        {
            get
            {
                RadCartesianChart cartesianChart = this.chart as RadCartesianChart;
                if (cartesianChart == null)
                {
                    return false;
                }

                return (cartesianChart.chartArea as CartesianChartAreaModel).SecondAxes.Any(item => item is IAxisSupportsCombinedSeriesPlot);
            }
        }

        /// <summary>
        /// Setting Position runs CoercePosition, then OnPositionChanged, which stores location and
        /// redraws.
        /// </summary>
        internal void OnTouchDown(Point position)
        {
            this.Position = position;
        }

        internal void OnTouchMove(Point position)
        {
            this.Position = position;
        }

        /// <summary>
        /// Position is left at the last touch point; only the visuals are hidden.
        /// </summary>
        internal void OnTouchUp()
        {
            this.HideVisuals();
            this.touchHandled = true;
        }

        /// <summary>
        /// Redraws for the current location whenever the base behaviour asks for a UI update, even
        /// when the pointer has not moved.
        /// </summary>
        internal override void UpdateUICore()
        {
            base.UpdateUICore();
            this.UpdateUI();
        }

        /// <summary>
        /// Handles the change of chart template.
        /// </summary>
        /// <param name="oldAdornerContainer">The previous adorner container.</param>
        /// <param name="adornerContainer">The new adorner container.</param>
        protected override void OnChartTemplateChanged(Canvas oldAdornerContainer, Canvas adornerContainer)
        {
            // Each visual is added only if the new canvas does not already hold it.
            // DisconnectIfChildOfAnotherCanvas detaches it from its previous canvas first, since a
            // WPF element can have only one visual parent.
            if (adornerContainer != null)
            {
                if (!adornerContainer.Children.Contains(this.line))
                {
                    adornerContainer.Children.Add(this.line.DisconnectIfChildOfAnotherCanvas());
                }

                if (!adornerContainer.Children.Contains(this.trackInfoControl))
                {
                    adornerContainer.Children.Add(this.trackInfoControl.DisconnectIfChildOfAnotherCanvas());
                }

                foreach (ContentPresenter intersectionPoint in this.intersectionPoints)
                {
                    if (!adornerContainer.Children.Contains(intersectionPoint))
                    {
                        adornerContainer.Children.Add(intersectionPoint.DisconnectIfChildOfAnotherCanvas());
                    }
                }
            }

            // Event handlers move from the old canvas to the new one; both calls return at once
            // for a null canvas, so a template with no adorner container leaves no mouse or touch
            // subscriptions.
            this.DetachAdornerContainerEvents(oldAdornerContainer);
            this.AttachAdornerContainerEvents(adornerContainer);
        }

        /// <summary>
        /// Provides handling for the OnAttached method.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            // PrepareVisuals reapplies the same style each time the visuals are shown, so a later
            // style change on the chart is also picked up.
            this.line.Style = this.chart.TrackBallLineStyle;
        }

        /// <summary>
        /// Provides handling for the OnDetached method.
        /// </summary>
        protected override void OnDetached()
        {
            base.OnDetached();

            // With no adorner container, none of the visuals were ever added, so there is nothing
            // to remove.
            if (this.AdornerContainer == null)
            {
                return;
            }

            if (this.AdornerContainer.Children.Contains(this.line))
            {
                this.AdornerContainer.Children.Remove(this.line);
            }

            if (this.AdornerContainer.Children.Contains(this.trackInfoControl))
            {
                // Unhooked before removal so the detached info control stops repositioning itself
                // on layout passes.
                this.trackInfoControl.LayoutUpdated -= this.OnTrackInfoControlLayoutUpdated;
                this.AdornerContainer.Children.Remove(this.trackInfoControl);
            }

            foreach (ContentPresenter intersectionPoint in this.intersectionPoints)
            {
                this.AdornerContainer.Children.Remove(intersectionPoint);
            }

            // Removes the mouse handlers and the chart touch handlers together.
            this.DetachAdornerContainerEvents(this.AdornerContainer);
        }

        /// <summary>
        /// Creates a new instance of the ChartTrackBallBehavior class.
        /// </summary>
        /// <returns>A new instance of the ChartTrackBallBehavior class.</returns>
        protected override Freezable CreateInstanceCore()
        {
            // Required by Freezable for cloning. The new instance builds its own line, info
            // control and marker list in its constructor, so no visuals are shared with the
            // original.
            return new ChartTrackBallBehavior();
        }

        private static void OnSnapModeChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            var behavior = target as ChartTrackBallBehavior;
            // Only the cache changes; nothing is redrawn until the next Position change or UI
            // update.
            behavior.snapModeCache = (TrackBallSnapMode)args.NewValue;
        }

        private static void OnShowTrackInfoChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            var behavior = target as ChartTrackBallBehavior;
            behavior.showTrackInfoCache = (bool)args.NewValue;
        }

        /// <summary>
        /// Runs before every change to Position, including the NaN, NaN set on mouse leave. It
        /// raises PositionChanging with the current Position and the proposed value, and whatever
        /// NewPosition holds after the handlers run is the value stored. With no handlers, the
        /// proposed value passes through unchanged.
        /// </summary>
        private static object CoercePosition(DependencyObject target, object value)
        {
            var trackBallBehavior = (ChartTrackBallBehavior)target;
            var handler = trackBallBehavior.PositionChanging;
            var eventArgs = new TrackBallPositionChangingEventArgs(trackBallBehavior.Position, (Point)value);
            if (handler != null)
            {
                handler(trackBallBehavior, eventArgs);
            }
            return eventArgs.NewPosition;
        }

        private static void OnPositionChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            var trackBallBehavior = (ChartTrackBallBehavior)target;
            // GetValue returns the coerced effective value, so location never holds a value that a
            // PositionChanging handler replaced.
            trackBallBehavior.location = (Point)trackBallBehavior.GetValue(PositionProperty);
            trackBallBehavior.UpdateUI();
        }

        private static void OnShowIntersectionPointsChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            var behavior = target as ChartTrackBallBehavior;
            behavior.showIntersectionPointsCache = (bool)args.NewValue;
        }

        /// <summary>
        /// Order-insensitive comparison of two lists by their DataPoint objects. Counts must match
        /// first, then every DataPoint in list2 must appear in the hash set built from list1; for
        /// example, [A, B] against [B, A] is true, and [A, B] against [A] is false at the count
        /// check.
        /// </summary>
        private static bool ContainSameDataPoints(List<DataPointInfo> list1, List<DataPointInfo> list2)
        {
            if (list1.Count != list2.Count)
            {
                return false;
            }

            HashSet<DataPoint> list1DataPoints = new HashSet<DataPoint>();
            foreach (DataPointInfo dataPointInfo in list1)
            {
                list1DataPoints.Add(dataPointInfo.DataPoint);
            }

            foreach (DataPointInfo dataPointInfo in list2)
            {
                if (!list1DataPoints.Contains(dataPointInfo.DataPoint))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets a dictionary that stores the cartesian series as key and the data point info as value.
        /// </summary>
        /// <param name="presenterToDPInfos">A dictionary that stores the data point presenter as key and the data point info as value.</param>
        /// <returns>A dictionary that stores the cartesian series as key and the data point info as value.</returns>
        private static Dictionary<CartesianSeries, List<DataPointInfo>> GetCartesianSeriesToDataPointInfos(Dictionary<IChartElementPresenter, List<DataPointInfo>> presenterToDPInfos)
        {
            // Keeps only presenters that are CartesianSeries, mapping each one to the same list
            // object built by GetPresenterToDataPointInfos.
            Dictionary<CartesianSeries, List<DataPointInfo>> cartesianSeriesToDPInfos = new Dictionary<CartesianSeries, List<DataPointInfo>>();
            foreach (IChartElementPresenter presenter in presenterToDPInfos.Keys)
            {
                CartesianSeries series = presenter as CartesianSeries;
                if (series != null && !cartesianSeriesToDPInfos.ContainsKey(series))
                {
                    cartesianSeriesToDPInfos[series] = presenterToDPInfos[series];
                }
            }

            return cartesianSeriesToDPInfos;
        }

        /// <summary>
        /// Gets the category axis from a given series.
        /// </summary>
        /// <param name="series">The series from which to get the categorical axis.</param>
        /// <returns>The category axis from a given series or null if no categorical axis is found.</returns>
        private static CartesianAxis GetCategoricalAxisFromSeries(CartesianSeries series)
        {
            // Checks the horizontal axis before the vertical one, and a categorical axis before a
            // DateTimeContinuousAxis on each side; the first match wins, and null means the series
            // has no such axis.
            CartesianAxis axis;
            axis = series.HorizontalAxis as CategoricalAxis;
            if (axis != null)
            {
                return axis;
            }

            axis = series.HorizontalAxis as DateTimeContinuousAxis;
            if (axis != null)
            {
                return axis;
            }

            axis = series.VerticalAxis as CategoricalAxis;
            if (axis != null)
            {
                return axis;
            }

            axis = series.VerticalAxis as DateTimeContinuousAxis;
            return axis;
        }

        /// <summary>
        /// Gets a list of data point infos that should be removed for a given axis.
        /// </summary>
        /// <param name="axis">The axis whose data point infos should be removed.</param>
        /// <param name="categoricalAxisToCartesianSeries">A dictionary that stores the categorical axis as key and a list of CartesianSeries as a value.</param>
        /// <param name="cartesianSeriesToDataPointInfos">A dictionary that stores the cartesian series as key and the data point info as a value.</param>
        /// <returns>A list of data point infos that should be removed for the given axis.</returns>
        private static List<DataPointInfo> GetDataPointInfosThatShouldBeRemoved(CartesianAxis axis, 
            Dictionary<CartesianAxis, List<CartesianSeries>> categoricalAxisToCartesianSeries, 
            Dictionary<CartesianSeries, List<DataPointInfo>> cartesianSeriesToDataPointInfos)
        {
            // Two passes over every series on the axis. The first finds the category of the info
            // with the smallest DistanceToTouchLocation; a strict less-than keeps the first one
            // seen on ties. The second collects every info whose category is not object.Equals to
            // it. For example, S1 has Jan at distance 3 and Feb at 5, and S2 has Feb at 2: Feb is
            // selected and only S1's Jan is returned. Every point must derive from
            // CategoricalDataPointBase or the cast throws.
            List<DataPointInfo> dataPointInfos = new List<DataPointInfo>();

            double minDistance = double.PositiveInfinity;
            object selectedCategory = null;

            foreach (CartesianSeries series in categoricalAxisToCartesianSeries[axis])
            {
                foreach (DataPointInfo dpInfo in cartesianSeriesToDataPointInfos[series])
                {
                    if (dpInfo.DistanceToTouchLocation < minDistance)
                    {
                        CategoricalDataPointBase dataPoint = (CategoricalDataPointBase)dpInfo.DataPoint;
                        selectedCategory = dataPoint.Category;
                        minDistance = dpInfo.DistanceToTouchLocation;
                    }
                }
            }

            foreach (CartesianSeries series in categoricalAxisToCartesianSeries[axis])
            {
                foreach (DataPointInfo dpInfo in cartesianSeriesToDataPointInfos[series])
                {
                    CategoricalDataPointBase dataPoint = (CategoricalDataPointBase)dpInfo.DataPoint;
                    if (!object.Equals(selectedCategory, dataPoint.Category))
                    {
                        dataPointInfos.Add(dpInfo);
                    }
                }
            }

            return dataPointInfos;
        }

        private static Dictionary<IChartElementPresenter, List<DataPointInfo>> GetPresenterToDataPointInfos(List<DataPointInfo> dataPointInfos)
        {
            // Groups infos by the presenter of their data point, keeping input order within each
            // group. Infos with no presenter are left out of the grouping, so the category filter
            // never removes them.
            Dictionary<IChartElementPresenter, List<DataPointInfo>> presenterToDPInfos = new Dictionary<IChartElementPresenter, List<DataPointInfo>>();
            foreach (DataPointInfo dataPointInfo in dataPointInfos)
            {
                IChartElementPresenter presenter = dataPointInfo.DataPoint.Presenter;
                if (presenter != null)
                {
                    if (!presenterToDPInfos.ContainsKey(presenter))
                    {
                        presenterToDPInfos[presenter] = new List<DataPointInfo>();
                    }

                    presenterToDPInfos[presenter].Add(dataPointInfo);
                }
            }

            return presenterToDPInfos;
        }

        private void HideVisuals()
        {
            // Clearing the points also makes UpdateTrackBallLocation return early until the line
            // is rebuilt.
            this.showingVisuals = false;
            this.line.Visibility = Visibility.Collapsed;
            this.line.Points.Clear();
            this.trackInfoControl.LayoutUpdated -= this.OnTrackInfoControlLayoutUpdated;
            this.trackInfoControl.Visibility = Visibility.Collapsed;
            // A context with an empty info list but the same closest point is passed to
            // UpdateTrackInfo. If infos were shown before, TrackInfoUpdated fires with an empty
            // list and the info control collapses; if not, UpdateTrackInfo returns at once.
            ChartDataContext context = this.chart.GetDataContext(this.location);
            context = new ChartDataContext(new List<DataPointInfo>(), context.ClosestDataPoint);
            this.UpdateTrackInfo(context);

            foreach (ContentPresenter intersectionPoint in this.intersectionPoints)
            {
                intersectionPoint.Visibility = Visibility.Collapsed;
            }
        }

        private void PrepareVisuals()
        {
            // Runs only on the first update after visuals were hidden, so restyling and the
            // LayoutUpdated subscription are not repeated on every pointer move.
            if (this.showingVisuals)
            {
                return;
            }

            this.showingVisuals = true;
            this.line.Visibility = Visibility.Visible;
            this.line.Style = this.chart.TrackBallLineStyle;

            // With the info box disabled, the line is shown but the control stays collapsed and no
            // layout handler is attached.
            if (!this.showTrackInfoCache)
            {
                return;
            }

            // Each layout pass of the info control calls UpdateTrackBallLocation, so the box
            // re-centres when its size changes with new content.
            this.trackInfoControl.LayoutUpdated += this.OnTrackInfoControlLayoutUpdated;
            this.trackInfoControl.Visibility = Visibility.Visible;
            var style = this.chart.TrackBallInfoStyle;
            if (style != null)
            {
                this.trackInfoControl.Style = style;
            }

            // Forces an immediate measure and arrange so ActualWidth and ActualHeight are valid
            // before the box is first positioned.
            this.trackInfoControl.UpdateLayout();
        }

        private void UpdateVisuals(ChartDataContext context)
        {
            // UpdateDataContext runs first because it removes infos from context.DataPointInfos in
            // place, and the info box, line and markers all read that filtered list.
            this.UpdateDataContext(context);
            this.UpdateTrackInfo(context);
            this.UpdateLine(context);
            this.UpdateIntersectionPoints(context);
        }

        private void UpdateDataContext(ChartDataContext context)
        {
            // Filtering applies only in ClosestPoint mode; AllClosePoints keeps every info the
            // chart returned.
            if (this.SnapMode != TrackBallSnapMode.ClosestPoint || context.DataPointInfos.Count == 0)
            {
                return;
            }

            double minDistance = context.DataPointInfos.Min(item => item.DistanceToTouchLocation);

            // Keeps only infos that RadMath.AreClose, with a tolerance of 1, judges equal to the
            // minimum distance, so several series at nearly the same distance all stay. It walks
            // backwards so RemoveAt does not shift indices not yet visited.
            for (int i = context.DataPointInfos.Count - 1; i >= 0; i--)
            {
                DataPointInfo dpInfo = context.DataPointInfos[i];
                if (!RadMath.AreClose(dpInfo.DistanceToTouchLocation, minDistance, 1d))
                {
                    context.DataPointInfos.RemoveAt(i);
                }
            }

            // The survivors are then reduced, on each category axis, to those sharing the category
            // of the nearest point.
            this.FilterDataPointsByClosestCategoryPerAxis(context.DataPointInfos);
        }

        private void UpdateTrackInfo(ChartDataContext context)
        {
            // Nothing was shown and nothing is to be shown, so no event is raised.
            if (this.previousDataPointInfos.Count == 0 && context.DataPointInfos.Count == 0)
            {
                return;
            }

            bool sameCollectionsOfDataPoints = ChartTrackBallBehavior.ContainSameDataPoints(this.previousDataPointInfos, context.DataPointInfos);
            // Same data points as last time: no event is raised and the control keeps its content;
            // only the box position follows the line.
            if (sameCollectionsOfDataPoints)
            {
                if (this.showTrackInfoCache)
                {
                    this.UpdateTrackBallLocation();
                }

                return;
            }

            this.previousDataPointInfos = context.DataPointInfos;

            // The event fires whenever the data points change, even when ShowTrackInfo is false;
            // only the control update depends on that flag.
            TrackBallInfoEventArgs args = new TrackBallInfoEventArgs(context);
            if (this.TrackInfoUpdated != null)
            {
                this.TrackInfoUpdated(this, args);
            }

            if (this.showTrackInfoCache)
            {
                // An empty list, such as the one HideVisuals passes, collapses the box after its
                // content is updated.
                trackInfoControl.Visibility = context.DataPointInfos.Count == 0 ? Visibility.Collapsed : Visibility.Visible;
                trackInfoControl.Update(args);
            }
        }

        private void UpdateLine(ChartDataContext context)
        {
            // With no infos the line is left with no points, which HideVisuals relies on as well.
            this.line.Points.Clear();
            if (context.DataPointInfos.Count == 0)
            {
                return;
            }

            //// add the offset because the data context is based on panOffset, and the Points should start from (0, panOffset)
            Point panOffset = this.chart.panOffsetCache;

            // AllClosePoints threads the line through every remaining center in sorted order.
            // ClosestPoint uses only the closest point. Any other mode adds no data points, so the
            // line runs straight through the pointer location.
            if (this.snapModeCache == TrackBallSnapMode.AllClosePoints)
            {
                var sortedPoints = this.GetSortedDataPointInfos(context);
                foreach (Point center in sortedPoints)
                {
                    this.line.Points.Add(center);
                }
            }
            else if (this.snapModeCache == TrackBallSnapMode.ClosestPoint && context.ClosestDataPoint != null)
            {
                Point center = context.ClosestDataPoint.DataPoint.Center();
                center.X += panOffset.X;
                center.Y += panOffset.Y;
                this.line.Points.Add(center);
            }

            // Endpoints at the plot-area edges make the line span the whole plot. For example, in
            // a vertical chart with a plot slot from Y 10 to 310 and one center at (120, 80), the
            // points become (120, 10), (120, 80), (120, 310).
            this.GetTopAndBottomPoints(out Point topPoint, out Point bottomPoint);
            this.line.Points.Insert(0, topPoint);
            this.line.Points.Insert(this.line.Points.Count, bottomPoint);

            this.CoerceLinePoints();
            this.ClipLine();
        }

        /// <summary>
        /// Clips the polyline to the plot-area slot so any part lying outside it, after panning or
        /// clamping, is not drawn.
        /// </summary>
        private void ClipLine()
        {
            var activeWindow = this.chart.chartArea.plotArea.layoutSlot;
            var clip = new RectangleGeometry();
            clip.Rect = new Rect(activeWindow.X, activeWindow.Y, activeWindow.Width, activeWindow.Height);

            this.line.Clip = clip;
        }

        /// <summary>
        /// Point is a struct, so the clamped copy must be written back through the indexer;
        /// changing the local alone would leave the line unchanged.
        /// </summary>
        private void CoerceLinePoints()
        {
            for (int i = 0; i < this.line.Points.Count; i++)
            {
                var point = this.line.Points[i];

                point.Y = Math.Max(point.Y, -MaxPointCoordinate);
                point.Y = Math.Min(point.Y, MaxPointCoordinate);

                point.X = Math.Max(point.X, -MaxPointCoordinate);
                point.X = Math.Min(point.X, MaxPointCoordinate);

                this.line.Points[i] = point;
            }
        }

        /// <summary>
        /// Yields the pan-shifted centers, not the infos. A horizontal chart sorts by descending X
        /// so the first point is the rightmost, matching the top endpoint at the plot's right edge;
        /// otherwise it sorts by ascending Y so the first point is the topmost. OrderBy is deferred
        /// and is enumerated once, in UpdateLine.
        /// </summary>
        private IOrderedEnumerable<Point> GetSortedDataPointInfos(ChartDataContext context)
        {
            //// add the offset because the data context is based on panOffset, and the Points should start from (0, panOffset)
            Point panOffset = this.chart.panOffsetCache;

            Point[] points = new Point[context.DataPointInfos.Count];
            int i = 0;
            foreach (var dataPointInfo in context.DataPointInfos)
            {
                var center = dataPointInfo.DataPoint.Center();
                center.X += panOffset.X;
                center.Y += panOffset.Y;
                points[i++] = center;
            }

            IOrderedEnumerable<Point> sortedEnumerable;
            if (this.IsChartHorizontal)
            {
                sortedEnumerable = points.OrderBy(point => -point.X);
            }
            else
            {
                sortedEnumerable = points.OrderBy(point => point.Y);
            }

            return sortedEnumerable;
        }

        /// <summary>
        /// In a horizontal chart the top endpoint lies on the plot's right edge and the bottom on
        /// its left edge, both at the Y of the nearest line point. In a vertical chart they lie on
        /// the top and bottom edges at the X of the first and last points. With no line points yet,
        /// the pointer location supplies that coordinate.
        /// </summary>
        private void GetTopAndBottomPoints(out Point topPoint, out Point bottomPoint)
        {
            var activeRegion = this.chart.chartArea.plotArea.layoutSlot;

            if (this.line.Points.Count > 0)
            {
                if (IsChartHorizontal)
                {
                    topPoint = new Point(activeRegion.Right, this.line.Points[0].Y);
                    bottomPoint = new Point(activeRegion.X, this.line.Points[this.line.Points.Count - 1].Y);
                }
                else
                {
                    topPoint = new Point(this.line.Points[0].X, activeRegion.Y);
                    bottomPoint = new Point(this.line.Points[this.line.Points.Count - 1].X, activeRegion.Bottom);
                }
            }
            else
            {
                if (IsChartHorizontal)
                {
                    topPoint = new Point(activeRegion.Right, this.location.Y);
                    bottomPoint = new Point(activeRegion.X, this.location.Y);
                }
                else
                {
                    topPoint = new Point(this.location.X, activeRegion.Y);
                    bottomPoint = new Point(this.location.X, activeRegion.Bottom);
                }
            }
        }

        private void UpdateIntersectionPoints(ChartDataContext context)
        {
            // When markers are disabled the method returns before touching any presenter.
            if (!this.showIntersectionPointsCache)
            {
                return;
            }

            int index = 0;
            foreach (var dpInfo in context.DataPointInfos)
            {
                // Only series with a TrackBallTemplate get a marker, and index counts only those,
                // so presenters are filled from the start of the list in order.
                var template = dpInfo.Series.TrackBallTemplate;
                if (template != null)
                {
                    ContentPresenter presenter = this.GetIntersectionPointPresenter(index);
                    presenter.Visibility = Visibility.Visible;
                    var existingDpInfo = presenter.Content as DataPointInfo;
                    // Content is replaced only when DataPointInfo.AreEqual reports a different
                    // info, so an unchanged marker keeps its existing content.
                    if (!DataPointInfo.AreEqual(existingDpInfo, dpInfo))
                    {
                        presenter.Content = dpInfo;
                    }

                    presenter.ContentTemplate = template;
                    // Measuring against an infinite size gives the template's natural DesiredSize,
                    // which is needed to centre the marker.
                    presenter.Measure(PresenterBase.InfinitySize);

                    var center = dpInfo.DataPoint.Center();
                    var size = presenter.DesiredSize;
                    // Centres the marker on the data point after subtracting the absolute pan
                    // offset; for example, center (200, 100), size 10x10 and no pan place it at
                    // left 195, top 95.
                    Canvas.SetLeft(presenter, center.X - (Math.Abs(this.chart.panOffsetCache.X) + (size.Width / 2)));
                    Canvas.SetTop(presenter, center.Y - (Math.Abs(this.chart.panOffsetCache.Y) + (size.Height / 2)));

                    index++;
                }
            }

            // Presenters beyond those used this time are collapsed, not removed, so they can be
            // reused later.
            for (int i = index; i < this.intersectionPoints.Count; i++)
            {
                this.intersectionPoints[i].Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Reuses the presenter at index or creates one, adds it to the adorner canvas and appends
        /// it, so index must never exceed the current count. The call requires AdornerContainer to
        /// be set.
        /// </summary>
        private ContentPresenter GetIntersectionPointPresenter(int index)
        {
            if (index < this.intersectionPoints.Count)
            {
                return this.intersectionPoints[index];
            }

            ContentPresenter presenter = new ContentPresenter();
            this.AdornerContainer.Children.Add(presenter);
            this.intersectionPoints.Add(presenter);
            return presenter;
        }

        private void OnTrackInfoControlLayoutUpdated(object sender, EventArgs e)
        {
            this.UpdateTrackBallLocation();
        }

        /// <summary>
        /// Anchors the info box to the first line point, which is the top endpoint added by
        /// UpdateLine.
        /// </summary>
        private void UpdateTrackBallLocation()
        {
            if (this.line.Points.Count == 0)
            {
                return;
            }

            Point point = this.line.Points[0];
            var activeRegion = this.chart.chartArea.plotArea.layoutSlot;

            double xOffset, yOffset;
            if (this.IsChartHorizontal)
            {
                // Horizontal chart: the box is right-aligned to the plot and vertically centred on
                // the anchor using the truncated half height. It is clamped to the plot top first
                // and then to bottom minus height; for example, Y 300, height 40 and a plot from 0
                // to 310 give 280, then 270.
                xOffset = activeRegion.Right - this.trackInfoControl.ActualWidth;
                yOffset = point.Y - (int)(this.trackInfoControl.ActualHeight / 2);
                yOffset = Math.Max(yOffset, activeRegion.Y);
                yOffset = Math.Min(activeRegion.Bottom - this.trackInfoControl.ActualHeight, yOffset);
            }
            else
            {
                // Vertical chart: the box is centred on X, limited to the right edge and then to
                // the left edge; for example, X 50, width 120 and a plot from 0 to 400 give -10,
                // then 0. Its top sits at the anchor's Y.
                xOffset = point.X - (int)(this.trackInfoControl.ActualWidth / 2);
                xOffset = Math.Min(xOffset, activeRegion.Right - this.trackInfoControl.ActualWidth);
                xOffset = Math.Max(activeRegion.X, xOffset);
                yOffset = point.Y;
            }

            Canvas.SetLeft(this.trackInfoControl, xOffset);
            Canvas.SetTop(this.trackInfoControl, yOffset);
        }

        private void UpdateUI()
        {
            // Only RadCartesianChart is handled; other charts never show the trackball.
            if (!(this.chart is RadCartesianChart))
            {
                return;
            }

            // A NaN location from mouse leave, or any point outside the plot slot, ends here and
            // hides the visuals only if they are showing.
            if (!this.plotArea.layoutSlot.Contains(this.location.X, this.location.Y))
            {
                if (this.showingVisuals)
                {
                    this.HideVisuals();
                }

                return;
            }

            var context = this.chart.GetDataContext(this.location);
            if (context.DataPointInfos.Count == 0)
            {
                // Called even if nothing is showing; HideVisuals then re-queries the context and
                // raises TrackInfoUpdated only if infos were reported before.
                this.HideVisuals();
                return;
            }

            this.PrepareVisuals();
            this.UpdateVisuals(context);
        }

        private void AdornerContainerMouseMove(object sender, MouseEventArgs e)
        {
            // Mouse events promoted from touch are ignored, because the chart touch handlers
            // already set Position for them.
            if (TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement))
            {
                return;
            }

            // One-shot skip armed by OnTouchUp; it is cleared here so later real mouse moves work
            // normally.
            if (this.touchHandled)
            {
                this.touchHandled = false;
                return;
            }

            // Position is taken relative to the adorner canvas.
            this.Position = e.GetPosition(this.AdornerContainer);
        }

        private void AdornerContainerMouseLeave(object sender, MouseEventArgs e)
        {
            if (TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement))
            {
                return;
            }

            // NaN, NaN fails the plot-area check in UpdateUI, so leaving the canvas hides the
            // trackball.
            this.Position = new Point(double.NaN, double.NaN);
        }

        private void AdornerContainerMouseEnter(object sender, MouseEventArgs e)
        {
            if (TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement))
            {
                return;
            }
        }

        /// <summary>
        /// A null canvas attaches nothing, not even the chart touch handlers.
        /// </summary>
        private void AttachAdornerContainerEvents(Canvas adornerContainer)
        {
            if (adornerContainer == null)
            {
                return;
            }

            adornerContainer.MouseMove += this.AdornerContainerMouseMove;
            adornerContainer.MouseEnter += this.AdornerContainerMouseEnter;
            adornerContainer.MouseLeave += this.AdornerContainerMouseLeave;
            this.AttachTouchHandlers();
        }

        private void DetachAdornerContainerEvents(Canvas adornerContainer)
        {
            if (adornerContainer == null)
            {
                return;
            }

            adornerContainer.MouseMove -= this.AdornerContainerMouseMove;
            adornerContainer.MouseEnter -= this.AdornerContainerMouseEnter;
            adornerContainer.MouseLeave -= this.AdornerContainerMouseLeave;
            this.DetachTouchHandlers();
        }

        /// <summary>
        /// Removes all this candidate's data point infos whose axis value differs from the closest data point info axis value.
        /// </summary>
        private void FilterDataPointsByClosestCategoryPerAxis(List<DataPointInfo> dataPointInfos)
        {
            // Builds the groupings step by step: infos by presenter, then only cartesian series,
            // then series by their category axis. Series with no category axis fall out here, so
            // their points are never removed.
            Dictionary<IChartElementPresenter, List<DataPointInfo>> presenterToDPInfos = ChartTrackBallBehavior.GetPresenterToDataPointInfos(dataPointInfos);
            Dictionary<CartesianSeries, List<DataPointInfo>> cartesianSeriesToDPInfos = ChartTrackBallBehavior.GetCartesianSeriesToDataPointInfos(presenterToDPInfos);
            Dictionary<CartesianAxis, List<CartesianSeries>> categoricalAxisToCartesianSeries = this.GetCategoricalAxisToCartesianSeries(cartesianSeriesToDPInfos);

            List<DataPointInfo> toBeRemoved = new List<DataPointInfo>();
            foreach (CartesianAxis axis in categoricalAxisToCartesianSeries.Keys)
            {
                List<DataPointInfo> axisInfos = ChartTrackBallBehavior.GetDataPointInfosThatShouldBeRemoved(axis, categoricalAxisToCartesianSeries, cartesianSeriesToDPInfos);
                toBeRemoved.AddRange(axisInfos);
            }

            // List.Remove drops the first matching occurrence, so the caller's list is filtered in
            // place.
            foreach (DataPointInfo dataPointInfo in toBeRemoved)
            {
                dataPointInfos.Remove(dataPointInfo);
            }
        }

        /// <summary>
        /// Gets a dictionary that stores the category axis as a key and a list of CartesianSeries as a value.
        /// </summary>
        /// <param name="cartesianSeriesToDPInfos">A dictionary that stores the cartesian series as key and the data point info as a value.</param>
        /// <returns>A dictionary that stores the category axis as a key and a list of CartesianSeries as a value.</returns>
        private Dictionary<CartesianAxis, List<CartesianSeries>> GetCategoricalAxisToCartesianSeries(Dictionary<CartesianSeries, List<DataPointInfo>> cartesianSeriesToDPInfos)
        {
            Dictionary<CartesianAxis, List<CartesianSeries>> categoricalAxisToCartesianSeries = new Dictionary<CartesianAxis, List<CartesianSeries>>();
            // Looked up once before the loop; a series uses it only when it has no category axis
            // of its own.
            CartesianAxis chartCategoricalAxis = this.GetCategoricalAxisFromChart();
            foreach (CartesianSeries series in cartesianSeriesToDPInfos.Keys)
            {
                CartesianAxis categoricalAxis = ChartTrackBallBehavior.GetCategoricalAxisFromSeries(series);

                if (categoricalAxis == null)
                {
                    // Only categorical, range and OHLC series fall back to the chart-level axis;
                    // other series without a category axis are left ungrouped.
                    if (series is CategoricalSeries || series is RangeSeriesBase || series is OhlcSeriesBase)
                    {
                        categoricalAxis = chartCategoricalAxis;
                    }
                }

                if (categoricalAxis != null)
                {
                    if (!categoricalAxisToCartesianSeries.ContainsKey(categoricalAxis))
                    {
                        categoricalAxisToCartesianSeries[categoricalAxis] = new List<CartesianSeries>();
                    }

                    categoricalAxisToCartesianSeries[categoricalAxis].Add(series);
                }
            }

            return categoricalAxisToCartesianSeries;
        }

        /// <summary>
        /// Gets the category axis (valid only for RadCartesianChart) from a given chart.
        /// </summary>
        /// <returns>The category axis from a given chart or null if RadCartesianChart is not the chart or no CategoricalAxis is found.</returns>
        private CartesianAxis GetCategoricalAxisFromChart()
        {
            // Same precedence as GetCategoricalAxisFromSeries, applied to the chart's own axes;
            // any chart other than a RadCartesianChart yields null.
            RadCartesianChart cartesianChart = this.chart as RadCartesianChart;
            if (cartesianChart == null)
            {
                return null;
            }

            CartesianAxis axis;
            axis = cartesianChart.HorizontalAxis as CategoricalAxis;
            if (axis != null)
            {
                return axis;
            }

            axis = cartesianChart.HorizontalAxis as DateTimeContinuousAxis;
            if (axis != null)
            {
                return axis;
            }

            axis = cartesianChart.VerticalAxis as CategoricalAxis;
            if (axis != null)
            {
                return axis;
            }

            axis = cartesianChart.VerticalAxis as DateTimeContinuousAxis;
            return axis;
        }
    }
}
