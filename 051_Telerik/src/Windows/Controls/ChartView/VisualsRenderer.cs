/*
 * A generic pool that maps an enumerable of models onto visuals on a Canvas by position, so visual
 * i shows model i. Visuals are reused across renders. New ones are appended to the surface only
 * when there are more models than visuals, and surplus visuals are collapsed rather than removed.
 * Subclasses adjust creation and per-model updates through CreateVisual and UpdateVisual.
 */
namespace Telerik.Windows.Controls.ChartView
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Telerik.Charting;

    internal abstract class VisualsRenderer<V, M>
        where V : UIElement, new()
    {
        /// <summary>
        /// Visuals are kept in model order, and collapsed ones are expected to come after the
        /// visible ones.
        /// </summary>
        protected List<V> visuals;
        private Canvas renderSurface;

        public VisualsRenderer()
        {
            this.visuals = new List<V>();
        }

        internal Canvas RenderSurface
        {
            get
            {
                return this.renderSurface;
            }

            set
            {
                if (this.renderSurface != value)
                {
                    // The old visuals leave the old surface before the switch and the pool is
                    // emptied, so the next render creates fresh visuals on the new surface.
                    this.ClearElements();
                    this.renderSurface = value;
                }
            }
        }

        internal virtual void ClearElements()
        {
            // With no surface, nothing is removed and the pool is kept.
            if (this.renderSurface == null)
            {
                return;
            }

            for (int i = this.visuals.Count - 1; i >= 0; i--)
            {
                this.renderSurface.Children.Remove(this.visuals[i]);                
            }

            this.visuals.Clear();
        }

        internal void Render(IEnumerable labelModels, bool isVisible)
        {
            if (isVisible)
            {               
                this.RenderVisuals(labelModels);               
            }
            else
            {                
                // Hiding collapses every visual from the first one on, and the pool is kept for
                // reuse.
                this.CollapseElementsAfterIndex(0);
            }
        }

        internal void RenderVisuals(IEnumerable models)
        {
            int modelIndex = 0;

            V visual;
            // Each item is cast to M, so an item of another type throws.
            foreach (M model in models)
            {
                visual = this.GetOrCreateVisual(modelIndex);
                this.UpdateVisual(visual, model, modelIndex);
                modelIndex++;
            }

            // For example, with five visuals and three models, visuals 3 and 4 are collapsed. A
            // later render of four models makes visual 3 visible again.
            this.CollapseElementsAfterIndex(modelIndex);
        }

        internal void CollapseElementsAfterIndex(int index)
        {
            while (index < this.visuals.Count)
            {
                var visual = this.visuals[index];
                // The loop stops at the first visual that is already collapsed, relying on
                // collapsed visuals coming after all visible ones.
                if (visual.Visibility == Visibility.Collapsed)
                {
                    return;
                }

                visual.Visibility = Visibility.Collapsed;
                index++;
            }
        }

        protected virtual V CreateVisual()
        {
            return new V();
        }

        protected virtual void UpdateVisual(V visual, M model, int index)
        {            
            AxisTitleModel3D axisTitleModel = model as AxisTitleModel3D;

            if (axisTitleModel != null)
            {
                // An existing RotateTransform is reused; any other RenderTransform is replaced.
                // The title's angle is applied negated.
                RotateTransform rt = visual.RenderTransform as RotateTransform;
                if (rt == null)
                {
                    rt = new RotateTransform();
                    visual.RenderTransform = rt;
                }

                rt.Angle = -axisTitleModel.Angle;
            }
        }

        protected V GetOrCreateVisual(int modelIndex)
        {
            if (modelIndex < this.visuals.Count)
            {
                var v = this.visuals[modelIndex];
                v.Visibility = Visibility.Visible;
                return v;
            }
            else
            {
                V visual = this.CreateVisual();
                // RenderSurface must be set before a visual is created here; a null surface fails
                // at this line.
                this.renderSurface.Children.Add(visual);
                this.visuals.Add(visual);
                return visual;
            }           
        }
    }
}
