/*
 * Reuses a pool of 3D visuals across render passes. OnRenderStarted resets a cursor. Each
 * GetOrCreateVisual call hands out the next pooled visual, or creates one and adds it to the
 * chart's viewport. OnRenderFinished then deals with the unused tail: if fewer than half the pool
 * was used, the tail is removed from the viewport and the list; otherwise the tail visuals stay
 * but have their Content cleared.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal class DefaultVisualVirtualizator<T> where T : ModelVisual3D, new()
    {
        private List<T> visuals;
        /// <summary>
        /// Number of visuals handed out in the current pass, which is also the start index of the
        /// unused tail.
        /// </summary>
        private int index;
        private XyzSeries3DRenderer renderer;

        internal DefaultVisualVirtualizator(XyzSeries3DRenderer renderer)
        {
            this.visuals = new List<T>();
            this.renderer = renderer;
        }

        internal void OnRenderStarted()
        {
            this.index = 0;
        }

        internal void OnRenderFinished()
        {
            // Example: a pool of 10 with 4 used gives 4 < 5, so visuals 4 to 9 are removed. With 5
            // used, 5 is not < 5, so those visuals are only emptied.
            if (this.index < this.visuals.Count * 0.5)
            {
                this.RemoveVisuals(this.index);
            }
            else
            {
                this.CollapseUnusedVisuals();
            }
        }

        internal T GetOrCreateVisual()
        {
            T visual;
            if (this.index < this.visuals.Count)
            {
                visual = this.visuals[this.index];
            }
            else
            {
                visual = this.CreateVisual();
                this.visuals.Add(visual);
            }

            this.index++;
            return visual;
        }

        internal void CollapseUnusedVisuals()
        {
            // Stops at the first visual whose Content is already null, treating the rest of the
            // tail as emptied in an earlier pass.
            for (int i = this.index; i < this.visuals.Count; i++)
            {
                T visual = this.visuals[i];
                if (visual.Content == null)
                {
                    break;
                }

                visual.Content = null;
            }
        }

        /// <summary>
        /// Clears the whole pool and detaches every visual from the viewport, so the next pass
        /// creates fresh visuals.
        /// </summary>
        internal void OnChartRenderSurfaceChanged()
        {
            this.RemoveVisuals(0);
            this.index = 0;
        }

        /// <summary>
        /// Yields only the visuals handed out since the last OnRenderStarted.
        /// </summary>
        internal IEnumerable<T> EnumerateVisualsInUse()
        {
            for (int i = 0; i < this.index; i++)
            {
                yield return this.visuals[i];
            }
        }

        private T CreateVisual()
        {
            T visual = new T();
            this.renderer.owner.chart.viewportManager.Add(visual);

            return visual;
        }

        private void RemoveVisuals(int startIndex)
        {
            // The viewport removal consumes the lazy enumeration before RemoveRange runs;
            // reversing the two calls would make it yield nothing.
            this.renderer.owner.chart.viewportManager.Remove(this.EnumerateVisuals(startIndex));
            this.visuals.RemoveRange(startIndex, this.visuals.Count - startIndex);
        }

        private IEnumerable<Visual3D> EnumerateVisuals(int startIndex)
        {
            for (int i = startIndex; i < this.visuals.Count; i++)
            {
                yield return this.visuals[i];
            }
        }
    }
}
