/*
 * Wraps an area series element of a chart for test automation, reading its fill color, area
 * geometry and point marks from the visual tree. The fill color comes from the first path and the
 * outline points from the first figure of the second path, which are cached after the first read.
 * The mark lists and their counts are rebuilt by a fresh search on every access.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using Keyboard = System.Windows.Input.Keyboard;
using Key = System.Windows.Input.Key;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class AreaSeries : ContinuousSeriesBase
    {
        #region Variables

        private Color areaColor;
        private List<Point> secondPolylinePointsCollection;

        #endregion


        #region Constructors

        public AreaSeries()
        {
        }

        #endregion

        #region Functionality

        /// <summary>
        /// Reads the Panel.ZIndex attached property from the live element, so it reflects the value
        /// at the time of the call.
        /// </summary>
        public int ZIndex
        {
            get
            {
                return GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex");
            }
        }

        public Color AreaColor
        {
            // Also stores the result in areaColor; a fill that is not a SolidColorBrush, such as a
            // gradient brush, yields null.
            get
            {
                var areaColorOfSeries = Paths[0].Fill as SolidColorBrush;
                areaColor = areaColorOfSeries == null? null : areaColorOfSeries.Color;
                return areaColor;
            }
        }

        public string AreaSeriesColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(AreaColor);
            }
        }

        public IList<ChartViewEllipsePointMark> EllipsePointMarks
        {
            // Every call searches all Ellipse descendants again and wraps each one in a new
            // ChartViewEllipsePointMark.
            get
            {
                return (from ellipse in Find.AllByType<Ellipse>()
                        select new ChartViewEllipsePointMark(ellipse)).ToList();
            }
        }

        public IList<ChartViewRectanglePointMark> RectanglePointMarks
        {
            get
            {
                return (from rectangle in Find.AllByType<Rectangle>()
                        select new ChartViewRectanglePointMark(rectangle)).ToList();
            }
        }

        public List<PathFigure> AreaFigures
        {
            get
            {
                return (Paths[1].Data as PathGeometry).Figures;
            }
        }

        public List<Point> AreaPointsCollection
        {
            // Lazily caches the points of the first figure of the second path; after the first
            // read the same list instance is returned for this object.
            get
            {
                if (secondPolylinePointsCollection == null)
                {
                    secondPolylinePointsCollection = GetPoints(AreaFigures[0]).ToList();
                }
                return secondPolylinePointsCollection;
            }
        }

        public int EllipsePointMarksCount //without the ellipse marker in the legend
        {
            // Subtracts one from a freshly built list, so 5 ellipses give 4 and no ellipses at all
            // give -1.
            get
            {
                return EllipsePointMarks.Count-1;
            }
        }


        public int RectanglePointMarksCount //without the rectangle marker in the legend
        {
            get
            {
                return RectanglePointMarks.Count -1;
            }
        }

        #endregion


        public override string XamlTag
        {
            get
            {
                return "areaseries";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }

    }
}
