/*
 * Exposes a range series to UI automation. Its fill color and outline points come from the second
 * entry of Paths, and its point marks come from Ellipse and Rectangle descendants. The outline
 * points are cached until AssignReference gives the wrapper a new reference, while every other
 * property reads the tree afresh.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RangeSeries : ContinuousSeriesBase
    {
        public int ZIndex
        {
        	get 
        	{
                return GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex");
        	}
        }

        private Color rangeColor;
        public Color RangeColor 
        {
            get
            {
                // This is null when that path's fill is not a SolidColorBrush, because the as-cast
                // and ?. both pass null along; the result is also kept in rangeColor.
                rangeColor = (Paths[1].Fill as SolidColorBrush)?.Color;
                return rangeColor;
            }
        }

        public string RangeSeriesColorValue 
        {
            get
            {
                 // Formats the color from RangeColor through Helper.GetColorRGBPatternValue, so
                 // each read goes back to Paths.
                 return Helper.GetColorRGBPatternValue(RangeColor);
            }
        }

        public IList<ChartViewEllipsePointMark> EllipsePointMarks { get { return Find.AllByType<Ellipse>().Select((ellipse) => new ChartViewEllipsePointMark(ellipse)).ToList(); } }

        public IList<ChartViewRectanglePointMark> RectanglePointMarks
        { get { return Find.AllByType<Rectangle>().Select((rectangle) => new ChartViewRectanglePointMark(rectangle)).ToList(); } }

        /// <summary>
        /// Reads Paths[1], as RangeSplineSeries does. Throws if that Data is not a
        /// PathGeometry.
        /// </summary>
        public List<PathFigure> RangeFigures { get { return ((Paths[1].Data) as PathGeometry).Figures; } }

        List<Point> secondPolylinePointsCollection;
        public List<Point> RangePointsCollection
        {
            get 
            {
                // Filled on first read and cleared only when a new reference is assigned, so later
                // reads return the same list even after the chart changes.
                if (secondPolylinePointsCollection == null)
                {
                    // Only the first figure of that geometry is used.
                    secondPolylinePointsCollection = GetPoints(RangeFigures[0]).ToList();
                }
                return secondPolylinePointsCollection;
            }
        }

        /// <summary>
        /// Returns one less than the marks found, so three ellipses give 2 and none gives -1.
        /// </summary>
        public int EllipsePointMarksCount { get { return EllipsePointMarks.Count - 1; } }
        public int RectanglePointMarksCount { get { return RectanglePointMarks.Count - 1; } }
        
        public override string XamlTag { get { return "rangeseries"; } }
        public override void AssignReference(AutomationReference reference)
        {
            // The cache is cleared before the base call so that the next RangePointsCollection
            // read rebuilds the points from the new element.
            this.secondPolylinePointsCollection = null;
            base.AssignReference(reference);
        }
    }
}
