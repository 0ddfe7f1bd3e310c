/*
 * Base class for the chart controls, built around a ChartAreaModel created by the derived class.
 * Presenters and series added before the template is applied are held as logical children and
 * moved onto the render surface in OnApplyTemplate, together with any children of a previous
 * template's surfaces. Changes call Invalidate, which queues one dispatcher callback guarded by
 * invalidateScheduled; that callback, or ArrangeOverride, runs CallUpdateUI. CallUpdateUI derives
 * Zoom and PanOffset from the zoom ranges, arranges the chart area, updates empty content and
 * presenters, refreshes legend items, updates behaviors, then raises UIUpdated and
 * PlotAreaClipChanged. The class also manages behaviors, palettes, the annotations provider
 * listener and the lookup of the data points nearest to a location.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.Legend;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a base class for all charts based on RadChart.
    /// </summary>
    [ContentProperty("Series")]
    public abstract partial class RadChartBase : PresenterBase, IChartView, IChartElementPresenter, IChart, IThemable
    {
        #region Non-Public Constants

        /// <summary>
        /// Localization keys that GenerateEmptyContent passes to GetLocalizedString when the chart
        /// has no series or no data points.
        /// </summary>
        internal const string NoSeriesKey = "ChartViewNoSeries";
        internal const string NoDataKey = "ChartViewNoData";
        /// <summary>
        /// Tag given to the lazily created light renderers canvas.
        /// </summary>
        internal const string LightRenderersContainerTag = "LightRenderersContainer";

        /// <summary>
        /// Panel z-order values; among siblings in the same panel, higher values are drawn above
        /// lower ones.
        /// </summary>
        internal const int BackgroundZIndex = -1;
        internal const int ChartGridZIndex = 10;
        internal const int LabelConnectorsZIndex = 20;
        internal const int LightRenderingBitmapImageZIndex = 50;
        internal const int SeriesZIndex = 100;
        internal const int IndicatorZIndex = 200;
        internal const int AnnotationZIndex = 250;
        internal const string MaxZoomPropertyName = "MaxZoom";
        /// <summary>
        /// Also used as the parameter name of the exception thrown when MinZoom is below (1, 1).
        /// </summary>
        internal const string MinZoomPropertyName = "MinZoom";
        #endregion

        #region Dependency Properties

        /// <summary>
        /// Changing this property only swaps which provider has this chart as a listener; no
        /// annotations are rebuilt here.
        /// </summary>
        public static readonly DependencyProperty AnnotationsProviderProperty = DependencyProperty.Register(
           "AnnotationsProvider", typeof(ChartAnnotationsProvider), typeof(RadChartBase),
           new PropertyMetadata(null, OnAnnotationsProviderChanged));

        #endregion

        /// <summary>
        /// Rebuilt from scratch by UpdateLegendItems; its ItemChanged event drives series opacity
        /// while legend items are hovered.
        /// </summary>
        private readonly LegendItemCollection legendItems;
        /// <summary>
        /// Set when a legend refresh is queued; cleared when the refresh runs, so repeated requests
        /// collapse into one.
        /// </summary>
        private bool invalidateLegendItemsScheduled;

        #region Dependency Properties
        /// <summary>
        /// Gets or sets the provider of chart annotations. If set,
        /// the chart will dynamically generate visual elements
        /// with respect to the collection's changes.
        /// </summary>
        public ChartAnnotationsProvider AnnotationsProvider
        {
            get { return this.GetValue(AnnotationsProviderProperty) as ChartAnnotationsProvider; }
            set { this.SetValue(AnnotationsProviderProperty, value); }
        }

        #endregion
        #region Non-Public Methods

        /// <summary>
        /// In this class the annotation hooks do nothing and enumerate nothing; they are virtual so
        /// a derived chart can supply its own storage.
        /// </summary>
        internal virtual IEnumerable<ChartAnnotation> EnumerateAnnotations()
        {
            yield break;
        }

        internal virtual void RemoveAnnotation(ChartAnnotation annotation)
        {
        }

        internal virtual void AddAnnotation(ChartAnnotation annotation)
        {
        }

        private static void OnAnnotationsProviderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue == e.NewValue)
            {
                return;
            }
            // A direct cast is used here, unlike the SeriesProvider callback, which uses as.
            RadChartBase owner = (RadChartBase)d;

            ChartAnnotationsProvider oldItemsProvider = (ChartAnnotationsProvider)e.OldValue;
            if (oldItemsProvider != null)
            {
                oldItemsProvider.RemoveListener(owner);
            }
            ChartAnnotationsProvider newItemsProvider = (ChartAnnotationsProvider)e.NewValue;
            if (newItemsProvider != null)
            {
                newItemsProvider.AddListener(owner);
            }
        }

        #endregion

        /// <summary>
        /// Gets the legend items that are used to display the <see cref="ChartBase"/> legend, if there are series added to the <see cref="RadCartesianChart"/>.
        /// </summary>
        public LegendItemCollection LegendItems
        {
            get { return this.legendItems; }
        }


        #region Non-Public Methods

        /// <summary>
        /// Adapts the interface call by casting to the concrete series and point types.
        /// </summary>
        void IChart.UpdateSelectedPoints(ISeries affectedSeries, IDataPoint selectedPoint)
        {
            this.UpdateSelectedPoints((ChartSeries)affectedSeries, (DataPoint)selectedPoint);
        }
        internal void InvalidateLegendItems()
        {
            // Only the first request queues a dispatcher callback; later requests return until the
            // flag is cleared.
            if (this.invalidateLegendItemsScheduled)
            {
                return;
            }
            this.invalidateLegendItemsScheduled = true;

            // CallUpdateUI also calls UpdateLegendItemsIfNeeded, so the refresh may run there
            // first; the queued callback then finds the flag cleared and does nothing.
            this.Dispatcher.BeginInvoke(new Action(() => this.UpdateLegendItemsIfNeeded()));
        }


        internal DataPoint GetHoveredDataPoint(ChartSeries chartSeries, MouseEventArgs e)
        {
            Point point = e.GetPosition(chartSeries);
            // Shifts the mouse position by the rounded pan offset so it matches the coordinates
            // the data points are laid out in.
            point = this.TransformToActualViewportCoordinates(point);
            // Hit-tests a 1x1 rectangle at the mouse position; Reverse().FirstOrDefault() takes
            // the last point the hit test returns, or null when none is hit.
            DataPoint hoveredDataPoint = chartSeries.HitTestDataPoints(new Rect(point.X, point.Y, 1, 1)).Reverse().FirstOrDefault();
            return hoveredDataPoint;
        }

        /// <summary>
        /// No-op in this class; receives whether any legend item is hovered and a flag to force the
        /// update.
        /// </summary>
        internal virtual void UpdateSeriesOpacity(bool isAtLeastOneSeriesHovered, bool forceUpdate = false)
        {

        }

        private void UpdateLegendItemsIfNeeded()
        {
            // The check makes the method idempotent, so both the queued callback and CallUpdateUI
            // can call it safely.
            if (this.invalidateLegendItemsScheduled)
            {
                this.invalidateLegendItemsScheduled = false;
                this.UpdateLegendItems();
            }
        }

        private void UpdateLegendItems()
        {
            // Items come in SeriesInternal order, and within each series in the order it yields
            // them.
            this.LegendItems.Clear();
            foreach (ChartSeries chartSeries in this.SeriesInternal)
            {
                foreach (LegendItem legendItem in chartSeries.EnumerateLegendItems())
                {
                    this.legendItems.Add(legendItem);
                }
            }
        }

        private void LegendItems_ItemChanged(object sender, LegendItemChangedEventArgs e)
        {
            // Only IsHovered changes matter; the hovered state is recomputed across all items, so
            // it stays true while any other item is still hovered.
            if (e.PropertyName == "IsHovered")
            {
                bool isAtLeastOneSeriesHovered = this.legendItems.Any(legendItem => legendItem.IsHovered);
                this.UpdateSeriesOpacity(isAtLeastOneSeriesHovered);
            }
        }

        #endregion
        #region Dependency Properties

        /// <summary>
        /// The key is private, so only this class can set Behaviors; InitializeBehaviors sets it
        /// once.
        /// </summary>
        private static readonly DependencyPropertyKey BehaviorsPropertyKey = DependencyPropertyExtensions.RegisterReadOnly(
        "Behaviors", typeof(ChartBehaviorCollection), typeof(RadChartBase), new PropertyMetadata());

        /// <summary>
        /// Identifies the <see cref="Behaviors"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BehaviorsProperty = BehaviorsPropertyKey.DependencyProperty;

        #endregion

        /// <summary>
        /// Same instance stored in BehaviorsProperty, cached to avoid GetValue lookups.
        /// </summary>
        private ChartBehaviorCollection behaviorsCache;

        /// <summary>
        /// Gets the collection of <see cref="ChartBehavior"/>s associated with this instance.
        /// </summary>
        public ChartBehaviorCollection Behaviors
        {
            get { return this.behaviorsCache; }
        }

        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="TooltipTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TooltipTemplateProperty = DependencyProperty.Register(
            "TooltipTemplate", typeof(DataTemplate), typeof(RadChartBase), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the data template to be used by attached <see cref="Tooltip"/>s.
        /// </summary>
        public DataTemplate TooltipTemplate
        {
            get
            {
                return this.GetValue(TooltipTemplateProperty) as DataTemplate;
            }
            set
            {
                this.SetValue(TooltipTemplateProperty, value);
            }
        }

        /// <summary>
        /// Identifies the SelectionPalette dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionPaletteProperty = DependencyProperty.Register(
            "SelectionPalette",
            typeof(ChartPalette),
            typeof(RadChartBase),
            new PropertyMetadata(OnPaletteChanged));

        /// <summary>
        /// Identifies the <see cref="TrackBallLineStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TrackBallLineStyleProperty = DependencyProperty.Register(
            "TrackBallLineStyle", typeof(Style), typeof(RadChartBase), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="TrackBallInfoStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TrackBallInfoStyleProperty = DependencyProperty.Register(
            "TrackBallInfoStyle", typeof(Style), typeof(RadChartBase), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="DragZoomBorderStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DragZoomBorderStyleProperty = DependencyProperty.Register(
            "DragZoomBorderStyle", typeof(Style), typeof(RadChartBase), new PropertyMetadata());

        /// <summary>
        /// Identifies the <see cref="SelectedPoints"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedPointsProperty = DependencyProperty.Register(
            "SelectedPoints", typeof(ReadOnlyDataPointCollection), typeof(RadChartBase), null);

        /// <summary>
        /// Gets or sets the selection palette. If this property is set to null, the <see cref="Palette"/> will be used instead.
        /// </summary>
        public ChartPalette SelectionPalette
        {
            get
            {
                return (ChartPalette)this.GetValue(SelectionPaletteProperty);
            }
            set
            {
                this.SetValue(SelectionPaletteProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Style"/> of the borders of the drag zoom rectangle.
        /// </summary>
        public Style DragZoomBorderStyle
        {
            get
            {
                return (Style)this.GetValue(DragZoomBorderStyleProperty);
            }
            set
            {
                this.SetValue(DragZoomBorderStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the currently selected points.
        /// </summary>
        public ReadOnlyDataPointCollection SelectedPoints
        {
            get
            {
                return (ReadOnlyDataPointCollection)this.GetValue(SelectedPointsProperty);
            }
            set
            {
                this.SetValue(SelectedPointsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Style that will be applied to the track ball line.
        /// </summary>
        public Style TrackBallLineStyle
        {
            get { return this.GetValue(TrackBallLineStyleProperty) as Style; }
            set { this.SetValue(TrackBallLineStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Style that will be applied to the track ball info.
        /// </summary>
        public Style TrackBallInfoStyle
        {
            get { return this.GetValue(TrackBallInfoStyleProperty) as Style; }
            set { this.SetValue(TrackBallInfoStyleProperty, value); }
        }

        #endregion

        #region Non-Public Methods

        /// <summary>
        /// Result of the last GetDataContext call, keyed by its shifted touch location.
        /// </summary>
        private ChartDataContext lastDataContext;

        internal ChartDataContext GetDataContext(Point physicalOrigin)
        {
            // Example: with a pan offset of (-100, -50), an origin of (10, 20) becomes (110, 70).
            physicalOrigin.X += Math.Abs(this.panOffsetCache.X);
            physicalOrigin.Y += Math.Abs(this.panOffsetCache.Y);

            // A repeat query at the same shifted location returns the cached context without
            // searching again; ClearDataContextCache forces a new search.
            if (this.lastDataContext != null && this.lastDataContext.TouchLocation == physicalOrigin)
            {
                return this.lastDataContext;
            }

            var points = this.FindClosestPoints(physicalOrigin);
            // The context holds every series' nearest point and the nearest one overall.
            this.lastDataContext = new ChartDataContext(points.First, points.Second);
            this.lastDataContext.TouchLocation = physicalOrigin;

            return this.lastDataContext;
        }

        internal void ClearDataContextCache()
        {
            this.lastDataContext = null;
        }

        internal void OnBehaviorsCollectionChanged(BehaviorCollectionChangedInfo info)
        {
            // Move has no case here and is ignored.
            switch (info.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    this.OnBehaviorAdded(info.AddedBehavior);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    OnBehaviorRemoved(info.RemovedBehavior);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    OnBehaviorsReset(info.ClearedBehaviors);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    this.OnBehaviorReplaced(info.AddedBehavior, info.RemovedBehavior);
                    break;
            }
        }

        /// <summary>
        /// A reset detaches every behavior that was cleared from the collection.
        /// </summary>
        private static void OnBehaviorsReset(IEnumerable<ChartBehavior> removedItems)
        {
            foreach (ChartBehavior behavior in removedItems)
            {
                behavior.Detach();
            }
        }

        private static void OnBehaviorRemoved(ChartBehavior removed)
        {
            removed.Detach();
        }

        /// <summary>
        /// Initializes the <see cref="Behaviors"/> collection.
        /// </summary>
        private void InitializeBehaviors()
        {
            // The collection is created with this chart as its owner and published through the
            // read-only key.
            this.behaviorsCache = new ChartBehaviorCollection(this);
            this.SetValue(BehaviorsPropertyKey, this.behaviorsCache);

            // SelectedPoints starts as an empty collection rather than null.
            this.SelectedPoints = new ReadOnlyDataPointCollection();
        }

        private void UnloadBehaviors()
        {
            // Unloading does not remove behaviors from the collection; they are only told that the
            // chart was unloaded.
            foreach (ChartBehavior behavior in this.behaviorsCache)
            {
                behavior.Unload();
            }
        }

        private void AttachSelectionPaletteChangedEvent()
        {
            if (this.SelectionPalette != null)
            {
                // Paired with DetachSelectionPaletteChangedEvent in OnUnloaded, so a loaded chart
                // holds one subscription per palette.
                this.SelectionPalette.Changed += this.OnPaletteChanged;
            }
        }

        private void DetachSelectionPaletteChangedEvent()
        {
            if (this.SelectionPalette != null)
            {
                this.SelectionPalette.Changed -= this.OnPaletteChanged;
            }
        }

        private void OnBehaviorReplaced(ChartBehavior newBehavior, ChartBehavior oldBehavior)
        {
            // The old behavior is detached before the new one is attached to this chart.
            oldBehavior.Detach();
            newBehavior.Attach(this);
        }

        private void OnBehaviorAdded(ChartBehavior added)
        {
            added.Attach(this);
        }

        /// <summary>
        /// Asks each visible series model for its nearest point to the location, collects all of
        /// them and tracks the one with the smallest distance. With no visible series or no hits it
        /// returns an empty list and a null nearest point.
        /// </summary>
        private Pair<List<DataPointInfo>, DataPointInfo> FindClosestPoints(Point tapLocation)
        {
            List<DataPointInfo> closestPoints = new List<DataPointInfo>();

            double minDistance = double.PositiveInfinity;
            DataPointInfo minDistanceInfo = null;
            foreach (var chartSeriesModel in this.chartArea.Series)
            {
                if (!chartSeriesModel.Presenter.IsVisible)
                {
                    continue;
                }

                var closestInfo = chartSeriesModel.FindClosestPoint(tapLocation);
                if (closestInfo != null)
                {
                    double distance = closestInfo.DistanceToTouchLocation;
                    // The comparison is strict, so on a tie the series that comes first keeps the
                    // nearest slot.
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        minDistanceInfo = closestInfo;
                    }

                    closestPoints.Add(closestInfo);
                }
            }
            return new Pair<List<DataPointInfo>, DataPointInfo>(closestPoints, minDistanceInfo);
        }
        #endregion

        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="Palette"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PaletteProperty = DependencyProperty.Register(
            "Palette", typeof(ChartPalette), typeof(RadChartBase), new PropertyMetadata(OnPaletteChanged));

        /// <summary>
        /// Identifies the <see cref="PlotAreaStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PlotAreaStyleProperty = DependencyProperty.Register(
            "PlotAreaStyle", typeof(Style), typeof(RadChartBase), new PropertyMetadata(null));

        /// <summary>
        /// Represents a DependencyProperty that stores the value of
        /// <see cref="EmptyContent"/> property.
        /// </summary>
        public static readonly DependencyProperty EmptyContentProperty = DependencyProperty.Register(
            "EmptyContent",
            typeof(object),
            typeof(RadChartBase),
            new PropertyMetadata(null, OnEmptyContentChanged));

        /// <summary>
        /// Represents a DependencyProperty that stores the value of
        /// <see cref="EmptyContentTemplate"/> property.
        /// </summary>
        public static readonly DependencyProperty EmptyContentTemplateProperty = DependencyProperty.Register(
			"EmptyContentTemplate",
			typeof(DataTemplate),
			typeof(RadChartBase),
			new PropertyMetadata(null));

        #endregion

        #region Non-Public Fields

        internal static readonly Color DefaultAccentColor = Color.FromArgb(255, 90, 164, 212);

        /// <summary>
        /// Layout model created by the derived class in the constructor; CallUpdateUI loads and
        /// arranges it.
        /// </summary>
        internal ChartAreaModel chartArea;
        /// <summary>
        /// Normalized size from the last arrange pass; it is the viewport size and the base of the
        /// clip rectangles.
        /// </summary>
        internal Size availableSize;

        /// <summary>
        /// Scratch context for stacked area series, cleared at the end of every UpdateUICore pass.
        /// </summary>
        internal StackedAreaSeriesContext StackedSeriesContext;
        /// <summary>
        /// Set when an update has been queued or deferred; ArrangeOverride, OnInvalidated and
        /// EnsurePendingInvalidateCallGetsExecuted clear it.
        /// </summary>
        internal bool invalidateScheduled;

        internal Canvas adornerContainer;
        internal Canvas labelContainer;
        internal Border layoutRoot;
        internal Border plotAreaBackground;

        /// <summary>
        /// Last clip rectangle reported through PlotAreaClipChanged.
        /// </summary>
        internal RadRect lastPlotAreaClip;

        internal ContentPresenter emptyContentPresenter;

        /// <summary>
        /// This flag is set temporarily to true 
        /// by the <see cref="ChartSelectionBehavior"/> when
        /// setting <see cref="RadChartBase.SelectedPoints"/>
        /// so we do not update <see cref="RadChartBase.SelectedPoints"/>
        /// in code.
        /// This is for optimization purposes.
        /// </summary>
        internal bool suppressUpdateSelectedPoints;

        internal Dictionary<Type, IRenderTarget> renderTargetCache;

        #endregion

        #region Private Fields

        /// <summary>
        /// Presenters added before a render surface exists; unattachedSeries holds the series among
        /// them, ordered by their SeriesInternal index.
        /// </summary>
        private List<ChartElementPresenter> unattachedPresenters;
        private List<ChartSeries> unattachedSeries;

        /// <summary>
        /// Mirror of ClipToBounds; it starts true to match the default set in the static
        /// constructor.
        /// </summary>
        private bool clipToBounds;
        /// <summary>
        /// True once a non-null EmptyContent is set from outside; it stops the generated empty text
        /// from overwriting it.
        /// </summary>
        private bool userEmptyContent;

        private Canvas lightRenderersContainer;

        /// <summary>
        /// Set on the first arrange; OnInvalidated does nothing until then.
        /// </summary>
        private bool isArranged;

        #endregion

        #region Constructors

        static RadChartBase()
        {
            // Both overrides apply to every instance: the default style key, and ClipToBounds
            // defaulting to true with a change callback.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(RadChartBase),
                new FrameworkPropertyMetadata(typeof(RadChartBase)));

            UIElement.ClipToBoundsProperty.OverrideMetadata(
                typeof(RadChartBase),
                new FrameworkPropertyMetadata(true, OnClipToBoundsPropertyChanged));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadChartBase"/>
        /// class.
        /// </summary>
        protected RadChartBase()
        {
            TelerikLicense.Verify(this);

            this.clipToBounds = true;
            // CreateChartAreaModel is abstract and is called from the base constructor, so the
            // derived override runs before the derived constructor body and its field initializers
            // have finished.
            this.chartArea = this.CreateChartAreaModel();

            this.unattachedPresenters = new List<ChartElementPresenter>();
            this.unattachedSeries = new List<ChartSeries>();

            this.StackedSeriesContext = new StackedAreaSeriesContext();
            this.legendItems = new LegendItemCollection();
            this.legendItems.ItemChanged += this.LegendItems_ItemChanged;
            this.renderTargetCache = new Dictionary<Type, IRenderTarget>();

            this.InitializeBehaviors();

            // Must exist before OnApplyTemplate or the SeriesProvider callback touches it.
            this.dynamicSeries = new List<ChartSeries>();
        }

        #endregion

        #region Events
        /// <summary>
        /// Occurs when a UI update has performed.
        /// </summary>
        public event EventHandler UIUpdated;

        /// <summary>
        /// Occurs when actual plot area clip is updated.
        /// </summary>
        public event EventHandler PlotAreaClipChanged;

        /// <summary>
        /// Raised at the end of OnApplyTemplate.
        /// </summary>
        internal event EventHandler TemplateChanged;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the content when the chart has no data and series to present.
        /// </summary>
        public object EmptyContent
        {
            get
            {
                return this.GetValue(EmptyContentProperty);
            }
            set
            {
                this.SetValue(EmptyContentProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the DataTemplate that is applied when the chart has no data and series.
        /// </summary>
        public DataTemplate EmptyContentTemplate
        {
            get
            {
                return this.GetValue(EmptyContentTemplateProperty) as DataTemplate;
            }
            set
            {
                this.SetValue(EmptyContentTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Style"/> to be applied to the PlotArea decorator object.
        /// </summary>
        public Style PlotAreaStyle
        {
            get
            {
                return this.GetValue(PlotAreaStyleProperty) as Style;
            }
            set
            {
                this.SetValue(PlotAreaStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the color palette that will be used to apply custom series brush.
        /// </summary>
        public ChartPalette Palette
        {
            get
            {
                return (ChartPalette)this.GetValue(PaletteProperty);
            }
            set
            {
                this.SetValue(PaletteProperty, value);
            }
        }
        #endregion

        double IChartView.ViewportWidth
        {
            get { return this.availableSize.Width; }
        }

        double IChartView.ViewportHeight
        {
            get { return this.availableSize.Height; }
        }

        internal Canvas LightRenderersContainer
        {
            get
            {
                // Created lazily with its tag and z-index; UpdateUICore inserts it into the render
                // surface.
                if (this.lightRenderersContainer == null)
                {
                    this.lightRenderersContainer = new Canvas();
                    this.lightRenderersContainer.Tag = RadChartBase.LightRenderersContainerTag;
                    Panel.SetZIndex(this.lightRenderersContainer, RadChartBase.LightRenderingBitmapImageZIndex);
                }

                return this.lightRenderersContainer;
            }
        }

        /// <summary>
        /// Invoked whenever application code or internal processes call ApplyTemplate.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // This is needed because we may copy the old containers to custom templated RadChart, 
            //    whichmay contain the initial RenderSurface, LabelContainer initilaized in ControlTemplate Canvases.
            this.RemoveDynamicSeries();

            // The old surfaces are captured before the base call so they can be compared with the
            // ones in effect afterwards.
            var oldRenderSurface = this.renderSurface;
            var oldLabelContainer = this.labelContainer;

            base.OnApplyTemplate();

            this.adornerContainer = this.GetTemplateChild("adornerContainer") as Canvas;
            this.labelContainer = this.GetTemplateChild("labelContainer") as Canvas;
            this.layoutRoot = this.GetTemplateChild("layoutRoot") as Border;
            this.plotAreaBackground = this.GetTemplateChild("plotAreaDecoration") as Border;
            this.emptyContentPresenter = this.GetTemplateChild("emptyContent") as ContentPresenter;

            if (this.renderSurface == null)
            {
                throw new ArgumentNullException("No Canvas found in the control template.");
            }

            // The order matters: queued presenters are attached first, then children of a previous
            // template's surfaces are transferred, and generated series are added last so they are
            // inserted relative to the current SeriesInternal.
            this.EnsureUnattachedPresenters();
            this.TransferPreviouslyAttachedPresenters(oldRenderSurface, oldLabelContainer);

            this.AddDynamicSeries();
            this.OnTemplateChanged();
        }

        #region IChartView Members

        StackedAreaSeriesContext IChartView.GetStackedAreaSeriesContext()
        {
            return this.StackedSeriesContext;
        }

        #endregion

        internal abstract IList SeriesInternal { get; }

        #region Non-Public Methods

        internal abstract List<PresenterBase> GetAllPresenters();

        internal abstract ChartAreaModel CreateChartAreaModel();

        /// <summary>
        /// Deduplicates through the set while keeping the order of first appearance; null
        /// presenters are skipped.
        /// </summary>
        internal static void AddPresenter(PresenterBase presenter, List<PresenterBase> presenters, HashSet<PresenterBase> presentersSet)
        {
            if (presenter != null && presentersSet.Add(presenter))
            {
                presenters.Add(presenter);
            }
        }

        internal virtual void OnTemplateChanged()
        {
            if (this.TemplateChanged != null)
            {
                this.TemplateChanged(this, EventArgs.Empty);
            }
        }

        internal Canvas AddLabelContainer(ChartSeries series)
        {
            if (this.labelContainer == null)
            {
                throw new InvalidOperationException("Missing labelContainer template part.");
            }

            Canvas container = new Canvas();
            // The label canvas follows the series' Visibility through a binding, and its Tag
            // records the owning series for RemoveLabelContainer.
            container.SetBinding(UIElement.VisibilityProperty, new Binding("Visibility") { Source = series });
            container.Tag = series;
            this.labelContainer.Children.Add(container);
            return container;
        }

        internal void RemoveLabelContainer(ChartSeries series)
        {
            // Removes only the first canvas tagged with this series; nothing happens when none
            // matches.
            for (int i = 0; i < this.labelContainer.Children.Count; i++)
            {
                FrameworkElement child = this.labelContainer.Children[i] as FrameworkElement;
                if (child.Tag == series)
                {
                    this.labelContainer.Children.RemoveAt(i);
                    break;
                }
            }
        }

        internal void ApplyPlotAreaClip(FrameworkElement visual, bool clip)
        {
            if (clip)
            {
                RectangleGeometry clipGeometry = new RectangleGeometry();

                // Rect accepts double values, but its fields are cast to float so use (int) to match more precisely.
                RadRect clipRect = this.PlotAreaClip;
                // Adding 0.5 before the int cast rounds positive values half up (10.6 becomes 11)
                // but moves negative values toward zero (-99.7 becomes -99).
                clipGeometry.Rect = new Rect((int)(clipRect.X + 0.5), (int)(clipRect.Y + 0.5), (int)(clipRect.Width + 0.5), (int)(clipRect.Height + 0.5));
                visual.Clip = clipGeometry;
            }
            else
            {
                visual.Clip = null;
            }
        }

        internal override void UpdateUICore(ChartLayoutContext context)
        {
            // The base update runs first; afterwards the chart positions its own parts and runs
            // the presenters in three phases.
            base.UpdateUICore(context);

            // Re-inserts the light renderers canvas at index 0 when it is not on the current
            // surface, for example after a template change, so it stays under later children.
            if (this.lightRenderersContainer != null &&
                this.lightRenderersContainer.Parent != this.renderSurface)
            {
                this.renderSurface.Children.Insert(0, this.lightRenderersContainer.DisconnectIfChildOfAnotherCanvas());
            }

            var layoutSlot = this.chartArea.plotArea.layoutSlot;
            // The plot area background border is sized and placed to match the plot area layout
            // slot.
            Canvas.SetLeft(this.plotAreaBackground, layoutSlot.X);
            Canvas.SetTop(this.plotAreaBackground, layoutSlot.Y);

            this.plotAreaBackground.Width = layoutSlot.Width;
            this.plotAreaBackground.Height = layoutSlot.Height;

            List<PresenterBase> renderablePresenters;
            List<PresenterBase> nonRenderablePresenters;
            this.GetRenderablePresenters(out renderablePresenters, out nonRenderablePresenters);

            // Each phase runs for all renderable presenters before the next phase starts.
            this.BeginUpdatePresenters(context, renderablePresenters);
            this.UpdatePresenters(context, renderablePresenters);
            this.EndUpdatePresenters(context, renderablePresenters);

            // Series that are not rendered still get a non-forced palette update.
            EnsureLegendMarkerBrushes(nonRenderablePresenters);

            // An empty chart stops its adorners from hit-testing and hides its labels by making
            // them transparent.
            this.adornerContainer.IsHitTestVisible = !context.IsEmpty;
            this.labelContainer.Opacity = context.IsEmpty ? 0 : 1;

            this.StackedSeriesContext.Clear();
        }

        internal virtual void BeginUpdatePresenters(ChartLayoutContext context, List<PresenterBase> presenters)
        {
            foreach (PresenterBase presenter in presenters)
            {
                presenter.BeginUpdateUI(context);
            }
        }

        internal virtual void UpdatePresenters(ChartLayoutContext context, List<PresenterBase> presenters)
        {
            foreach (PresenterBase presenter in presenters)
            {
                presenter.UpdateUI(context);
            }
        }

        internal virtual void EndUpdatePresenters(ChartLayoutContext context, List<PresenterBase> presenters)
        {
            // Shared render targets are invalidated first, then labels are arranged across all
            // series, then the axes' actual ranges are updated.
            this.RenderSeries(context);
            this.ArrangeSeriesLabels(presenters);
            this.UpdateAxesActualRangeProperties();
        }

        internal override void Invalidate()
        {
            // The base invalidation always runs; only the dispatcher callback is limited to one
            // while the flag is set.
            base.Invalidate();

            if (this.invalidateScheduled)
            {
                return;
            }

            this.Dispatcher.BeginInvoke(new Action(this.OnInvalidated));
            this.invalidateScheduled = true;
        }

        internal override void OnPaletteInvalidated()
        {
            base.OnPaletteInvalidated();
            // Palette invalidation is passed on as a non-forced update.
            this.ProcessPaletteChanged(false);
        }

        /// <summary>
        /// Splits the presenters from GetAllPresenters by ShouldRenderPresenter, keeping their
        /// order in each list.
        /// </summary>
        internal void GetRenderablePresenters(out List<PresenterBase> renderablePresenters, out List<PresenterBase> nonRenderablePresenters)
        {
            List<PresenterBase> allPresenters = this.GetAllPresenters();

            renderablePresenters = new List<PresenterBase>();
            nonRenderablePresenters = new List<PresenterBase>();
            foreach (PresenterBase presenter in allPresenters)
            {
                if (RadChartBase.ShouldRenderPresenter(presenter))
                {
                    renderablePresenters.Add(presenter);
                }
                else
                {
                    nonRenderablePresenters.Add(presenter);
                }
            }
        }

        internal void OnPresenterAdded(ChartElementPresenter presenter)
        {
            // Before the template is applied, the presenter becomes a logical child and waits in
            // the unattached lists.
            if (this.renderSurface == null)
            {
                this.AddUnattachedPresenter(presenter);
                return;
            }

            this.renderSurface.Children.Add(presenter);

            // The presenter is attached and templated, then the chart invalidates and schedules a
            // z-index pass for the next update.
            presenter.Attach(this);
            presenter.ApplyTemplate();

            this.Invalidate();
            this.ScheduleUpdateZIndexes();
        }

        internal void OnPresenterRemoved(ChartElementPresenter presenter)
        {
            // Before the template is applied, removal only undoes the queuing done by
            // AddUnattachedPresenter.
            if (this.renderSurface == null)
            {
                this.RemoveLogicalChild(presenter);
                this.unattachedPresenters.Remove(presenter);
                this.unattachedSeries.Remove(presenter as ChartSeries);
                return;
            }

            presenter.Detach();
            this.renderSurface.Children.Remove(presenter);

            this.Invalidate();
        }

        internal virtual void ProcessPaletteChanged(bool force)
        {
            // Only presenters that are direct children of the render surface receive the update,
            // and the force flag is passed on to each.
            if (this.renderSurface == null)
            {
                return;
            }

            foreach (var child in this.renderSurface.Children)
            {
                var presenter = child as PresenterBase;
                if (presenter != null)
                {
                    presenter.UpdatePalette(force);
                }
            }
        }

        internal virtual ChartSmartLabelsStrategyBase GetSmartLabelsStrategy()
        {
            return null;
        }

        internal string GenerateEmptyContent()
        {
            StringBuilder builder = new StringBuilder();

            // Reasons reported by the chart area come first, each on its own line.
            foreach (string notLoadedReason in this.chartArea.GetNotLoadedReasons())
            {
                builder.Append(this.GetLocalizedString(notLoadedReason));
                builder.Append(Environment.NewLine);
            }

            // Fallback messages are used only when no reason was reported; no series takes
            // precedence over no data, so at most one fallback is added.
            if (builder.Length == 0)
            {
                if (this.chartArea.plotArea.series.Count == 0)
                {
                    builder.Append(this.GetLocalizedString(RadChartBase.NoSeriesKey));
                    builder.Append(Environment.NewLine);
                }
                else if (this.chartArea.plotArea.dataPointCount == 0)
                {
                    builder.Append(this.GetLocalizedString(RadChartBase.NoDataKey));
                }
            }

            return builder.ToString();
        }

        internal void OnSmartLabelsStrategyChanged()
        {
            this.Invalidate();
        }

        internal void OnUIUpdated()
        {
            if (this.UIUpdated != null)
            {
                this.UIUpdated(this, EventArgs.Empty);
            }
        }

        internal string GetLocalizedString(string key)
        {
            return LocalizationManager.GetString(key);
        }

        internal void UpdateSelectedPoints(ChartSeries chartSeries, DataPoint selectedPoint)
        {
            // Only the first ChartSelectionBehavior in the collection is used; with none, the call
            // does nothing.
            ChartSelectionBehavior selectionBehavior = this.behaviorsCache.FirstOrDefault(b => b is ChartSelectionBehavior) as ChartSelectionBehavior;

            if (selectionBehavior != null)
            {
                selectionBehavior.EnsureSelection(chartSeries, selectedPoint);
            }
        }

        #endregion

        #region Non-Public Overriden Methods

        /// <summary>
        /// Called when a loaded event is raised on the control.
        /// </summary>
        /// <param name="sender">The object that raised the loaded event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> that were passed to the loaded event.</param>
        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (this.IsLoaded)
            {
                return;
            }

            base.OnLoaded(sender, e);

            // Palette handlers are attached here and detached in OnUnloaded; an update that
            // OnInvalidated skipped while unloaded is re-queued.
            this.AttachPaletteChangedEvent();
            this.AttachSelectionPaletteChangedEvent();
            this.EnsurePendingInvalidateCallGetsExecuted();
        }

        /// <summary>
        /// Called when an unloaded event is raised on the control.
        /// </summary>
        /// <param name="sender">The object that raised the unloaded event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> that were passed to the unloaded event.</param>
        protected override void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded)
            {
                return;
            }

            base.OnUnloaded(sender, e);

            this.DetachPaletteChangedEvent();
            this.DetachSelectionPaletteChangedEvent();
            // Behaviors are unloaded last, after the palette handlers are removed.
            this.UnloadBehaviors();
        }

        /// <summary>
        /// Provides the behavior for the Arrange pass of Silverlight layout. Classes can override this method to define their own Arrange pass behavior.
        /// </summary>
        /// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
        /// <returns>
        /// The actual size that is used after the element is arranged in layout.
        /// </returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Marks the chart as arranged so later OnInvalidated callbacks can run updates.
            this.isArranged = true;
            base.ArrangeOverride(finalSize);

            if (this.IsTemplateApplied)
            {
                Size oldAvailableSize = this.availableSize;
                this.availableSize = this.NormalizeAvailableSize(finalSize);
                // UpdateUI depends on availableSize so clip should be updated before UpdateUI is invoked.
                bool availableSizeChanged = oldAvailableSize != this.availableSize;
                if (availableSizeChanged)
                {
                    this.UpdateClip();
                }

                // The flag is cleared before updating, so an OnInvalidated callback still in the
                // queue finds nothing to do.
                this.invalidateScheduled = false;
                this.CallUpdateUI();
            }

            return finalSize;
        }

        /// <summary>
        /// Performs chart area layout.
        /// </summary>
        protected virtual void UpdateChartArea()
        {
            // The element tree is loaded once, on the first layout, then arranged on every update.
            if (!this.chartArea.IsTreeLoaded)
            {
                this.chartArea.LoadElementTree(this);
            }

            this.chartArea.Arrange();
        }

        /// <summary>
        /// Raises the <see cref="FrameworkElement.Initialized"/> event. This method is invoked whenever Code IsInitialized
        /// is set to true internally.
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Same default style key that ResetTheme applies.
            StyleManager.SetDefaultStyleKey(this, typeof(RadChartBase));
        }

        /// <summary>
        /// When overridden in a derived class, returns class-specific <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> subclass to represent the <see cref="T:System.Windows.Controls.Control"/> in the automation tree.
        /// </summary>
        /// <returns>
        /// The class-specific subclass of <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> that is used for the automation.
        /// </returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled gives no peer, Basic gives the base peer, and any other mode gives the
            // chart's own automation peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new RadChartBaseAutomationPeer(this);
            }
        }
        #endregion

        #region Non-Public Static Methods
        /// <summary>
        /// Shared by Palette and SelectionPalette. While unloaded, it only triggers nothing;
        /// OnLoaded subscribes to the current palettes later.
        /// </summary>
        private static void OnPaletteChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            var chartView = target as RadChartBase;
            if (!chartView.IsLoaded)
            {
                return;
            }

            var oldPalette = args.OldValue as ChartPalette;
            if (oldPalette != null)
            {
                oldPalette.Changed -= chartView.OnPaletteChanged;
            }

            var newPalette = args.NewValue as ChartPalette;
            if (newPalette != null)
            {
                newPalette.Changed += chartView.OnPaletteChanged;
            }

            // Every presenter on the surface receives a forced palette update.
            chartView.ProcessPaletteChanged(true);
        }

        private static void OnEmptyContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadChartBase owner = d as RadChartBase;
            // Values written through ChangePropertySilently by UpdateEmptyContent do not count as
            // user content.
            if (owner.changePropertySilently)
            {
                return;
            }

            // Setting null from outside hands EmptyContent back to the generated text.
            owner.userEmptyContent = e.NewValue != null;
        }

        private static void OnClipToBoundsPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            RadChartBase owner = target as RadChartBase;
            owner.OnClipToBoundsPropertyChanged((bool)args.NewValue);
        }

        /// <summary>
        /// Copies into a new list the children that match the predicate, so the source collection
        /// can be changed while the copy is used.
        /// </summary>
        private static List<UIElement> CreateUIElementList(UIElementCollection collection, Predicate<UIElement> predicate)
        {
            List<UIElement> result = new List<UIElement>();
            foreach (UIElement child in collection)
            {
                if (predicate(child))
                {
                    result.Add(child);
                }
            }
            return result;
        }

        private static bool ShouldRenderPresenter(PresenterBase presenter)
        {
            if (!presenter.IsTemplateApplied)
            {
                return false;
            }

            // A series is rendered when it is Visible or Hidden; Collapsed series, and any
            // presenter that is Hidden but not a series, are treated as not renderable.
            bool visible = presenter.Visibility == Visibility.Visible;
            visible |= presenter.Visibility == Visibility.Hidden && presenter is ChartSeries;
            return visible;
        }

        private static void EnsureLegendMarkerBrushes(List<PresenterBase> nonRenderablePresenters)
        {
            foreach (PresenterBase presenter in nonRenderablePresenters)
            {
                // Only series are updated, with a non-forced palette update.
                if (presenter is ChartSeries)
                {
                    presenter.UpdatePalette(false);
                }
            }
        }
        #endregion

        #region Private API

        /// <summary>
        /// This method is invoked when the one of the <see cref="ClipToBoundsProperty">ClipToBounds</see> property is changed.
        /// It sets the clipToBounds field so
        /// double negation is not applied to get the correct value.
        /// </summary>
        /// <param name="newValue">
        /// Indicates whether the <see cref="Decorator"/> clips its content.
        /// </param>
        private void OnClipToBoundsPropertyChanged(bool newValue)
        {
            this.clipToBounds = newValue;

            // Before load only the field changes; ArrangeOverride rebuilds the clip when the size
            // changes.
            if (this.IsLoaded)
            {
                this.UpdateClip();
            }
        }

        /// <summary>
        /// Moves the children of the previous template's render surface and label container into
        /// the new ones when the template instance changed, then invalidates if anything moved.
        /// </summary>
        private void TransferPreviouslyAttachedPresenters(Canvas oldRenderSurface, Canvas oldLabelContainer)
        {
            bool wasOldInstanceTransfered = false;
            if (oldRenderSurface != null &&
                !object.ReferenceEquals(this.renderSurface, oldRenderSurface))
            {
                List<UIElement> oldRenderSurfaceUnattachedPresenters = CreateUIElementList(oldRenderSurface.Children, child => true);
                this.renderSurface.TransferPreviouslyAttachedPresenters<ChartElementPresenter>(oldRenderSurfaceUnattachedPresenters);

                wasOldInstanceTransfered = true;
            }

            if (oldLabelContainer != null &&
                !object.ReferenceEquals(this.labelContainer, oldLabelContainer))
            {
                List<UIElement> oldLabelContainerUnattachedPresenters = CreateUIElementList(
                    oldLabelContainer.Children,
                    child => !object.ReferenceEquals(child, oldRenderSurface));
                this.labelContainer.TransferPreviouslyAttachedPresenters<Canvas>(oldLabelContainerUnattachedPresenters);

                wasOldInstanceTransfered = true;
            }

            if (wasOldInstanceTransfered)
            {
                // There are unattached presenters transfered by another instance.
                this.Invalidate();
            }
        }

        private void EnsurePendingInvalidateCallGetsExecuted()
        {
            // OnInvalidated leaves the flag set when the chart is not loaded; clearing it lets
            // Invalidate queue a new callback instead of returning early.
            if (this.invalidateScheduled)
            {
                this.invalidateScheduled = false;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Returns true and shows the EmptyContent placeholder if the chart has no series or data; otherwise hides it and returns false.
        /// </summary>
        private bool UpdateEmptyContent()
        {
            // The chart area may be empty if there is no data or series.
            bool isEmpty = !this.chartArea.IsTreeLoaded ||
                           this.chartArea.plotArea.dataPointCount == 0 ||
                           this.chartArea.plotArea.series.Count == 0;
            // The chart counts as empty when the tree is not loaded, when there are no data
            // points, or when there are no series.
            if (isEmpty)
            {
                this.emptyContentPresenter.Visibility = Visibility.Visible;
            }
            else
            {
                this.emptyContentPresenter.Visibility = Visibility.Collapsed;
                return false;
            }

            // Update the default empty content as long as there is no user custom value.
            if (!this.userEmptyContent)
            {
                // Generated text replaces the old value only when it differs, written silently so
                // userEmptyContent stays false.
                object oldEmptyContent = this.EmptyContent;
                object newEmptyContent = this.GenerateEmptyContent();

                if (!object.Equals(oldEmptyContent, newEmptyContent))
                {
                    this.ChangePropertySilently(EmptyContentProperty, newEmptyContent);
                }
            }

            return true;
        }

        private void AttachPaletteChangedEvent()
        {
            if (this.Palette != null)
            {
                this.Palette.Changed += this.OnPaletteChanged;
            }
        }

        private void DetachPaletteChangedEvent()
        {
            if (this.Palette != null)
            {
                this.Palette.Changed -= this.OnPaletteChanged;
            }
        }

        private void OnPaletteChanged(object sender, EventArgs e)
        {
            this.ProcessPaletteChanged(true);
        }

        private void UpdateClip()
        {
            if (this.clipToBounds)
            {
                RectangleGeometry clip = new RectangleGeometry();

                //// Rect accepts double values, but its fields are cast to float so use (int) to match more precisely.
                clip.Rect = new Rect(0, 0, (int)(this.availableSize.Width + 0.5), (int)(this.availableSize.Height + 0.5));
                this.Clip = clip;
            }
            else
            {
                this.Clip = null;
            }
        }

        /// <summary>
        /// Handles float.PositiveInfinity width or height
        /// that are not handled by the default Clip setter.
        /// </summary>
        private Size NormalizeAvailableSize(Size size)
        {
            // Infinite sizes are replaced by the Min sizes, then both sides are kept at least at
            // their minimum. Example: an infinite width with MinWidth 0 gives 0; a width of 50
            // with MinWidth 80 gives 80.
            double normalizedWidth = size.Width;
            if (double.IsInfinity(normalizedWidth))
            {
                normalizedWidth = this.MinWidth;
            }

            double normalizedHeight = size.Height;
            if (double.IsInfinity(normalizedHeight))
            {
                normalizedHeight = this.MinHeight;
            }

            normalizedWidth = Math.Max(this.MinWidth, normalizedWidth);
            normalizedHeight = Math.Max(this.MinHeight, normalizedHeight);

            return new Size(normalizedWidth, normalizedHeight);
        }

        private void OnInvalidated()
        {
            // When any precondition fails, the flag stays set so a later arrange or
            // EnsurePendingInvalidateCallGetsExecuted picks the update up.
            if (!this.IsLoaded || !this.IsTemplateApplied || !this.isArranged)
            {
                return;
            }

            if (this.invalidateScheduled)
            {
                this.invalidateScheduled = false;
                this.CallUpdateUI();
            }
        }

        private void CallUpdateUI()
        {
            // While set, the Zoom and PanOffset change callbacks do not recompute the zoom ranges,
            // because here those values are derived from the ranges.
            this.suppressZoomRangeUpdates = true;
            // Example: a horizontal range of 0.25 to 0.75 gives a zoom width of 1 / 0.5 = 2; a
            // value close to the cached zoom keeps the cached value, so rounding noise does not
            // produce a new Zoom.
            double zoomWidth = (double)(1m / (this.horizontalZoomRange.maximum - this.horizontalZoomRange.minimum));
            zoomWidth = RadMath.AreClose(zoomWidth, this.zoomCache.Width) ? this.zoomCache.Width : zoomWidth;
            double zoomHeight = (double)(1m / (this.verticalZoomRange.maximum - this.verticalZoomRange.minimum));
            zoomHeight = RadMath.AreClose(zoomHeight, this.zoomCache.Height) ? this.zoomCache.Height : zoomHeight;
            this.Zoom = new Size(zoomWidth, zoomHeight);

            // Example: range minimum 0.25, plot width 400 and zoom 2 give a pan offset X of -0.25
            // * 400 * 2 = -200.
            double xPanOffset = -(double)this.horizontalZoomRange.minimum * this.plotAreaLayoutSlot.Width * this.zoomCache.Width;
            xPanOffset = RadMath.AreClose(xPanOffset, this.panOffsetCache.X) ? this.panOffsetCache.X : xPanOffset;
            // Example: vertical maximum 0.5, plot height 300 and zoom 2 give -(1 - 0.5) * 300 * 2
            // = -300.
            double yPanOffset = -(double)(1 - this.verticalZoomRange.maximum) * this.plotAreaLayoutSlot.Height * this.zoomCache.Height;
            yPanOffset = RadMath.AreClose(yPanOffset, this.panOffsetCache.Y) ? this.panOffsetCache.Y : yPanOffset;
            this.PanOffset = new Point(xPanOffset, yPanOffset);

            // Range updates are re-enabled before the chart area is arranged and the presenters
            // are updated.
            this.suppressZoomRangeUpdates = false;
            this.UpdateChartArea();

            // The layout context carries the size, zoom, pan offset and clip after they were
            // synced above, and whether the chart is empty.
            ChartLayoutContext updateContext = new ChartLayoutContext(this.availableSize, this.zoomCache, this.panOffsetCache, this.PlotAreaClip)
            {
                IsEmpty = this.UpdateEmptyContent()
            };

            // Z-indexes are refreshed only when a presenter was added since the last pass.
            this.UpdateZIndexes();
            this.BeginUpdateUI(updateContext);
            this.UpdateUI(updateContext);

            this.UpdateLegendItemsIfNeeded();

            this.CallBehaviorsUpdateUI();

            // UIUpdated is raised after behaviors are updated, and PlotAreaClipChanged only when
            // the clip changed.
            this.OnUIUpdated();

            this.EnsurePlotAreaClipChanged();
        }

        private void CallBehaviorsUpdateUI()
        {
            foreach (ChartBehavior behavior in this.behaviorsCache)
            {
                behavior.UpdateUICore();
            }
        }

        private void ArrangeSeriesLabels(List<PresenterBase> renderElements)
        {
            // Labels are gathered only from renderable series.
            var labelPositionInfos = new List<ChartSeriesLabelPositionInfo>();
            foreach (PresenterBase presenter in renderElements)
            {
                ChartSeries series = presenter as ChartSeries;
                if (series != null)
                {
                    labelPositionInfos.AddRange(series.LabelPositionInfoList);
                }
            }

            {
                ChartSmartLabelsStrategyBase strategy = this.GetSmartLabelsStrategy();

                foreach (ChartSeriesLabelPositionInfo positionInfo in labelPositionInfos)
                {
                    // Every label's final slot and connector are reset, so positions from the
                    // previous pass are not reused.
                    positionInfo.FinalLayoutSlot = RadRect.Empty;
                    positionInfo.Connector = null;
                }

                // With no smart-labels strategy, each label keeps its default slot.
                if (strategy != null)
                {
                    strategy.CalculateLabelsPositions(this.PlotAreaClip, new ReadOnlyCollection<ChartSeriesLabelPositionInfo>(labelPositionInfos));
                }
                else
                {
                    foreach (ChartSeriesLabelPositionInfo positionInfo in labelPositionInfos)
                    {
                        positionInfo.FinalLayoutSlot = positionInfo.DefaultLayoutSlot;
                    }
                }

                // Prepared labels are arranged for every series in SeriesInternal, including
                // series that were not rendered.
                foreach (ChartSeries series in this.SeriesInternal)
                {
                    series.ArrangePreparedLabels();
                    series.ArrangeLabelConnectors();
                }
            }
        }

        private void RenderSeries(ChartLayoutContext context)
        {
            // Several series can share one render target; the set makes sure each target is
            // invalidated once per pass.
            HashSet<IRenderTarget> renderTargets = new HashSet<IRenderTarget>();
            foreach (ChartSeries series in this.SeriesInternal)
            {
                var targetSeries = series as PointTemplateSeries;
                if (targetSeries == null)
                {
                    // Series that are not a PointTemplateSeries have no shared render target and
                    // are skipped.
                    continue;
                }

                renderTargets.Add(targetSeries.sharedRenderTarget);
            }

            foreach (var renderTarget in renderTargets)
            {
                renderTarget.Invalidate(context);
            }
        }

        private void UpdateAxesActualRangeProperties()
        {
            List<Axis> axes = new List<Axis>();
            // Axes are collected first and then updated, so the children collection is not walked
            // while axis models update.
            foreach (UIElement child in this.renderSurface.Children)
            {
                Axis axis = child as Axis;
                if (axis != null)
                {
                    axes.Add(axis);
                }
            }

            foreach (Axis axis in axes)
            {
                axis.model.UpdateActualRangeProperties();
            }
        }

        /// <summary>
        /// Set by OnPresenterAdded and cleared by UpdateZIndexes.
        /// </summary>
        private bool isUpdateZIndexesScheduled;

        private void ScheduleUpdateZIndexes()
        {
            this.isUpdateZIndexesScheduled = true;
        }

        private void UpdateZIndexes()
        {
            if (!this.isUpdateZIndexesScheduled)
            {
                return;
            }
            this.isUpdateZIndexesScheduled = false;

            foreach (ChartSeries series in this.SeriesInternal)
            {
                series.UpdateZIndex();
            }
        }

        private void AddUnattachedPresenter(ChartElementPresenter presenter)
        {
            this.AddLogicalChild(presenter);
            this.unattachedPresenters.Add(presenter);

            // Point template and pie series are also inserted at their SeriesInternal index, so
            // the attach order can follow series order.
            if (presenter is PointTemplateSeries || presenter is PieSeries)
            {
                ChartSeries series = (ChartSeries)presenter;
                int insertionIdx = this.SeriesInternal.IndexOf(series);
                this.unattachedSeries.Insert(insertionIdx, series);
            }
        }

        /// <summary>
        /// Walks the queued presenters in order; every slot that holds a tracked series takes the
        /// next series from unattachedSeries, so series come out in SeriesInternal order while
        /// other presenters keep their places. Example: if s1 was queued before s0, but s0 sits at
        /// SeriesInternal index 0, the result lists s0, then s1.
        /// </summary>
        private void EnsureUnattachedPresenters()
        {
            if (this.unattachedPresenters.Count == 0)
            {
                return;
            }

            int currentSeries = 0;
            List<ChartElementPresenter> localPresenters = new List<ChartElementPresenter>();
            foreach (ChartElementPresenter presenter in this.unattachedPresenters)
            {
                if (this.unattachedSeries.Contains(presenter))
                {
                    localPresenters.Add(this.unattachedSeries[currentSeries]);
                    currentSeries++;
                }
                else
                {
                    localPresenters.Add(presenter);
                }
            }

            foreach (ChartElementPresenter presenter in localPresenters)
            {
                // Each presenter stops being a logical child of the chart before it is added to
                // the render surface.
                this.RemoveLogicalChild(presenter);

                this.renderSurface.Children.Add(presenter);
                presenter.Attach(this);
            }

            // Both lists are cleared, so a later template change does not attach them again.
            this.unattachedPresenters.Clear();
            this.unattachedSeries.Clear();
        }

        private void EnsurePlotAreaClipChanged()
        {
            RadRect clip = this.PlotAreaClip;
            // The event is raised only when the clip differs from the last one reported.
            if (this.lastPlotAreaClip != clip)
            {
                this.lastPlotAreaClip = clip;
                if (this.PlotAreaClipChanged != null)
                {
                    this.PlotAreaClipChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Resets the theme.
        /// </summary>
        public void ResetTheme()
        {
            // Re-applies the same default style key as OnInitialized.
            StyleManager.SetDefaultStyleKey(this, typeof(RadChartBase));
        }

        #endregion
    }
}
