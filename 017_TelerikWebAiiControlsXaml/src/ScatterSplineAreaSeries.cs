/*
 * Wraps a scatter spline area series element for UI test automation, exposing its z-order, area
 * fill color, point marks and the points of its area outline. The color and the outline both come
 * from the second path in the inherited Paths list. Outline points are cached on first read and
 * the cache is cleared in AssignReference. Mark lists and counts are searched afresh on every
 * read.
 */
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Collections.Generic;

namespace Telerik.WebAii.Controls.Xaml
{
    public class ScatterSplineAreaSeries : ContinuousSeriesBase
    {
        #region Fields
        /// <summary>
        /// Last value returned by ScatterSplineAreaColor, overwritten on each read.
        /// </summary>
        Color scatterSplineAreaColor;
        List<Point> secondPointsCollection; 
        #endregion //Fields

        public ScatterSplineAreaSeries()
            : base()
        {
        }

        public int ZIndex
        {
            get { return this.GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex"); }
        }

        public Color ScatterSplineAreaColor
        {
            get
            {
                // A fill that is not a SolidColorBrush, such as a gradient, gives a null color.
                var brush = Paths[1].Fill as SolidColorBrush;
                return this.scatterSplineAreaColor = (brush == null ? null : brush.Color);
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
                // The as cast yields null when the data is not a PathGeometry, and reading Figures
                // then throws.
                return (this.Paths[1].Data as PathGeometry).Figures;
            }
        }

        public List<Point> ScatterSplineAreaPointsCollection
        {
            get
            {
                // Only the first figure is read. The result is kept until a new reference is
                // assigned, so later redraws are not reflected.
                if (this.secondPointsCollection == null)
                {
                    this.secondPointsCollection = this.GetPoints(this.AreaFigures[0]).ToList();
                }
                return this.secondPointsCollection;
            }
        }

        public int EllipsePointMarksCount
        {
            get
            {
                // One less than the ellipses found, so 5 marks give 4.
                return EllipsePointMarks.Count - 1;
            }
        }

        public int RectanglePointMarksCount
        {
            get
            {
                return RectanglePointMarks.Count - 1;
            }
        }

        #region XAML Tag

        public override string XamlTag
        {
            get
            {
                return "scattersplineareaseries";
            }
        }

        #endregion XAML Tag

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            // Cleared before rebinding so that the next points read comes from the new element
            // rather than the old one.
            this.secondPointsCollection = null;
            base.AssignReference(reference);            
        }
    }
}
