/*
 * Keeps a pool of UI elements on a Canvas, one per model position. It renders a model sequence by
 * reusing or creating the element at each index and handing it to the subclass's UpdateVisual.
 * Elements beyond the last model are collapsed rather than removed, so the pool keeps a visible
 * prefix and a collapsed suffix that later renders reuse. ClearElements is the only path that
 * removes elements from the surface.
 */
namespace Telerik.Windows.Controls.HeatMap
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    internal abstract class VisualsRenderer<V, M> where V : UIElement, new()
    {
        protected List<V> visuals;

        private Canvas renderSurface;

        public VisualsRenderer(Canvas renderSurface)
        {
            this.renderSurface = renderSurface;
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
                    this.ClearElements();

                    this.renderSurface = value;
                }
            }
        }

        internal void RenderVisuals(IEnumerable models)
        {
            int currentIndex = 0;

            // Each item is cast to M, so an item of another type throws; a null item reaches
            // UpdateVisual as null.
            foreach (M model in models)
            {
                V visual = this.GetOrCreateVisual(currentIndex);
                this.UpdateVisual(visual, model, currentIndex);

                currentIndex++;
            }

            this.CollapseElementsAfterIndex(currentIndex);
        }

        internal void ClearElements()
        {
            // With no surface, the pool is left untouched.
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

        protected abstract void UpdateVisual(V visual, M model, int modelIndex);

        protected virtual V CreateVisual()
        {
            return new V();
        }

        private V GetOrCreateVisual(int modelIndex)
        {
            if (modelIndex < this.visuals.Count)
            {
                V visual = this.visuals[modelIndex];
                visual.Visibility = Visibility.Visible;
                return visual;
            }
            else
            {
                V visual = this.CreateVisual();
                // This needs a non-null surface; the new element is added to the Canvas and to the
                // pool at the same index.
                this.renderSurface.Children.Add(visual);
                this.visuals.Add(visual);
                return visual;
            }
        }

        private void CollapseElementsAfterIndex(int index)
        {
            for (; index < this.visuals.Count; index++)
            {
                var visual = this.visuals[index];
                // Collapsed elements only form the tail, so the first one found ends the walk.
                // Example: with 5 elements, a render of 3 collapses elements 3 and 4; a following
                // render of 2 collapses element 2 and stops at 3.
                if (visual.Visibility == Visibility.Collapsed)
                {
                    break;
                }
                visual.Visibility = Visibility.Collapsed;
            }
        }
    }
}
