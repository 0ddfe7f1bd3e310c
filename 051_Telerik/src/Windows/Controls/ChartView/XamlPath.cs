/*
 * Shows a chart path model (RadPathGeometry) as a WPF Path element. Setting Data converts the
 * model right away into a StreamGeometry or a PathGeometry, chosen by the current render options,
 * then freezes the result and assigns it to the Path. Changing render options later reconverts the
 * same model only when the choice of geometry type flips. The layout slot positions and sizes the
 * element on its Canvas, and the render options also drive its edge mode.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView.AbstractShapes;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ChartView
{
    using Charting = global::Telerik.Charting;

    internal class XamlPath : XamlShape, IPath, IXamlRenderTargetObserver
    {
        internal PointTemplateSeries AttachedSeries;

        internal XamlPath(PointTemplateSeries attachedSeries)
        {
            this.AttachedSeries = attachedSeries; 
        }

        private RadPathGeometry data;
        public RadPathGeometry Data
        {
            get
            {
                return this.data;
            }
            set
            {
                // Storing before converting matters: UpdateRenderOptions reconverts from this
                // field, so it must hold the model now on screen. A null model clears Path.Data.
                this.data = value;
                this.OnGeometryChanged(this.data);
            }
        }

        /// <summary>
        /// Builds an editable PathGeometry mirroring the model figure by figure. Start point, fill
        /// and closed flags are copied, polyline segments become PolyLineSegment and arc segments
        /// become ArcSegment, and the model's SweepDirection is mapped onto the WPF enum of the
        /// same meaning.
        /// </summary>
        public static System.Windows.Media.PathGeometry ToPathGeometry(Charting.RadPathGeometry model)
        {
            System.Windows.Media.PathGeometry pathGeometry = new System.Windows.Media.PathGeometry();
            foreach (Charting.RadPathFigure figureModel in model.Figures)
            {
                System.Windows.Media.PathFigure pathFigure = new System.Windows.Media.PathFigure();
                pathFigure.StartPoint = figureModel.StartPoint.ToPoint();
                pathFigure.IsFilled = figureModel.IsFilled;
                pathFigure.IsClosed = figureModel.IsClosed;

                foreach (Charting.RadPathSegment segmentModel in figureModel.Segments)
                {
                    PathSegment segment = null;
                    if (segmentModel is RadPolyLineSegment)
                    {
                        RadPolyLineSegment polyLineSegmentModel = segmentModel as RadPolyLineSegment;
                        // The points are copied into a new array, so later edits to the model's
                        // list do not reach the geometry.
                        IList<Point> points = ConvertPoints(polyLineSegmentModel.Points);
                        PolyLineSegment polyLineSegment = new PolyLineSegment(points, polyLineSegmentModel.IsStroked);
                        segment = polyLineSegment;
                        pathFigure.Segments.Add(polyLineSegment);
                    }
                    else if (segmentModel is RadArcSegment)
                    {
                        RadArcSegment arcModel = segmentModel as RadArcSegment;
                        ArcSegment arcSegment = new ArcSegment();
                        segment = arcSegment;
                        arcSegment.Point = arcModel.Point.ToPoint();
                        arcSegment.Size = new Size(arcModel.Size.Width, arcModel.Size.Height);
                        arcSegment.RotationAngle = arcModel.RotationAngle;
                        arcSegment.SweepDirection = arcModel.SweepDirection == Charting.SweepDirection.Clockwise ?
                            System.Windows.Media.SweepDirection.Clockwise : System.Windows.Media.SweepDirection.Counterclockwise;
                        arcSegment.IsLargeArc = arcModel.IsLargeArc;
                        pathFigure.Segments.Add(arcSegment);
                    }

                    // The polyline already got this flag from its constructor; for the arc this is
                    // the only place it is set.
                    segment.IsStroked = segmentModel.IsStroked;
                }

                pathGeometry.Figures.Add(pathFigure);
            }

            return pathGeometry;
        }

        /// <summary>
        /// Writes the same figures into a StreamGeometry, whose content is fixed once the context
        /// is disposed at the end of the using block. Every segment is added with smooth joins, the
        /// last argument of PolyLineTo and ArcTo.
        /// </summary>
        public static System.Windows.Media.StreamGeometry ToStreamGeometry(Charting.RadPathGeometry model)
        {
            System.Windows.Media.StreamGeometry streamGeometry = new System.Windows.Media.StreamGeometry();
            using (System.Windows.Media.StreamGeometryContext ctx = streamGeometry.Open())
            {
                foreach (Charting.RadPathFigure figureModel in model.Figures)
                {
                    ctx.BeginFigure(figureModel.StartPoint.ToPoint(), figureModel.IsFilled, figureModel.IsClosed);

                    foreach (Charting.RadPathSegment segmentModel in figureModel.Segments)
                    {
                        if (segmentModel is RadPolyLineSegment)
                        {
                            RadPolyLineSegment polyLineSegmentModel = segmentModel as RadPolyLineSegment;
                            ctx.PolyLineTo(ConvertPoints(polyLineSegmentModel.Points), segmentModel.IsStroked, true);
                        }
                        else if (segmentModel is RadArcSegment)
                        {
                            RadArcSegment arcModel = segmentModel as RadArcSegment;
                            Size size = new Size(arcModel.Size.Width, arcModel.Size.Height);
                            System.Windows.Media.SweepDirection sweepDirection = arcModel.SweepDirection == Charting.SweepDirection.Clockwise ?
                                System.Windows.Media.SweepDirection.Clockwise : System.Windows.Media.SweepDirection.Counterclockwise;
                            ctx.ArcTo(arcModel.Point.ToPoint(), size, arcModel.RotationAngle,
                                arcModel.IsLargeArc, sweepDirection, segmentModel.IsStroked, true);
                        }
                    }
                }
            }

            return streamGeometry;
        }

        /// <summary>
        /// A null array clears the value stored under the dash-array key instead of assigning null.
        /// </summary>
        public void UpdateStrokeDashArray(DoubleCollection dashArray)
        {
            if (dashArray != null)
            {
                this.StrokeDashArray = dashArray;
            }
            else
            {
                this.ClearValue(ShapePropertyKeys.StrokeDashArrayPropertyKey);
            }
        }

        /// <summary>
        /// Unlike XamlEllipse, the path element is both moved and sized to the slot on every
        /// change, and the geometry is left untouched.
        /// </summary>
        protected override void OnLayoutSlotChanged(RadRect oldLayoutSlot, RadRect newLayoutSlot)
        {
            Canvas.SetLeft(this.xamlShape, newLayoutSlot.X);
            Canvas.SetTop(this.xamlShape, newLayoutSlot.Y);
            this.xamlShape.Width = newLayoutSlot.Width;
            this.xamlShape.Height = newLayoutSlot.Height;
        }

        /// <summary>
        /// Produces an array of the same length, so an empty list gives an empty array.
        /// </summary>
        public static IList<Point> ConvertPoints(IList<RadPoint> pointModels)
        {
            int count = pointModels.Count;
            Point[] points = new Point[count];
            for (int i = 0; i < count; i++)
            {
                points[i] = pointModels[i].ToPoint();
            }

            return points;
        }

        protected override Shape CreateShape()
        {
            return new System.Windows.Shapes.Path();
        }

        /// <summary>
        /// A null model removes Path.Data so the element draws nothing. With no render options, or
        /// with any type other than StreamGeometry, a PathGeometry is built. Each call creates a
        /// new geometry object, which is frozen when possible.
        /// </summary>
        protected void OnGeometryChanged(RadPathGeometry newGeometry)
        {
            if (newGeometry == null)
            {
                this.xamlShape.ClearValue(System.Windows.Shapes.Path.DataProperty);
                return;
            }

            Geometry geometry;
            if (this.renderOptions != null && 
                this.renderOptions.GeometryType == XamlGeometryType.StreamGeometry)
            {
                geometry = ToStreamGeometry(newGeometry);
            }
            else
            {
                geometry = ToPathGeometry(newGeometry);
            }

            if (geometry.CanFreeze)
            {
                geometry.Freeze();
            }

            (this.xamlShape as System.Windows.Shapes.Path).Data = geometry;
        }

        /// <summary>
        /// Unlike XamlEllipse, the point is never placed in DataContext here.
        /// </summary>
        protected override void OnDataPointChanged(DataPoint newDataPoint)
        {
            this.xamlShape.Tag = newDataPoint;
        }

        private XamlRenderOptions renderOptions;

        #region IXamlRenderTargetObserver Members

        /// <summary>
        /// Nothing is deferred for paths, because OnGeometryChanged and UpdateRenderOptions apply
        /// their changes at once.
        /// </summary>
        public virtual void UpdateUI()
        {
        }

        public virtual void UpdateRenderOptions(XamlRenderOptions newRenderOptions)
        {
            XamlRenderOptions oldRenderOptions = this.renderOptions;
            this.renderOptions = newRenderOptions;
            // Compares whether the old and new options each ask for StreamGeometry, treating null
            // as no. From null to PathGeometry both sides are false and nothing is rebuilt, since
            // a PathGeometry is already in place. From PathGeometry to StreamGeometry the current
            // model is reconverted, and only then is the geometry-type key marked handled.
            if ((oldRenderOptions != null && oldRenderOptions.GeometryType == XamlGeometryType.StreamGeometry) !=
                (newRenderOptions != null && newRenderOptions.GeometryType == XamlGeometryType.StreamGeometry))
            {
                this.OnGeometryChanged(this.Data);
                if (newRenderOptions != null)
                {
                    newRenderOptions.MarkPropertyAsHandled(XamlRenderOptions.GeometryTypePropertyKey);
                }
            }

            // Edge mode is applied from every non-null options object and marked handled; null
            // options clear the element's edge mode back to its default.
            if (newRenderOptions != null)
            {
                RenderOptions.SetEdgeMode(this.xamlShape, newRenderOptions.EdgeMode);
                newRenderOptions.MarkPropertyAsHandled(XamlRenderOptions.EdgeModePropertyKey);
            }
            else
            {
                this.xamlShape.ClearValue(RenderOptions.EdgeModeProperty);
            }
        }

        #endregion
    }
}
