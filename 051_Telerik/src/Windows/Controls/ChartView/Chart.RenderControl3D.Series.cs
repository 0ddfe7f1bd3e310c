/*
 * Renders the data points of 3D Cartesian series as shapes in the chart's viewport, with bar and
 * bubble variants. Render does work only after the series model's arrange flag was cleared, and it
 * brackets the pass with the virtualizators' start and finish calls. For each point with a valid
 * layout slot, it asks a visual generator first, then falls back to a pooled Shape3D holding
 * either cached custom content (selected geometry plus material) or the subclass's CreateShape
 * result. Each visual is tagged with its data point through hit-test info, which
 * GetDataPointVisual searches later. Changing the material, geometry or their selectors clears the
 * content cache and invalidates arrange.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal abstract class XyzSeries3DRenderer : RendererBase3D
    {
        internal CartesianSeries3D owner;
        /// <summary>
        /// Pool of Shape3D visuals; the ones in use are what GetDataPointVisual searches.
        /// </summary>
        internal DefaultVisualVirtualizator<Shape3D> shapeVirtualizator;
        internal Material material;
        internal Geometry3D defaultVisualGeometry;

        /// <summary>
        /// Content cache mapping selected geometry, then material, to one GeometryModel3D, so
        /// points that share both reuse one model. ResetCustomContent clears it.
        /// </summary>
        private Dictionary<Geometry3D, Dictionary<Material, GeometryModel3D>> geometryMaterialDict;
        private MaterialSelector materialSelector;
        private Geometry3DSelector defaultVisualGeometrySelector;
        private DataPointVisual3DGenerator visualsGenerator;
        /// <summary>
        /// Tracks visuals produced by visualsGenerator; its render start and finish calls run
        /// alongside the shape pool's.
        /// </summary>
        private CustomVisualVirtualizator customVisualVirtualizator;

        internal XyzSeries3DRenderer(CartesianSeries3D owner)
        {
            this.owner = owner;
            this.geometryMaterialDict = new Dictionary<Geometry3D, Dictionary<Material, GeometryModel3D>>();
            this.shapeVirtualizator = new DefaultVisualVirtualizator<Shape3D>(this);
            this.customVisualVirtualizator = new CustomVisualVirtualizator(this);
        }

        /// <summary>
        /// Subclasses supply the default visual used when neither a generator visual nor custom
        /// geometry is available; the caller sets its LayoutSlot afterwards.
        /// </summary>
        internal abstract Shape3D CreateShape(XyzDataPoint3D dataPoint);

        internal Material Material
        {
            get
            {
                return this.material;
            }

            set
            {
                // The content cache is keyed by material, so a new value clears it and forces the
                // next Render to rebuild; the three setters below follow the same rule.
                if (this.material != value)
                {
                    this.material = value;
                    this.ResetCustomContent();
                }
            }
        }

        internal MaterialSelector MaterialSelector
        {
            get
            {
                return this.materialSelector;
            }

            set
            {
                if (this.materialSelector != value)
                {
                    this.materialSelector = value;
                    this.ResetCustomContent();
                }
            }
        }

        internal Geometry3D DefaultVisualGeometry
        {
            get
            {
                return this.defaultVisualGeometry;
            }

            set
            {
                if (this.defaultVisualGeometry != value)
                {
                    this.defaultVisualGeometry = value;
                    this.ResetCustomContent();
                }
            }
        }

        internal Geometry3DSelector DefaultVisualGeometrySelector
        {
            get
            {
                return this.defaultVisualGeometrySelector;
            }

            set
            {
                if (this.defaultVisualGeometrySelector != value)
                {
                    this.defaultVisualGeometrySelector = value;
                    this.ResetCustomContent();
                }
            }
        }

        internal DataPointVisual3DGenerator VisualsGenerator
        {
            get
            {
                return this.visualsGenerator;
            }

            set
            {
                // Only arrange is invalidated here, because the content cache does not depend on
                // the generator.
                if (this.visualsGenerator != value)
                {
                    this.visualsGenerator = value;
                    this.MarkArrangeAsInvalid();
                }
            }
        }

        internal override void OnChartRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface)
        {
            base.OnChartRenderSurfaceChanged(oldRenderSurface, newRenderSurface);

            // Both pools are told about the surface change; BubbleRenderer3D adds its own pool on
            // top of these.
            this.shapeVirtualizator.OnChartRenderSurfaceChanged();
            this.customVisualVirtualizator.OnChartRenderSurfaceChanged();
        }

        internal virtual void Render(ChartUpdateContext3D context, IDataPointCollection dataPoints, bool isVisible)
        {
            if (this.owner.model.isArrangeValid)
            {
                return;
            }

            // The start and finish calls run even when the series is hidden, with no visuals
            // requested between them.
            this.OnRenderStarted();

            if (isVisible)
            {
                this.AddShapes(dataPoints);
            }

            this.OnRenderFinished();

            // Set even when hidden, so the next pass waits until MarkArrangeAsInvalid or a
            // property setter clears the flag.
            this.owner.model.isArrangeValid = true;
        }

        /// <summary>
        /// Linear search over the pooled shapes in use, matching on the data point stored in their
        /// hit-test info. Visuals from the generator are not searched, and null comes back when
        /// nothing matches.
        /// </summary>
        internal virtual ModelVisual3D GetDataPointVisual(DataPoint3D dataPoint)
        {
            foreach (var visual in this.shapeVirtualizator.EnumerateVisualsInUse())
            {
                var hitTestInfo = Chart3DHitTestInfo.TryGetHitTestInfo(visual);

                if (hitTestInfo != null && hitTestInfo.DataPoint == dataPoint)
                {
                    return visual;
                }
            }

            return null;
        }

        internal void MarkArrangeAsInvalid()
        {
            this.owner.model.isArrangeValid = false;
        }

        /// <summary>
        /// A material returned by the selector wins; otherwise the Material property is used, and
        /// it may also be null.
        /// </summary>
        internal Material GetMaterial(XyzDataPoint3D dataPoint)
        {
            Material result = null;

            if (this.materialSelector != null)
            {
                result = this.materialSelector.SelectMaterial(dataPoint);
            }

            return result ?? this.material;
        }

        private static void SetDataPoint(Visual3D visual, XyzDataPoint3D dataPoint)
        {
            var hitTestInfo = Chart3DHitTestInfo.GetOrCreateHitTestInfo(visual);
            hitTestInfo.DataPoint = dataPoint;
        }

        private void OnRenderStarted()
        {
            this.shapeVirtualizator.OnRenderStarted();
            this.customVisualVirtualizator.OnRenderStarted();
        }

        private void OnRenderFinished()
        {
            this.shapeVirtualizator.OnRenderFinished();
            this.customVisualVirtualizator.OnRenderFinished();
        }

        /// <summary>
        /// foreach casts each item to XyzDataPoint3D. Points whose layout slot has an invalid
        /// location or size get no visual, so GetDataPointVisual cannot find them.
        /// </summary>
        private void AddShapes(IDataPointCollection dataPoints)
        {
            foreach (XyzDataPoint3D dataPoint in dataPoints)
            {
                var dataPointSlot = dataPoint.LayoutSlot;

                var isLayoutSlotValid = RadMath3D.IsValidLocation(dataPointSlot.Location) && Math3D.IsValidVisualSize(dataPointSlot.Size);
                if (isLayoutSlotValid)
                {
                    var visual = this.CreateDataPointVisual(dataPoint);
                    SetDataPoint(visual, dataPoint);
                }
            }
        }

        /// <summary>
        /// A generator visual is prepared and registered with the custom virtualizator. A null from
        /// GetVisual, or having no generator, falls back to the default visual.
        /// </summary>
        private Visual3D CreateDataPointVisual(XyzDataPoint3D dataPoint)
        {
            Visual3D result = null;

            if (this.visualsGenerator != null)
            {
                var context = new DataPointVisual3DGeneratorContext(dataPoint);
                result = this.visualsGenerator.GetVisual(context);

                if (result != null)
                {
                    this.visualsGenerator.PrepareVisual(result, context);
                    this.customVisualVirtualizator.EnsureAddCustomVisual(result);
                }
            }

            if (result == null)
            {
                result = this.CreateDefaultDataPointVisual(dataPoint);
            }

            return result;
        }

        /// <summary>
        /// Custom content takes precedence over CreateShape; in both cases the shape's LayoutSlot
        /// is then set from the data point's layout slot.
        /// </summary>
        private Shape3D CreateDefaultDataPointVisual(XyzDataPoint3D dataPoint)
        {
            Shape3D shape;

            var customContent = this.TryGetCustomContent(dataPoint);

            if (customContent != null)
            {
                shape = this.shapeVirtualizator.GetOrCreateVisual();
                shape.Content = customContent;
            }
            else
            {
                shape = this.CreateShape(dataPoint);
            }

            shape.LayoutSlot = Math3D.ConvertToRect3D(dataPoint.LayoutSlot);

            return shape;
        }

        /// <summary>
        /// Two-level lookup, first by geometry and then by material, creating the inner dictionary
        /// and the model on the first miss. Example: two points with the same geometry but
        /// different materials share one inner dictionary that holds two models.
        /// </summary>
        private Model3D TryGetCustomContent(XyzDataPoint3D dataPoint)
        {
            Geometry3D geometry = this.TryGetCustomGeometry(dataPoint);

            if (geometry == null)
            {
                return null;
            }

            Dictionary<Material, GeometryModel3D> pointToMaterialGeometryModel;
            if (!this.geometryMaterialDict.TryGetValue(geometry, out pointToMaterialGeometryModel))
            {
                pointToMaterialGeometryModel = new Dictionary<Material, GeometryModel3D>();
                this.geometryMaterialDict[geometry] = pointToMaterialGeometryModel;
            }

            Material material = this.GetMaterial(dataPoint);

            GeometryModel3D result;
            if (!pointToMaterialGeometryModel.TryGetValue(material, out result))
            {
                result = GeometryModel3dCache.CreateOneSidedGeometryModelFromFrozenGeometry(material, geometry);
                pointToMaterialGeometryModel[material] = result;
            }

            return result;
        }

        /// <summary>
        /// Same fallback as GetMaterial: the selector's result, otherwise the DefaultVisualGeometry
        /// property; null means no custom content.
        /// </summary>
        private Geometry3D TryGetCustomGeometry(XyzDataPoint3D dataPoint)
        {
            Geometry3D result = null;

            if (this.defaultVisualGeometrySelector != null)
            {
                result = this.defaultVisualGeometrySelector.SelectGeometry(dataPoint);
            }

            return result ?? this.defaultVisualGeometry;
        }

        private void ResetCustomContent()
        {
            this.geometryMaterialDict.Clear();
            this.MarkArrangeAsInvalid();
        }
    }

    internal class BarRenderer3D : XyzSeries3DRenderer
    {
        internal BarRenderer3D(BarSeries3D owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Each bar is a pooled shape whose content is the cached unit cube for the point's
        /// material; its placement comes from the LayoutSlot the caller assigns afterwards.
        /// </summary>
        internal override Shape3D CreateShape(XyzDataPoint3D dataPoint)
        {
            var shape = this.shapeVirtualizator.GetOrCreateVisual();
            shape.Content = this.owner.chart.viewportManager.shapeFactory.GeometryModelCache.GetUnitCube(this.GetMaterial(dataPoint));
            return shape;
        }
    }

    internal class BubbleRenderer3D : XyzSeries3DRenderer
    {
        /// <summary>
        /// Separate pool for adaptive spheres; it is started and finished around the base render
        /// and searched first by GetDataPointVisual.
        /// </summary>
        private DefaultVisualVirtualizator<AdaptiveShape3D> adaptiveSphereVirtualizator;

        internal BubbleRenderer3D(CartesianSeries3D owner)
            : base(owner)
        {
            this.adaptiveSphereVirtualizator = new DefaultVisualVirtualizator<AdaptiveShape3D>(this);
        }

        internal override void OnChartRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface)
        {
            base.OnChartRenderSurfaceChanged(oldRenderSurface, newRenderSurface);

            this.adaptiveSphereVirtualizator.OnChartRenderSurfaceChanged();
        }

        internal override void Render(ChartUpdateContext3D context, IDataPointCollection dataPoints, bool isVisible)
        {
            // The arrange check is repeated here so the sphere pool is neither started nor
            // finished when the base Render would return early.
            if (this.owner.model.isArrangeValid)
            {
                return;
            }

            this.adaptiveSphereVirtualizator.OnRenderStarted();
            base.Render(context, dataPoints, isVisible);
            this.adaptiveSphereVirtualizator.OnRenderFinished();
        }

        internal override Shape3D CreateShape(XyzDataPoint3D dataPoint)
        {
            var bubble = this.adaptiveSphereVirtualizator.GetOrCreateVisual();
            this.PrepareBubble(bubble, this.GetMaterial(dataPoint));

            return bubble;
        }

        internal override ModelVisual3D GetDataPointVisual(DataPoint3D dataPoint)
        {
            // Spheres are searched first; the base search over the shape pool covers points that
            // received custom content instead.
            foreach (var visual in this.adaptiveSphereVirtualizator.EnumerateVisualsInUse())
            {
                var hitTestInfo = Chart3DHitTestInfo.TryGetHitTestInfo(visual);

                if (hitTestInfo != null && hitTestInfo.DataPoint == dataPoint)
                {
                    return visual;
                }
            }

            return base.GetDataPointVisual(dataPoint);
        }

        /// <summary>
        /// The shape factory supplies the adaptive sphere info for the point's material, and its
        /// sizes and contents are handed to the bubble before UpdateContent runs.
        /// </summary>
        private void PrepareBubble(AdaptiveShape3D bubble, Material material)
        {
            var adaptiveInfo = this.owner.chart.viewportManager.shapeFactory.GetOrCreateAdaptiveSphereInfo(SphereModelingAlorithm.IcoSphere, material, true);

            bubble.SetSizesAndContents(adaptiveInfo.Sizes, adaptiveInfo.Contents);
            bubble.UpdateContent();
        }
    }
}
