/*
 * Wraps a spline area series element for UI test automation, exposing its z-order, its area fill
 * color and that color's string form, the point marks, and the points of the area outline. The
 * fill and the outline both come from Paths[1], the second path of the inherited list. The outline
 * point list is built once and cached until AssignReference clears it. The color, marks and counts
 * are read live on each access.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
namespace Telerik.WebAii.Controls.Xaml
{
    public class SplineAreaSeries : ContinuousSeriesBase
    {
        /// <summary>
        /// Stores the most recent SplineAreaColor result.
        /// </summary>
        Color splineAreaColor;
        List<Point> secondPolylinePointsCollection; 

        public SplineAreaSeries()
            : base()
        {
        }

        public int ZIndex
        {
            get { return this.GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex"); }
        }

        public Color SplineAreaColor
        {
            get
            {
                var brush = Paths[1].Fill as SolidColorBrush;
                // Null when the fill is not a SolidColorBrush.
                return this.splineAreaColor = (brush == null ? null : brush.Color);
            }
        }

        public string SplineAreaSeriesColorValue
        {
            get
            {
                // Reads SplineAreaColor afresh and passes it to Helper for its string form, so a
                // null color is handed on as null.
                return Helper.GetColorRGBPatternValue(this.SplineAreaColor);
            }
        }

        public IList<ChartViewEllipsePointMark> EllipsePointMarks
        {
            get
            {
                return this.Find.AllByType<Ellipse>().Select(ellipse => new ChartViewEllipsePointMark(ellipse)).ToList();
            }
        }

        public IList<ChartViewRectanglePointMark> RectanglePointMarks
        {
            get
            {
                return this.Find.AllByType<Rectangle>().Select(rectangle => new ChartViewRectanglePointMark(rectangle)).ToList();
            }
        }

        public List<PathFigure> AreaFigures
        {
            get
            {
                // Reads the same Paths[1] as SplineAreaColor, so the color and the outline
                // describe one shape.
                return (this.Paths[1].Data as PathGeometry).Figures;
            }
        }

        public List<Point> SplineAreaPointsCollection
        {
            get
            {
                // Only the first figure is read. The result is kept until a new reference is
                // assigned, so later redraws are not reflected.
                if (this.secondPolylinePointsCollection == null)
                {
                    this.secondPolylinePointsCollection = this.GetPoints(this.AreaFigures[0]).ToList();
                }
                return this.secondPolylinePointsCollection;
            }
        }

        public int EllipsePointMarksCount
        {
            get
            {
                return EllipsePointMarks.Count - 1;
            }
        }

        public int RectanglePointMarksCount
        {
            get
            {
                // One less than the rectangles found, so no rectangles give -1.
                return RectanglePointMarks.Count - 1;
            }
        }

        #region XAML Tag

        public override string XamlTag
        {
            get
            {
                return "splineareaseries";
            }
        }

        #endregion XAML Tag

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            // Makes SplineAreaPointsCollection rebuild from the newly bound element on its next
            // read.
            this.secondPolylinePointsCollection = null;
            base.AssignReference(reference);            
        }
    }
}
