/*
 * Owns the Viewport3D that a 3D chart draws in and keeps it in step with the chart. The
 * constructor subscribes to the chart's property and lights events, copies its camera, and adds
 * one ModelVisual3D per light. Later camera changes replace the viewport camera, and any change to
 * the light collection rebuilds the light visuals. Render-surface changes move the viewport
 * between canvases, visuals are added and removed through Add and Remove, and HitTest maps a
 * screen point to a data point.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal class Viewport3DManager
    {
        internal RadCartesianChart3D chart;
        internal Chart3DShapesFactory shapeFactory;

        private Viewport3D viewport;
        /// <summary>
        /// Light visuals created by this class, tracked separately so a resync removes only these
        /// and leaves data visuals in place.
        /// </summary>
        private List<ModelVisual3D> addedLights;

        internal Viewport3DManager(RadCartesianChart3D owner)
        {
            this.addedLights = new List<ModelVisual3D>();
            this.shapeFactory = new Chart3DShapesFactory();
            this.chart = owner;
            this.chart.PropertyChangedInternal += this.Chart_PropertyChangedInternal;
            this.chart.Lights.CollectionChanged += this.Chart_LightsCollectionChanged;

            this.viewport = new Viewport3D() { IsHitTestVisible = false };
            this.viewport.Camera = this.chart.Camera;
            Panel.SetZIndex(this.viewport, 50);
            // Must run after the viewport exists, because SyncLights adds children to it.
            this.SyncLights();
        }

        /// <summary>
        /// Detaches from the old canvas before attaching to the new one, since a WPF element can
        /// have only one visual parent.
        /// </summary>
        internal void OnChartRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface)
        {
            if (oldRenderSurface != null)
            {
                oldRenderSurface.Children.Remove(this.viewport);
            }

            if (newRenderSurface != null)
            {
                newRenderSurface.Children.Add(this.viewport);
            }
        }

        internal void EnsureViewportSize(Size size)
        {
            if (this.viewport != null)
            {
                this.viewport.Width = size.Width;
                this.viewport.Height = size.Height;
            }
        }

        internal void Add(Visual3D shape)
        {
            this.viewport.Children.Add(shape);
        }

        internal void Remove(Visual3D shape)
        {
            this.viewport.Children.Remove(shape);
        }

        internal void Remove(IEnumerable<Visual3D> visuals)
        {
            // Finds indices in one forward pass, then removes them in reverse so earlier indices
            // stay valid. Example: with indices 1 and 3, removing 3 first leaves index 1 pointing
            // at the same child.
            HashSet<Visual3D> toRemove = new HashSet<Visual3D>(visuals);
            List<int> indicesToRemove = new List<int>();
            for (int i = 0; i < this.viewport.Children.Count; i++)
            {
                if (toRemove.Contains(this.viewport.Children[i]))
                {
                    indicesToRemove.Add(i);
                }
            }

            for (int i = indicesToRemove.Count - 1; i >= 0; i--)
            {
                int indexToRemove = indicesToRemove[i];
                this.viewport.Children.RemoveAt(indexToRemove);
            }
        }

        /// <summary>
        /// Returns the data point of the first reported mesh hit whose visual carries hit-test
        /// info, or null when no such mesh is hit.
        /// </summary>
        internal DataPoint3D HitTest(Point position)
        {
            DataPoint3D hitDataPoint = null;
            HitTestResultCallback callback = (result) =>
            {
                RayMeshGeometry3DHitTestResult typedResult = result as RayMeshGeometry3DHitTestResult;
                var hitTestInfo = typedResult != null ? Chart3DHitTestInfo.TryGetHitTestInfo(typedResult.VisualHit) : null;
                if (hitTestInfo != null)
                {
                    hitDataPoint = hitTestInfo.DataPoint;
                    // Stop ends the enumeration at the first match; Continue skips hits without
                    // info and moves on to the next one.
                    return HitTestResultBehavior.Stop;
                }
                else
                {
                    return HitTestResultBehavior.Continue;
                }
            };

            VisualTreeHelper.HitTest(this.viewport, null, callback, new PointHitTestParameters(position));
            return hitDataPoint;
        }

        private void RemoveAddedLights()
        {
            foreach (var light in this.addedLights)
            {
                this.viewport.Children.Remove(light);
            }

            this.addedLights.Clear();
        }

        /// <summary>
        /// Rebuilds on every change: all previously added light visuals are removed, then each
        /// light in ActualLights is wrapped in a new ModelVisual3D.
        /// </summary>
        private void SyncLights()
        {
            this.RemoveAddedLights();
            foreach (var light in this.chart.ActualLights)
            {
                ModelVisual3D lightVisual = new ModelVisual3D() { Content = light };
                this.viewport.Children.Add(lightVisual);
                this.addedLights.Add(lightVisual);
            }
        }

        private void Chart_PropertyChangedInternal(object sender, PropertyChangedInternalEventArgs e)
        {
            // Only the camera property is acted on; other property changes are ignored here.
            if (e.Property == RadCartesianChart3D.CameraProperty)
            {
                this.viewport.Camera = this.chart.Camera;
            }
        }

        private void Chart_LightsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Any collection change, whatever its kind, triggers a full resync rather than an
            // incremental update.
            this.SyncLights();
        }
    }
}
