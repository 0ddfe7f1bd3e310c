/*
 * Hosts a 3D Cartesian chart as a WPF control. It keeps the public parts (three axes, a grid, a
 * series collection, behaviors, camera, lights and palette) in step with a CartesianChart3DModel,
 * and places each part's visual on a canvas taken from the control template. Property callbacks
 * and collection handlers mirror each part into the model and attach it to or detach it from the
 * chart and the render surface; while no surface exists, parts are kept as logical children
 * instead. Redraws run through UpdateUI, which ArrangeOverride calls directly and ScheduleUpdateUI
 * queues once on the dispatcher when the camera, palette or model asks for one. Each redraw builds
 * one update context from the camera projection and surface size, then updates the model,
 * viewport, axes, series and grid in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Windows;
using System.Windows.Media;
using System.Windows.Automation.Peers;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents an area for plotting charts, which visualizes DataPoints in a 3D Cartesian coordinated system.
    /// </summary>
    [TelerikToolboxCategory("Data Visualization")]
    [TemplatePart(Name = RenderSurfacePartName, Type = typeof(Canvas))]
    [LicenseProvider(typeof(Telerik.Licensing.TelerikLicenseProvider))]
    public class RadCartesianChart3D : Control, IModelOwner3D
    {
        /// <summary>
        /// Name of the Canvas in the control template that becomes the render surface.
        /// UpdateRenderSurface looks it up after each template application and treats a missing or
        /// non-Canvas part as no surface.
        /// </summary>
        internal const string RenderSurfacePartName = "PART_RenderSurface";

        #region Grid

        /// <summary>
        /// Gets the collection of <see cref="Chart3DBehavior"/>s for a 3D chart.
        /// </summary>
        public Chart3DBehaviorCollection Behaviors
        {
            get
            {
                return this.behaviors;
            }
        }

        /// <summary>
        /// Keeps each behavior's link to this chart in step with the collection. Inserted behaviors
        /// are given the chart and, if one exists, the current render surface; removed ones get
        /// null for both. A replace is handled as a remove of the old item followed by an insert of
        /// the new one. A clear detaches every item listed in ClearedItems, and actions not in the
        /// switch are ignored.
        /// </summary>
        private void Behaviors_CollectionModified(object sender, CollectionModifiedEventArgs e)
        {
            switch (e.Action)
            {
                case CollectionModifiedAction.ClearItems:
                    {
                        foreach (Chart3DBehavior behavior in e.ClearedItems)
                        {
                            this.OnRemoveItem(behavior);
                        }

                        break;
                    }
                case CollectionModifiedAction.InsertItem:
                    {
                        this.OnInsertItem((Chart3DBehavior)e.NewItem);
                        break;
                    }
                case CollectionModifiedAction.RemoveItem:
                    {
                        this.OnRemoveItem((Chart3DBehavior)e.OldItem);
                        break;
                    }
                case CollectionModifiedAction.ReplaceItem:
                    {
                        this.OnRemoveItem((Chart3DBehavior)e.OldItem);
                        this.OnInsertItem((Chart3DBehavior)e.NewItem);

                        break;
                    }
            }
        }

        /// <summary>
        /// The chart comes first and the surface second, so a behavior already knows its chart when
        /// it sees the surface. When no surface exists yet, the surface notice comes later from
        /// NotifyBehaviorsForRenderSurfaceChanged.
        /// </summary>
        private void OnInsertItem(Chart3DBehavior behavior)
        {
            behavior.OnChartChanged(this);

            if (this.renderSurface != null)
            {
                behavior.OnChartRenderSurfaceChanged(null, this.renderSurface);
            }
        }

        /// <summary>
        /// Mirror of OnInsertItem: the behavior loses the chart, then is told the surface went from
        /// the current one to null.
        /// </summary>
        private void OnRemoveItem(Chart3DBehavior behavior)
        {
            behavior.OnChartChanged(null);

            if (this.renderSurface != null)
            {
                behavior.OnChartRenderSurfaceChanged(this.renderSurface, null);
            }
        }

        /// <summary>
        /// Called after the renderSurface field already holds the new canvas, so each behavior gets
        /// the old and new surfaces as a pair. The new one may be null when the template lacks the
        /// part.
        /// </summary>
        private void NotifyBehaviorsForRenderSurfaceChanged(Canvas oldRenderSurface)
        {
            foreach (Chart3DBehavior behavior in this.behaviors)
            {
                behavior.OnChartRenderSurfaceChanged(oldRenderSurface, this.renderSurface);
            }
        }

        /// <summary>
        /// Gets the instance of the <see cref="Grid"/> that is being visualized.
        /// </summary>
        public CartesianChart3DGrid Grid
        {
            get
            {
                return (CartesianChart3DGrid)this.GetValue(GridProperty);
            }
            set
            {
                this.SetValue(GridProperty, value);
            }
        }

        /// <summary>
        /// Reached through the dependency property system, so it fires only when the value changes;
        /// the new value may be null.
        /// </summary>
        private static void GridPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            RadCartesianChart3D chart = (RadCartesianChart3D)target;
            chart.OnGridChanged((CartesianChart3DGrid)args.NewValue);
        }

        /// <summary>
        /// The old grid is detached from the surface before the chart, and the new one is attached
        /// to the chart before the surface, so a part is never on the surface while it lacks a
        /// chart. The model's grid is set to the new grid's model or to null, keeping the model and
        /// the visible part paired. Every helper tolerates null, so clearing the grid just detaches
        /// the old one.
        /// </summary>
        private void OnGridChanged(CartesianChart3DGrid grid3D)
        {
            this.RemoveChartPartFromRenderSurface(this.grid);
            RemoveChartPartFromChart(this.grid);

            this.grid = grid3D;

            this.model.Grid = this.grid != null ? this.grid.Model : null;

            this.AddChartPartToChart(this.grid);
            this.AddChartPartToRenderSurface(this.grid);
        }

        /// <summary>
        /// The grid is optional; with none set, the redraw skips it.
        /// </summary>
        private void UpdateGrid(ChartUpdateContext3D context)
        {
            if (this.grid != null)
            {
                this.grid.UpdateUI(context);
            }
        }

        #endregion

        #region Series

        /// <summary>
        /// Gets the collection of <see cref="CartesianSeries3D"/> that need to be displayed on the <see cref="RadCartesianChart3D"/>.
        /// </summary>
        public ObservableCollection<CartesianSeries3D> Series
        {
            get
            {
                return this.series;
            }
        }

        /// <summary>
        /// Used when the render surface is swapped. This method and the next move every series
        /// visual between canvases without touching model.series.
        /// </summary>
        private void AddChartSeriesToRenderSurface()
        {
            foreach (CartesianSeries3D s in this.series)
            {
                this.AddChartPartToRenderSurface(s);
            }
        }

        private void RemoveChartSeriesFromRenderSurface()
        {
            foreach (CartesianSeries3D s in this.series)
            {
                this.RemoveChartPartFromRenderSurface(s);
            }
        }

        /// <summary>
        /// Every series updates against the one context built for this redraw, so all of them share
        /// the same projection and sizes.
        /// </summary>
        private void UpdateSeries(ChartUpdateContext3D context)
        {
            foreach (CartesianSeries3D s in this.series)
            {
                s.UpdateUI(context);
            }
        }

        /// <summary>
        /// Mirrors a change in Series into model.series, which is kept at the same indices, and
        /// attaches or detaches the series visuals. arrangeInvalidateStartIndex records the first
        /// index whose position may have changed; for a Reset it stays 0. After the switch, a fresh
        /// copy of Series is stored so the next Reset can detach what was there before. When a
        /// palette is set, series from that index on lose their arrange state, because their
        /// material depends on their index.
        /// </summary>
        private void Series_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            int arrangeInvalidateStartIndex = 0;

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    this.HandleSeriesAdded(e.NewStartingIndex, e.NewItems);
                    // Added items start at NewStartingIndex, so series before it keep their index
                    // and therefore their palette material.
                    arrangeInvalidateStartIndex = e.NewStartingIndex;
                    break;
                case NotifyCollectionChangedAction.Move:
                    this.HandleSeriesMoved(e);
                    // A move shifts every item between the two indices, so invalidation starts at
                    // the lower one: moving index 5 to 2 invalidates from 2.
                    arrangeInvalidateStartIndex = Math.Min(e.NewStartingIndex, e.OldStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    this.HandleSeriesRemoved(e.OldStartingIndex, e.OldItems);
                    arrangeInvalidateStartIndex = e.OldStartingIndex;
                    break;
                case NotifyCollectionChangedAction.Replace:
                    this.HandleSeriesReplaced(e);
                    arrangeInvalidateStartIndex = e.NewStartingIndex;
                    break;
                case NotifyCollectionChangedAction.Reset:
                    this.HandleSeriesReset();
                    break;
            }

            this.seriesBackup = new List<CartesianSeries3D>(this.series);

            // Example: adding one series at index 1 to four existing ones marks indices 1 through
            // 4, so the shifted series pick up their new palette entries while series 0 keeps its
            // arrange state.
            if (this.Palette != null)
            {
                this.MarkSeriesArrangeAsInvalid(arrangeInvalidateStartIndex);
            }
        }

        /// <summary>
        /// Inserts each new series' model at consecutive indices starting at startingIndex, so two
        /// series added at 3 put their models at 3 and 4, matching Series. Each series is then
        /// given the chart and placed on the surface, or added as a logical child if there is no
        /// surface yet. Reset calls this with index 0 and the whole collection.
        /// </summary>
        private void HandleSeriesAdded(int startingIndex, IList seriesList)
        {
            int insertIndex = startingIndex;
            foreach (CartesianSeries3D series in seriesList)
            {
                this.model.series.Insert(insertIndex, series.model);

                this.AddChartPartToChart(series);
                this.AddChartPartToRenderSurface(series);

                insertIndex++;
            }
        }

        /// <summary>
        /// Only the model list changes for a move, because the series visuals stay where they are
        /// on the surface. This handles a single moved item, the form ObservableCollection.Move
        /// raises; equal indices mean nothing to do.
        /// </summary>
        private void HandleSeriesMoved(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldStartingIndex != e.NewStartingIndex)
            {
                CartesianSeries3DModel movedSeries = this.model.series[e.OldStartingIndex];

                this.model.series.RemoveAt(e.OldStartingIndex);
                this.model.series.Insert(e.NewStartingIndex, movedSeries);
            }
        }

        /// <summary>
        /// Removes one model at startingIndex per removed series rather than advancing the index,
        /// because each removal shifts the next model into that slot: three series removed from 2
        /// take model index 2 three times. Each series is taken off the surface before it loses the
        /// chart.
        /// </summary>
        private void HandleSeriesRemoved(int startingIndex, IList seriesList)
        {
            foreach (CartesianSeries3D series in seriesList)
            {
                this.model.series.RemoveAt(startingIndex);

                this.RemoveChartPartFromRenderSurface(series);
                RemoveChartPartFromChart(series);
            }
        }

        /// <summary>
        /// Removal comes first so the old models are gone before the new ones are inserted at the
        /// same position.
        /// </summary>
        private void HandleSeriesReplaced(NotifyCollectionChangedEventArgs e)
        {
            this.HandleSeriesRemoved(e.OldStartingIndex, e.OldItems);
            this.HandleSeriesAdded(e.NewStartingIndex, e.NewItems);
        }

        /// <summary>
        /// seriesBackup holds the contents from before the reset, so removing them from index 0
        /// empties model.series and detaches their visuals. The current contents are then added
        /// from 0. seriesBackup is null only before the first collection change, when there is
        /// nothing to remove.
        /// </summary>
        private void HandleSeriesReset()
        {
            if (this.seriesBackup != null)
            {
                this.HandleSeriesRemoved(0, this.seriesBackup);
            }

            this.HandleSeriesAdded(0, this.series);
        }

        #endregion

        #region Axes

        /// <summary>
        /// Gets or sets the <see cref="ChartAxis3D"/> that is used for the X-axis.
        /// </summary>
        public ChartAxis3D XAxis
        {
            // Returns the field set by OnXAxisChanged rather than reading the dependency property;
            // the two match once the callback has run. YAxis and ZAxis work the same way.
            get
            {
                return this.xAxis;
            }
            set
            {
                this.SetValue(XAxisProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ChartAxis3D"/> that is used for the Y-axis.
        /// </summary>
        public ChartAxis3D YAxis
        {
            get
            {
                return this.yAxis;
            }
            set
            {
                this.SetValue(YAxisProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ChartAxis3D"/> that is used for the Z-axis.
        /// </summary>
        public ChartAxis3D ZAxis
        {
            get
            {
                return this.zAxis;
            }
            set
            {
                this.SetValue(ZAxisProperty, value);
            }
        }

        /// <summary>
        /// These static callbacks for the three axis properties forward the new value to the
        /// instance handler for that axis.
        /// </summary>
        private static void XAxisChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            RadCartesianChart3D chart = (RadCartesianChart3D)target;
            chart.OnXAxisChanged((ChartAxis3D)args.NewValue);
        }

        private static void YAxisChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            RadCartesianChart3D chart = (RadCartesianChart3D)target;
            chart.OnYAxisChanged((ChartAxis3D)args.NewValue);
        }

        private static void ZAxisChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            RadCartesianChart3D chart = (RadCartesianChart3D)target;
            chart.OnZAxisChanged((ChartAxis3D)args.NewValue);
        }

        /// <summary>
        /// Same order as OnGridChanged (detach, swap, attach), with the model's X axis set to the
        /// new axis model or null. The Y and Z handlers below follow the same pattern with their
        /// own fields and model slots.
        /// </summary>
        private void OnXAxisChanged(ChartAxis3D axis)
        {
            this.RemoveChartPartFromRenderSurface(this.xAxis);
            RemoveChartPartFromChart(this.xAxis);

            this.xAxis = axis;

            this.model.XAxis = this.xAxis != null ? this.xAxis.Model : null;

            this.AddChartPartToChart(this.xAxis);
            this.AddChartPartToRenderSurface(this.xAxis);
        }

        private void OnYAxisChanged(ChartAxis3D axis)
        {
            this.RemoveChartPartFromRenderSurface(this.yAxis);
            RemoveChartPartFromChart(this.yAxis);

            this.yAxis = axis;

            this.model.YAxis = this.yAxis != null ? this.yAxis.Model : null;

            this.AddChartPartToChart(this.yAxis);
            this.AddChartPartToRenderSurface(this.yAxis);
        }

        private void OnZAxisChanged(ChartAxis3D axis)
        {
            this.RemoveChartPartFromRenderSurface(this.zAxis);
            RemoveChartPartFromChart(this.zAxis);

            this.zAxis = axis;

            this.model.ZAxis = this.zAxis != null ? this.zAxis.Model : null;

            this.AddChartPartToChart(this.zAxis);
            this.AddChartPartToRenderSurface(this.zAxis);
        }

        /// <summary>
        /// Null axes are skipped by the part helpers, so this method and the next work with any
        /// subset of the three axes set.
        /// </summary>
        private void AddChartAxesToRenderSurface()
        {
            this.AddChartPartToRenderSurface(this.xAxis);
            this.AddChartPartToRenderSurface(this.yAxis);
            this.AddChartPartToRenderSurface(this.zAxis);
        }

        private void RemoveChartAxesFromRenderSurface()
        {
            this.RemoveChartPartFromRenderSurface(this.xAxis);
            this.RemoveChartPartFromRenderSurface(this.yAxis);
            this.RemoveChartPartFromRenderSurface(this.zAxis);
        }

        /// <summary>
        /// Axes take no update context, unlike series and grid. UpdateUI calls this after the model
        /// and the viewport have been updated.
        /// </summary>
        private void UpdateAxes()
        {
            if (this.xAxis != null)
            {
                xAxis.UpdateUI();
            }

            if (this.yAxis != null)
            {
                yAxis.UpdateUI();
            }

            if (this.zAxis != null)
            {
                zAxis.UpdateUI();
            }
        }

        /// <summary>
        /// Lets the model request a redraw through the same coalescing path the camera and palette
        /// use.
        /// </summary>
        void IModelOwner3D.ScheduleUpdateUI()
        {
            this.ScheduleUpdateUI();
        }

        RadSize IModelOwner3D.MeasureLabel(ILabelModel3D labelModel)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Contains the formal definitions of each property defined by the <see cref="T:Telerik.Windows.Controls.RadCartesianChart3D"/> class.
        /// </summary>
        public static readonly DependencyProperty GridProperty = DependencyProperty.Register("Grid", typeof(CartesianChart3DGrid), typeof(RadCartesianChart3D), new PropertyMetadata(GridPropertyChanged));

        /// <summary>
        /// Contains the formal definitions of each property defined by the <see cref="T:Telerik.Windows.Controls.RadCartesianChart3D"/> class.
        /// </summary>
        public static readonly DependencyProperty XAxisProperty = DependencyProperty.Register("XAxis", typeof(ChartAxis3D), typeof(RadCartesianChart3D), new PropertyMetadata(null, XAxisChanged));

        /// <summary>
        /// Contains the formal definitions of each property defined by the <see cref="T:Telerik.Windows.Controls.RadCartesianChart3D"/> class.
        /// </summary>
        public static readonly DependencyProperty YAxisProperty = DependencyProperty.Register("YAxis", typeof(ChartAxis3D), typeof(RadCartesianChart3D), new PropertyMetadata(null, YAxisChanged));

        /// <summary>
        /// Contains the formal definitions of each property defined by the <see cref="T:Telerik.Windows.Controls.RadCartesianChart3D"/> class.
        /// </summary>
        public static readonly DependencyProperty ZAxisProperty = DependencyProperty.Register("ZAxis", typeof(ChartAxis3D), typeof(RadCartesianChart3D), new PropertyMetadata(null, ZAxisChanged));

        /// <summary>
        /// Contains the formal definitions of each property defined by the <see cref="T:Telerik.Windows.Controls.RadCartesianChart3D"/> class.
        /// </summary>
        public static readonly DependencyProperty CameraProperty = DependencyProperty.Register(
            "Camera",
            typeof(Camera),
            typeof(RadCartesianChart3D),
            new PropertyMetadata(CameraPropertyChanged));

        /// <summary>
        /// Contains the formal definitions of each property defined by the <see cref="T:Telerik.Windows.Controls.RadCartesianChart3D"/> class.
        /// </summary>
        public static readonly DependencyProperty PlotAreaSizeProperty = DependencyProperty.Register(
            "PlotAreaSize",
            typeof(Size3D),
            typeof(RadCartesianChart3D),
            new PropertyMetadata(Math3D.ConvertToSize3D(CartesianChart3DModel.DefaultPlotAreaSize), PlotAreaSizePropertyChanged));

        /// <summary>
        /// Contains the formal definitions of each property defined by the <see cref="T:Telerik.Windows.Controls.RadCartesianChart3D"/> class.
        /// </summary>
        public static readonly DependencyProperty TooltipTemplateProperty = DependencyProperty.Register(
            "TooltipTemplate",
            typeof(DataTemplate),
            typeof(RadCartesianChart3D),
            new PropertyMetadata());

        /// <summary>
        /// Contains the formal definitions of each property defined by the <see cref="T:Telerik.Windows.Controls.RadCartesianChart3D"/> class.
        /// </summary>
        public static readonly DependencyProperty PaletteProperty = DependencyProperty.Register(
            "Palette",
            typeof(MaterialCollection),
            typeof(RadCartesianChart3D),
            new System.Windows.PropertyMetadata(new PropertyChangedCallback(PaletteChanged)));

        #endregion

        #region Fields

        /// <summary>
        /// Properties whose changes OnPropertyChanged also reports through PropertyChangedInternal;
        /// the static constructor adds only PlotAreaSize. Camera changes are raised separately from
        /// OnCameraChanged, because the camera lives in its own field.
        /// </summary>
        internal static HashSet<DependencyProperty> trackableProperties;

        internal Viewport3DManager viewportManager;

        /// <summary>
        /// Non-visual chart model that receives the axis, grid, series and plot-size values
        /// mirrored from this control.
        /// </summary>
        internal CartesianChart3DModel model;
        /// <summary>
        /// Created lazily by GetDefaultSeriesMaterial and shared by every chart instance, which is
        /// why the material is frozen.
        /// </summary>
        private static Material defaultSeriesMaterial;

        /// <summary>
        /// Set when a dispatcher callback is queued and cleared at the start of UpdateUI. Several
        /// notifications in a row therefore cause one redraw, and a direct UpdateUI from
        /// ArrangeOverride turns the queued callback into a no-op.
        /// </summary>
        private bool isUpdateUIScheduled;

        /// <summary>
        /// Canvas from the template. It is null until the template is applied, or when the template
        /// lacks the part; while it is null, parts are kept as logical children and no redraw
        /// happens.
        /// </summary>
        private Canvas renderSurface;

        private Chart3DBehaviorCollection behaviors;
        private CartesianChart3DGrid grid;
        private ObservableCollection<CartesianSeries3D> series;
        /// <summary>
        /// Copy of Series taken after every collection change, used only by HandleSeriesReset.
        /// </summary>
        private List<CartesianSeries3D> seriesBackup;

        private ChartAxis3D xAxis;
        private ChartAxis3D yAxis;
        private ChartAxis3D zAxis;
        private ObservableCollection<Light> lights;
        /// <summary>
        /// Used by ActualLights only while Lights is empty.
        /// </summary>
        private IEnumerable<Light> fallbackLights;
        private Camera camera;
        /// <summary>
        /// Maps a screen point to the data point found there. It is cleared on every UpdateUI, so
        /// results never outlive the rendering they came from; misses are stored too, as whatever
        /// HitTest returned.
        /// </summary>
        private Dictionary<Point, DataPoint3D> hitTestCache;
        /// <summary>
        /// Mirror of PaletteProperty kept by PaletteChanged, read by the Palette getter and by
        /// GetMaterial.
        /// </summary>
        private MaterialCollection palette;

        #endregion

        #region Initialization

        /// <summary>
        /// Overrides the default style key so the control's own style and template, with its render
        /// surface part, are picked up. It also registers the properties tracked by
        /// OnPropertyChanged.
        /// </summary>
        static RadCartesianChart3D()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadCartesianChart3D), new FrameworkPropertyMetadata(typeof(RadCartesianChart3D)));

            trackableProperties = new HashSet<DependencyProperty>();
            trackableProperties.Add(PlotAreaSizeProperty);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadCartesianChart3D"/> class.
        /// </summary>
        public RadCartesianChart3D()
        {
            TelerikLicense.Verify(this);

            // The model is created before the Series collection and its handler, because
            // Series_CollectionChanged writes into model.series.
            this.model = new CartesianChart3DModel(this);

            this.series = new ObservableCollection<CartesianSeries3D>();
            this.series.CollectionChanged += this.Series_CollectionChanged;

            this.lights = new ObservableCollection<Light>();

            // The behavior collection reports changes through CollectionModified, whose
            // ClearedItems lets a clear detach every behavior.
            this.behaviors = new Chart3DBehaviorCollection();
            ((ITrackableCollection)this.behaviors).CollectionModified += this.Behaviors_CollectionModified;
            // Sets the camera field and subscribes to its Changed event directly, without going
            // through CameraProperty. As a result, Camera returns this camera while the dependency
            // property keeps its unset value.
            this.InitializeDefaultCamera();

            byte diffuseColor = 255;
            byte ambientColor = 51;

            // These lights apply only when Lights is empty: a directional light pointing along the
            // same vector as the default camera's LookDirection, plus an ambient light.
            this.fallbackLights = new Light[]
            {
                new DirectionalLight(Color.FromArgb(136, diffuseColor, diffuseColor, diffuseColor), new Vector3D(-1174, 2034, -855)),
                new AmbientLight(Color.FromArgb(136, ambientColor, ambientColor, ambientColor))
            };

            // The viewport manager receives the render surface later, in UpdateRenderSurface.
            this.viewportManager = new Viewport3DManager(this);
            this.hitTestCache = new Dictionary<Point, DataPoint3D>();
        }

        /// <summary>
        /// Raised for tracked dependency properties and for camera replacement, carrying only the
        /// property that changed.
        /// </summary>
        internal event EventHandler<PropertyChangedInternalEventArgs> PropertyChangedInternal;

        /// <summary>
        /// Raised at the end of every UpdateUI that reached a render surface, after the axes,
        /// series and grid have been updated.
        /// </summary>
        internal event EventHandler UIUpdated;

        /// <summary>
        /// Represents the camera that positions the user's view of the 3D scene.
        /// </summary>
        public Camera Camera
        {
            // Returns the field, which the constructor sets to a default perspective camera, so it
            // stays non-null until a null camera is set.
            get
            {
                return this.camera;
            }
            set
            {
                this.SetValue(CameraProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the actual size of the chart's plot area along the given axis.  The value is also affected by Camera's projection matrix, hence also by the chart's View size.
        /// </summary>
        [TypeConverter(typeof(ChartSize3DConverter))]
        public Size3D PlotAreaSize
        {
            // The callback copies each value into model.PlotAreaSize. The default value is the
            // model's default converted to Size3D, so both agree before any value is set.
            get
            {
                return (Size3D)this.GetValue(PlotAreaSizeProperty);
            }
            set
            {
                this.SetValue(PlotAreaSizeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the default DataTemplate that is used for the tooltips of the chart series and the chart legends.
        /// </summary>        
        /// <value>
        /// The DataTemplate used for the tooltips and the legends.
        /// </value>
        public DataTemplate TooltipTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(TooltipTemplateProperty);
            }
            set
            {
                this.SetValue(TooltipTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets the lights used in the scene.
        /// </summary>
        public ObservableCollection<Light> Lights
        {
            get
            {
                return this.lights;
            }
        }

        /// <summary>
        /// Gets or sets the default palette for the chart series.  Only one Material is used per series.  The index of a series corresponds to the index of the Material from the palette.  The same Material is used for the series added in the Series.
        /// </summary>        
        /// <value>
        /// The palette that contains the Materials that will be used when plotting the chart series.
        /// </value>
        [TypeConverter(typeof(Chart3DPaletteConverter))]
        public MaterialCollection Palette
        {
            // Returns the field kept by PaletteChanged, not GetValue.
            get
            {
                return this.palette;
            }
            set
            {
                this.SetValue(PaletteProperty, value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Yields the two fallback lights when Lights is empty and otherwise exactly the items in
        /// Lights; in the empty case the second loop yields nothing. Because it is an iterator, it
        /// reads Lights anew each time it is enumerated.
        /// </summary>
        internal IEnumerable<Light> ActualLights
        {
            get
            {
                if (this.lights.Count == 0)
                {
                    foreach (Light fallbackLight in this.fallbackLights)
                    {
                        yield return fallbackLight;
                    }
                }

                foreach (Light light in this.lights)
                {
                    yield return light;
                }
            }
        }

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Each template application may bring a different render surface canvas, so the parts
            // are moved over right after the base call.
            base.OnApplyTemplate();

            this.UpdateRenderSurface();
        }

        /// <summary>
        /// Combines a diffuse layer from the given brush with a fixed specular layer. Freezing
        /// makes the material immutable so it can be shared, as the static default material is.
        /// </summary>
        internal static Material CreateSeriesMaterial(Brush brush)
        {
            // The series is rendered mostly using diffuse color with some specular lighting
            MaterialGroup material = new MaterialGroup();
            material.Children.Add(new DiffuseMaterial(brush));
            material.Children.Add(new SpecularMaterial(new SolidColorBrush(new Color { A = 0xBF, R = 0x44, G = 0x44, B = 0x44 }), 10));
            material.Freeze();
            return material;
        }

        /// <summary>
        /// Grid elements get a fixed dark diffuse layer plus an emissive layer in the given color,
        /// frozen like the series material.
        /// </summary>
        internal static Material CreateGridElementMaterial(Color color)
        {
            // The grid element is rendered mostly using emissive color (visible indepentendly of the lighting) with some diffuse lighting
            MaterialGroup material = new MaterialGroup();
            material.Children.Add(new DiffuseMaterial(new SolidColorBrush(new Color { A = 0xDE, R = 0x0B, G = 0x0B, B = 0x0B })));
            material.Children.Add(new EmissiveMaterial(new SolidColorBrush(color)));
            material.Freeze();
            return material;
        }

        /// <summary>
        /// Queues one UpdateUI on the dispatcher and ignores further calls until it runs or a
        /// direct UpdateUI clears the flag. It does nothing without a render surface, since
        /// UpdateUI would return at once; once a surface exists, ArrangeOverride draws directly.
        /// </summary>
        internal void ScheduleUpdateUI()
        {
            if (this.isUpdateUIScheduled || this.renderSurface == null)
            {
                return;
            }

            this.isUpdateUIScheduled = true;
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Rechecked inside the callback because ArrangeOverride may already have run
                // UpdateUI and cleared the flag, making this queued call redundant.
                if (this.isUpdateUIScheduled)
                {
                    this.UpdateUI();
                }
            }));
        }

        /// <summary>
        /// Asks the viewport manager only on a cache miss, then stores the result, even a null one,
        /// under that exact point. The cache lasts until the next UpdateUI, so repeated hit tests
        /// at one position between redraws cost a single HitTest.
        /// </summary>
        internal DataPoint3D HitTestForDataPoint(Point position)
        {
            DataPoint3D dataPoint;
            if (!this.hitTestCache.TryGetValue(position, out dataPoint))
            {
                dataPoint = this.viewportManager.HitTest(position);
                this.hitTestCache[position] = dataPoint;
            }

            return dataPoint;
        }

        /// <summary>
        /// Picks the palette entry by the series' index in Series, wrapping around: with three
        /// materials, series 4 gets material 1. A series not in Series, a null or empty palette, or
        /// a null entry all fall back to the shared default material.
        /// </summary>
        internal Material GetMaterial(CartesianSeries3D series3D)
        {
            Material material = null;

            int seriesIndex = this.series.IndexOf(series3D);

            if (seriesIndex >= 0 && this.Palette != null && this.Palette.Count > 0)
            {
                material = this.Palette[seriesIndex % this.Palette.Count];
            }

            return material ?? GetDefaultSeriesMaterial();
        }

        /// <summary>
        /// Called before the PropertyChanged event occurs.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Only properties in trackableProperties are forwarded, and only after the base class
            // has handled the change.
            base.OnPropertyChanged(e);

            if (trackableProperties.Contains(e.Property))
            {
                this.RaisePropertyChangedInternal(e.Property, e.OldValue, e.NewValue);
            }
        }

        /// <summary>
        /// When implemented in a derived class, returns class-specific <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> subclass to be used for the control.
        /// </summary>
        /// <returns>
        /// The class-specific subclass of <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/>.
        /// </returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled gives no automation peer, Basic gives the base control peer, and any other
            // mode gives the chart-specific peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new RadCartesianChart3DAutomationPeer(this);
            }
        }

        /// <summary>
        /// When overridden in a derived class, participates in rendering operations that are directed by the layout system. The rendering instructions for this element are not used directly when this method is invoked, and are instead preserved for later asynchronous use by layout and drawing.
        /// </summary>
        /// <param name="arrangeBounds">The final area within the parent that this object should use to arrange itself and its children.</param>
        /// <returns>
        /// The actual size that is used after the element is arranged in layout.
        /// </returns>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // Every arrange redraws synchronously, which also cancels any queued redraw by
            // clearing isUpdateUIScheduled. The size from the base layout is returned unchanged.
            Size size = base.ArrangeOverride(arrangeBounds);

            this.UpdateUI();

            return size;
        }

        /// <summary>
        /// Ignores setting the same camera again; otherwise it hands the new camera, which may be
        /// null, to OnCameraChanged.
        /// </summary>
        private static void CameraPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            if (args.OldValue == args.NewValue)
            {
                return;
            }

            RadCartesianChart3D chart = (RadCartesianChart3D)target;
            chart.OnCameraChanged((Camera)args.NewValue);
        }

        /// <summary>
        /// Copies each new Size3D into the model as a RadSize3D, component by component.
        /// </summary>
        private static void PlotAreaSizePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            RadCartesianChart3D chart = (RadCartesianChart3D)target;
            Size3D size = (Size3D)args.NewValue;
            chart.model.PlotAreaSize = new RadSize3D(size.X, size.Y, size.Z);
        }

        /// <summary>
        /// The field is updated before OnPaletteChanged so that GetMaterial sees the new palette
        /// during the next redraw.
        /// </summary>
        private static void PaletteChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            RadCartesianChart3D chart = (RadCartesianChart3D)target;
            chart.palette = (MaterialCollection)args.NewValue;
            chart.OnPaletteChanged();
        }

        /// <summary>
        /// Built on first use from the default accent color and then reused by all charts.
        /// </summary>
        private static Material GetDefaultSeriesMaterial()
        {
            if (RadCartesianChart3D.defaultSeriesMaterial == null)
            {
                SolidColorBrush brush = new SolidColorBrush(RadChartBase.DefaultAccentColor);
                RadCartesianChart3D.defaultSeriesMaterial = RadCartesianChart3D.CreateSeriesMaterial(brush);
            }

            return RadCartesianChart3D.defaultSeriesMaterial;
        }

        /// <summary>
        /// Static counterpart of AddChartPartToChart: tells a non-null part it no longer belongs to
        /// a chart. Callers detach the part from the surface first.
        /// </summary>
        private static void RemoveChartPartFromChart(IChart3DPart chartPart)
        {
            if (chartPart == null)
            {
                return;
            }

            chartPart.OnChartChanged(null);
        }

        /// <summary>
        /// Builds the default perspective camera with Z as the up direction and hands it to
        /// OnCameraChanged rather than setting CameraProperty.
        /// </summary>
        private void InitializeDefaultCamera()
        {
            PerspectiveCamera defaultCamera = new PerspectiveCamera();
            defaultCamera.Position = new Point3D(1674, -1534, 1255);
            defaultCamera.UpDirection = new Vector3D(0, 0, 1);
            defaultCamera.LookDirection = new Vector3D(-1174, 2034, -855);

            this.OnCameraChanged(defaultCamera);
        }

        /// <summary>
        /// Moves every part from the current render surface to the canvas now found in the
        /// template, and does nothing if it is the same canvas. Parts are removed while
        /// renderSurface still holds the old value, so they leave the old canvas, or the logical
        /// tree when there was none, and are then added under the new value. The viewport manager
        /// and then the behaviors are told of the swap. A template without the part leaves
        /// renderSurface null and the parts as logical children.
        /// </summary>
        private void UpdateRenderSurface()
        {
            Canvas oldRenderSurface = this.renderSurface;

            Canvas newRenderSurface = this.GetTemplateChild(RenderSurfacePartName) as Canvas;

            if (this.renderSurface == newRenderSurface)
            {
                return;
            }

            this.RemoveChartAxesFromRenderSurface();
            this.RemoveChartSeriesFromRenderSurface();
            this.RemoveChartPartFromRenderSurface(grid);

            this.renderSurface = newRenderSurface;
            this.viewportManager.OnChartRenderSurfaceChanged(oldRenderSurface, newRenderSurface);

            this.AddChartAxesToRenderSurface();
            this.AddChartSeriesToRenderSurface();
            this.AddChartPartToRenderSurface(grid);

            this.NotifyBehaviorsForRenderSurfaceChanged(oldRenderSurface);
        }

        /// <summary>
        /// Sets this chart as the owner of a non-null part; a part that is not set is skipped.
        /// </summary>
        private void AddChartPartToChart(IChart3DPart chartPart)
        {
            if (chartPart == null)
            {
                return;
            }

            chartPart.OnChartChanged(this);
        }

        /// <summary>
        /// With a surface, the part's UIElement goes into the canvas children and the part is told
        /// it moved from no surface to this one. Without one, the part becomes a logical child of
        /// the chart. RemoveChartPartFromRenderSurface undoes whichever of the two applies, so
        /// renderSurface must hold the same value at removal as at addition.
        /// </summary>
        private void AddChartPartToRenderSurface(IChart3DPart chartPart)
        {
            if (chartPart == null)
            {
                return;
            }

            if (this.renderSurface != null)
            {
                this.renderSurface.Children.Add(chartPart as UIElement);
                chartPart.OnChartRenderSurfaceChanged(null, this.renderSurface);
            }
            else
            {
                this.AddLogicalChild(chartPart);
            }
        }

        private void RemoveChartPartFromRenderSurface(IChart3DPart chartPart)
        {
            if (chartPart == null)
            {
                return;
            }

            if (this.renderSurface != null)
            {
                this.renderSurface.Children.Remove(chartPart as UIElement);
                chartPart.OnChartRenderSurfaceChanged(this.renderSurface, null);
            }
            else
            {
                this.RemoveLogicalChild(chartPart);
            }
        }

        /// <summary>
        /// Clears the schedule flag first so a queued callback skips, then returns if there is no
        /// surface. Otherwise it drops cached hit tests, builds a single context, and updates the
        /// model before the viewport, axes, series and grid; UIUpdated is raised last.
        /// </summary>
        private void UpdateUI()
        {
            this.isUpdateUIScheduled = false;

            if (this.renderSurface == null)
            {
                return;
            }

            this.ResetHitTestCache();

            ChartUpdateContext3D context = this.CreateBuildUpdateContext();

            this.model.UpdateUI(context);
            this.viewportManager.EnsureViewportSize(context.RenderSurfaceSize);
            this.UpdateAxes();
            this.UpdateSeries(context);
            this.UpdateGrid(context);

            this.RaiseUIUpdated();
        }

        private void RaiseUIUpdated()
        {
            EventHandler handler = this.UIUpdated;

            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Builds the per-redraw context from the canvas's actual size, a projector for the current
        /// camera at that size, the model's plot area size and the axis visibility flag. It needs a
        /// non-null renderSurface, which UpdateUI checks beforehand.
        /// </summary>
        private ChartUpdateContext3D CreateBuildUpdateContext()
        {
            var surfaceSize = new Size(this.renderSurface.ActualWidth, this.renderSurface.ActualHeight);

            var projector = ProjectionMatrixProvider.GetMatrixPointProjector(this.Camera, surfaceSize);

            var mustDisplayAxes = this.ShouldDisplayAxes();

            return new ChartUpdateContext3D(projector, this.model.PlotAreaSize, surfaceSize, mustDisplayAxes);
        }

        /// <summary>
        /// Axes are shown unless the camera is a PerspectiveCamera closer to the plot area's center
        /// than the origin is. For a plot area of 100 on each side the center is (50, 50, 50), so a
        /// camera nearer to that point than (0, 0, 0) is hides the axes. Any other camera type, or
        /// no camera, leaves them shown.
        /// </summary>
        private bool ShouldDisplayAxes()
        {
            bool result = true;

            var viewMatrix = this.camera as PerspectiveCamera;

            if (viewMatrix != null)
            {
                var plotAreaSize = this.PlotAreaSize;
                var plotAreaCenter = new Point3D(plotAreaSize.X / 2, plotAreaSize.Y / 2, plotAreaSize.Z / 2);

                var distanceToCenter = Math3D.ComputeDistance(viewMatrix.Position, plotAreaCenter);
                var distanceOriginToCenter = Math3D.ComputeDistance(new Point3D(0, 0, 0), plotAreaCenter);

                result = distanceOriginToCenter < distanceToCenter;
            }

            return result;
        }

        /// <summary>
        /// Moves the Changed subscription from the old camera to the new one, so edits to the
        /// camera's own properties schedule a redraw, then reports the replacement through
        /// PropertyChangedInternal. Used both by the property callback and by the constructor.
        /// </summary>
        private void OnCameraChanged(Camera newCamera)
        {
            if (this.camera != null)
            {
                this.camera.Changed -= this.Camera_PropertyChanged;
            }

            Camera oldValue = this.camera;

            this.camera = newCamera;
            if (this.camera != null)
            {
                this.camera.Changed += this.Camera_PropertyChanged;
            }

            this.RaisePropertyChangedInternal(CameraProperty, oldValue, newCamera);
        }

        private void Camera_PropertyChanged(object sender, System.EventArgs e)
        {
            this.ScheduleUpdateUI();
        }

        /// <summary>
        /// Skips the event when old and new are the same reference; the event args carry only the
        /// property.
        /// </summary>
        private void RaisePropertyChangedInternal(DependencyProperty property, object oldValue, object newValue)
        {
            if (oldValue == newValue)
            {
                return;
            }

            EventHandler<PropertyChangedInternalEventArgs> eventHandler = this.PropertyChangedInternal;
            if (eventHandler != null)
            {
                eventHandler(this, new PropertyChangedInternalEventArgs(property));
            }
        }

        private void ResetHitTestCache()
        {
            this.hitTestCache.Clear();
        }

        /// <summary>
        /// A new palette can change every series' material, so all series lose their arrange state
        /// from index 0 before a redraw is queued.
        /// </summary>
        private void OnPaletteChanged()
        {
            this.MarkSeriesArrangeAsInvalid(0);

            this.ScheduleUpdateUI();
        }

        /// <summary>
        /// Clears isArrangeValid on each series model from startIndex to the end; a start index at
        /// or past Count does nothing.
        /// </summary>
        private void MarkSeriesArrangeAsInvalid(int startIndex)
        {
            for (int i = startIndex; i < this.series.Count; ++i)
            {
                this.series[i].model.isArrangeValid = false;
            }
        }

        #endregion
    }
}
