/*
 * Common base class for render targets. It tracks the shapes of each attached series in
 * SeriesChildrenDict and routes shape additions and removals through the per-series list to the
 * protected hooks that subclasses override. It also turns redraw requests into at most one pending
 * dispatcher callback that calls OnInvalidate. A series must be attached before shapes are added
 * for it.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Controls.ChartView.AbstractShapes;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents common functionality that all render targets should implement.
    /// </summary>
    abstract class RenderTarget: IRenderTarget
    {
        internal RadChartBase chart;
        protected ChartLayoutContext lastLayoutContext;
        internal readonly Dictionary<PointTemplateSeries, List<IShape>> SeriesChildrenDict;
        private bool invalidateScheduled;

        public abstract IEllipse CreateEllipse();
        public abstract IEllipseBatch CreateEllipseBatch();
        public abstract IRectangle CreateRectangle();
        public abstract IPath CreatePath();
        public abstract IOhlc CreateOhlc();
        public abstract ICandlestick CreateCandlestick();

        public RenderTarget()
        {
            this.SeriesChildrenDict = new Dictionary<PointTemplateSeries, List<IShape>>();
        }      

        public virtual void AttachToSeries(PointTemplateSeries series)
        {   
            // Dictionary.Add throws ArgumentException when the same series is attached twice.
            this.SeriesChildrenDict.Add(series, new List<IShape>());   
        }

        public virtual void DetachFromSeries(PointTemplateSeries series)
        {
            if (!this.SeriesChildrenDict.ContainsKey(series)) return;

            List<IShape> children = this.SeriesChildrenDict[series];
            // Every shape of the series goes through the RemoveChild hook before the list is
            // dropped, so subclasses see each removal.
            foreach (var child in children)
            {
                this.RemoveChild(child);
            }

            this.SeriesChildrenDict.Remove(series);
        }

        public virtual void RenderOptionsChanged(PointTemplateSeries series, ChartRenderOptions renderOptions)
        {
        }

        public virtual void ScheduleInvalidate()
        {
            // While a callback is pending, further requests return at once, so many property
            // changes in one dispatcher turn cause a single redraw.
            if (invalidateScheduled || chart == null) return;

            chart.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Invalidate clears the flag after drawing directly, so a callback queued before
                // that call finds the flag false and does nothing.
                if (invalidateScheduled)
                {
                    OnInvalidate();
                    invalidateScheduled = false;
                }
            }));
            invalidateScheduled = true;
        }

        public virtual void Invalidate(ChartLayoutContext context)
        {
            // The layout context is stored so later scheduled redraws reuse the last pan offset.
            lastLayoutContext = context;
            OnInvalidate();
            invalidateScheduled = false;
        }

        public virtual void UpdateClip(bool clipToPlotArea)
        {            
        }

        public void AddChild(PointTemplateSeries series, IShape child)
        {
            // Adding or removing shapes for a series that was never attached, or was already
            // detached, throws InvalidOperationException.
            if (!this.SeriesChildrenDict.ContainsKey(series))
            {
                throw new InvalidOperationException();
            }

            this.SeriesChildrenDict[series].Add(child);
            AddChild(child);
        }

        public void RemoveChild(PointTemplateSeries series, IShape child)
        {
            if (!this.SeriesChildrenDict.ContainsKey(series))
            {
                throw new InvalidOperationException();
            }

            this.SeriesChildrenDict[series].Remove(child);
            RemoveChild(child);
        }

        protected virtual void AddChild(IShape child)
        {
        }

        protected virtual void RemoveChild(IShape child)
        {                  
        }

        protected virtual void OnInvalidate()
        {
        }
    }
}
