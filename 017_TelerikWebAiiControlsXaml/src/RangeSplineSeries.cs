/*
 * Exposes a range spline series to UI automation in the same way as the range series. Its color
 * and spline points come from the second entry of Paths, and its point marks come from Ellipse and
 * Rectangle descendants. Only the spline points are cached, until AssignReference supplies a new
 * reference.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RangeSplineSeries : ContinuousSeriesBase
    {
        public int ZIndex
        {
        	get 
        	{
                return GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex");
        	}
        }

        private Color splineAreaColor;
        public Color RangeSplineColor 
        {
            get
            {
                // This is null when the fill is not a SolidColorBrush; the value is also stored in
                // splineAreaColor.
                splineAreaColor = (Paths[1].Fill as SolidColorBrush)?.Color;

                return splineAreaColor;
            }
        }

        public string RangeSplineSeriesColorValue 
        {
            get 
            {
                return Helper.GetColorRGBPatternValue(RangeSplineColor);
            }
        }

        public IList<ChartViewEllipsePointMark> EllipsePointMarks { get { return Find.AllByType<Ellipse>().Select((ellipse) => new ChartViewEllipsePointMark(ellipse)).ToList(); } }

        public IList<ChartViewRectanglePointMark> RectanglePointMarks
        { get { return Find.AllByType<Rectangle>().Select((rectangle) => new ChartViewRectanglePointMark(rectangle)).ToList(); } }

        /// <summary>
        /// Casts the Data of the second path to PathGeometry; any other geometry makes the cast
        /// null, and reading Figures then throws.
        /// </summary>
        public List<PathFigure> RangeSplineFigures { get { return ((Paths[1].Data) as PathGeometry).Figures; } }
       
        List<Point> secondPolylinePointsCollection;
        public List<Point> RangeSplinePointsCollection 
        {
            get
            { 
                // Cached on first read and reset only when a new reference is assigned, so changes
                // to the chart in between are not seen.
                if (secondPolylinePointsCollection == null)
                {
                    // Only the points of the first figure are kept.
                    secondPolylinePointsCollection = GetPoints(RangeSplineFigures[0]).ToList();
                }
                return secondPolylinePointsCollection;
            }
        }

        /// <summary>
        /// Returns the count less one, so four ellipses give 3 and none gives -1.
        /// </summary>
        public int EllipsePointMarksCount { get { return EllipsePointMarks.Count-1; } }
        public int RectanglePointMarksCount { get { return RectanglePointMarks.Count-1; } }

        public override string XamlTag { get { return "rangesplineseries"; } }
        public override void AssignReference(AutomationReference reference)
        {
            // The cache is reset first so the points are rebuilt for the new element on the next
            // read.
            this.secondPolylinePointsCollection = null;
            base.AssignReference(reference);
        }
    }
}
