/*
 * Draws a path shape into the shared bitmap. Property changes convert the Fill and Stroke brushes
 * to integer colours through the owning BitmapRenderTarget and ask it for a deferred redraw. When
 * the target renders, Draw walks each figure, turns every polyline segment into a flat,
 * offset-adjusted coordinate array with ConvertPointArray, and then fills and strokes that
 * polygon.
 */
using System.Collections.Generic;
using Telerik.Windows.Controls.ChartView.AbstractShapes;
using System.Windows;
using Telerik.Windows.Controls.WriteableBitmapExtensions;
using Telerik.Windows.Controls.ChartView;
using System.Windows.Media.Imaging;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents the path shape rendered in <see cref="Telerik.Windows.Controls.ChartView.DefaultVisualsRenderMode"/>.
    /// </summary>
    class BitmapPath : StyleablePath, IBitmapShape
    {
        /// <summary>
        /// These colours are cached from the Fill and Stroke brushes by OnPropertyChanged, so Draw
        /// does not convert brushes on every frame; a value of zero makes Draw skip that fill or
        /// stroke.
        /// </summary>
        internal int actualFill;
        internal int actualStroke;
        BitmapRenderTarget renderTarget;

        internal BitmapPath(BitmapRenderTarget renderTarget)
        {
            this.renderTarget = renderTarget;
        }

        void IBitmapShape.Draw(BitmapContext context)
        {
            WriteableBitmap writeableBitmap = context.WriteableBitmap;

            foreach (Telerik.Charting.RadPathFigure figure in this.Data.Figures)
            {
                // Each segment continues from where the previous polyline segment ended, so start
                // is advanced after every polyline; segments of other types are neither drawn nor
                // allowed to move it.
                Telerik.Charting.RadPoint start = figure.StartPoint;

                foreach (Telerik.Charting.RadPathSegment segment in figure.Segments)
                {
                    if (segment is Telerik.Charting.RadPolyLineSegment)
                    {
                        List<Telerik.Charting.RadPoint> points = (segment as Telerik.Charting.RadPolyLineSegment).Points;

                        // The render target offset shifts chart coordinates into bitmap pixels,
                        // and closed figures get their start point appended so the outline returns
                        // to it.
                        int[] pathPoints = ConvertPointArray(start, points, (int)this.renderTarget.Offset.X, (int)this.renderTarget.Offset.Y, figure.IsClosed);

                        //fill
                        if (figure.IsFilled && this.actualFill != 0)
                        {
                            writeableBitmap.FillPolygon(pathPoints, this.actualFill);
                        }

                        //stroke
                        if (segment.IsStroked && this.actualStroke != 0 && this.StrokeThickness > 0)
                        {
                            writeableBitmap.DrawPolyline(pathPoints, this.actualStroke);
                        }

                        start = points[points.Count - 1];
                    }
                }
            }
        }

        /// <summary>
        /// Builds the flat x,y array the WriteableBitmap extensions take: the start point first,
        /// then each point, with each coordinate truncated to int before the offset is added. For
        /// example, start (0,0), points (3.9,5) and (10,2), offsets (-2,0) and a closed figure give
        /// length 2*2+2+2=8 and the array [-2,0,1,5,8,2,-2,0].
        /// </summary>
        internal static int[] ConvertPointArray(Telerik.Charting.RadPoint startPoint, IList<Telerik.Charting.RadPoint> radPoints, int offsetX, int offsetY, bool addFirstPointToBack)
        {
            //every point is described by x and y coordinates
            int arrayLenght = radPoints.Count * 2 + 2;
            //contains the start' point x and y coordinates
            //the last two elements are reserved if we the path closed(addFirstPointToBack is true)
            arrayLenght = arrayLenght + (addFirstPointToBack ? 2 : 0);

            var ret = new int[arrayLenght];

            int i = 0;

            ret[i++] = (int)startPoint.X + offsetX;
            ret[i++] = (int)startPoint.Y + offsetY;

            foreach (var point in radPoints)
            {
                ret[i++] = (int)point.X + offsetX;
                ret[i++] = (int)point.Y + offsetY;
            }

            if (addFirstPointToBack)
            {   //add the start point to the back of the array for closing the path
                ret[arrayLenght - 2] = ret[0];
                ret[arrayLenght - 1] = ret[1];
            }

            return ret;
        }

        protected override void OnPropertyChanged(int propertyKey, object value)
        {
            base.OnPropertyChanged(propertyKey, value);

            if (propertyKey == ShapePropertyKeys.StrokePropertyKey)
            {
                actualStroke = renderTarget.GetColorFromBrush(this.Stroke);
            }
            else if (propertyKey == ShapePropertyKeys.FillPropertyKey)
            {
                actualFill = renderTarget.GetColorFromBrush(this.Fill);
            }

            // Only these three properties change how the path looks in the bitmap, so only they
            // schedule a redraw; the render target merges repeated requests into one.
            if (propertyKey == ShapePropertyKeys.StrokePropertyKey ||
                propertyKey == ShapePropertyKeys.FillPropertyKey ||
                propertyKey == ShapePropertyKeys.StrokeThicknessPropertyKey)
            {
                renderTarget.ScheduleInvalidate();
            }
        }
    }
}
