/*
 * Keeps a chart's 3D viewport in step with the custom visuals a renderer asks for during each
 * render pass. OnRenderStarted snapshots the visuals already added. EnsureAddCustomVisual marks
 * each visual used in the current pass and adds new ones to the viewport once. OnRenderFinished
 * removes snapshot visuals that were not asked for again. The calls must come in that order, since
 * removal compares the snapshot against the current pass.
 */
using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace Telerik.Windows.Controls.ChartView
{
    internal class CustomVisualVirtualizator
    {
        /// <summary>
        /// Visuals currently in the viewport through this object; checking it keeps the same visual
        /// from being added twice.
        /// </summary>
        HashSet<Visual3D> addedCustomVisualsSet;
        HashSet<Visual3D> customVisualsAddedDuringCurrentRender;
        List<Visual3D> previouslyAddedCustomVisuals;
        XyzSeries3DRenderer renderer;

        internal CustomVisualVirtualizator(XyzSeries3DRenderer series3DRenderer)
        {
            this.renderer = series3DRenderer;
            this.addedCustomVisualsSet = new HashSet<Visual3D>();
            this.customVisualsAddedDuringCurrentRender = new HashSet<Visual3D>();
            this.previouslyAddedCustomVisuals = new List<Visual3D>();
        }

        internal void OnRenderStarted()
        {
            this.previouslyAddedCustomVisuals.AddRange(this.addedCustomVisualsSet);
        }

        internal void OnRenderFinished()
        {
            this.RemoveUnusedVisuals();
            this.customVisualsAddedDuringCurrentRender.Clear();
            this.previouslyAddedCustomVisuals.Clear();
        }

        /// <summary>
        /// Takes every tracked visual out of the viewport and forgets them, so the next
        /// EnsureAddCustomVisual call adds each one again.
        /// </summary>
        internal void OnChartRenderSurfaceChanged()
        {
            this.renderer.owner.chart.viewportManager.Remove(this.addedCustomVisualsSet);
            this.addedCustomVisualsSet.Clear();
        }

        internal void EnsureAddCustomVisual(Visual3D visual)
        {
            // The visual is marked as used even when it is already present, so RemoveUnusedVisuals
            // keeps it.
            this.customVisualsAddedDuringCurrentRender.Add(visual);

            if (this.addedCustomVisualsSet.Contains(visual))
            {
                return;
            }

            this.addedCustomVisualsSet.Add(visual);
            this.renderer.owner.chart.viewportManager.Add(visual);
        }

        private void RemoveUnusedVisuals()
        {
            List<Visual3D> customVisualsToRemove = new List<Visual3D>();

            for (int i = this.previouslyAddedCustomVisuals.Count - 1; i >= 0; i--)
            {
                Visual3D customVisual = this.previouslyAddedCustomVisuals[i];
                if (!this.customVisualsAddedDuringCurrentRender.Contains(customVisual))
                {
                    customVisualsToRemove.Add(customVisual);
                    this.addedCustomVisualsSet.Remove(customVisual);
                }
            }

            // The removed visuals are also dropped from addedCustomVisualsSet, so re-adding one
            // later reaches the viewport again.
            this.renderer.owner.chart.viewportManager.Remove(customVisualsToRemove);
        }
    }
}
