/*
 * Renders many ellipses through one DrawingVisual hosted in a DrawingVisualContainer, so a whole
 * batch of data points is a single element in the visual tree. Fill, Stroke and StrokeThickness
 * changes rebuild a cached frozen Pen when needed and queue a redraw on the dispatcher. Repeated
 * changes before that redraw runs collapse into one UpdateUI pass, which redraws every point in
 * DataPoints.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView.AbstractShapes;
using Telerik.Windows.Data;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls.ChartView
{
    internal class XamlEllipseBatch : StyleableEllipseBatch, IXamlShape, IXamlRenderTargetObserver
    {
        DrawingVisual visual;
        DrawingVisualContainer container;
        internal Pen pen;

        bool invalidateScheduled;

        public XamlEllipseBatch()
        {
            this.visual = new DrawingVisual();
            this.container = new DrawingVisualContainer();
            container.AddChild(visual);
        }

        #region IXamlShape Members

        UIElement IXamlShape.Shape
        {
            get
            {
                return this.container;
            }
        }

        #endregion

        #region IXamlRenderTargetObserver Members

        /// <summary>
        /// Replaces the visual's whole drawing, with each point becoming an ellipse centered in its
        /// slot. Radii are half the slot size truncated to whole units, so a 7 by 5 slot gives
        /// radii 3 and 2. Clearing the flag at the end lets the next property change queue a new
        /// redraw.
        /// </summary>
        public virtual void UpdateUI()
        {
            using (DrawingContext dc = visual.RenderOpen())
            {
                foreach (DataPoint dataPoint in this.DataPoints)
                {
                    Point center = dataPoint.layoutSlot.Center.ToPoint();
                    double width = (int)(dataPoint.layoutSlot.Width / 2); 
                    double height = (int)(dataPoint.layoutSlot.Height / 2);
                    dc.DrawEllipse(this.Fill, this.pen, center, width, height);
                }
            }
            this.invalidateScheduled = false;
        }

        public void UpdateRenderOptions(XamlRenderOptions renderOptions)
        {
        }

        #endregion

        protected virtual void ScheduleInvalidate()
        {
            if (this.invalidateScheduled)
            {
                return;
            }

            // The callback checks the flag again, so if UpdateUI ran directly in the meantime the
            // queued call does nothing.
            this.visual.Dispatcher.BeginInvoke((Action)delegate()
            {
                if (this.invalidateScheduled)
                {
                    this.UpdateUI();
                }
            });

            this.invalidateScheduled = true;
        }

        protected override void OnPropertyChanged(int propertyKey, object value)
        {
            base.OnPropertyChanged(propertyKey, value);

            if (propertyKey == ShapePropertyKeys.StrokePropertyKey || propertyKey == ShapePropertyKeys.StrokeThicknessPropertyKey)
            {
                this.CreatePen();
            }

            if (propertyKey == ShapePropertyKeys.FillPropertyKey ||
               propertyKey == ShapePropertyKeys.StrokePropertyKey ||
               propertyKey == ShapePropertyKeys.StrokeThicknessPropertyKey)
            {
                this.ScheduleInvalidate();
            }
        }

        /// <summary>
        /// Runs whenever Stroke or StrokeThickness changes. Freezing makes the pen unmodifiable, so
        /// it is replaced rather than edited. Until one of those properties is set the pen stays
        /// null and the ellipses are drawn without an outline.
        /// </summary>
        private void CreatePen()
        {
            this.pen = new Pen(this.Stroke, this.StrokeThickness);

            if (this.pen.CanFreeze)
            {
                this.pen.Freeze();
            }
        }
    }
}
