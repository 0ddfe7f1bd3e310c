using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RangeSeries : ContinuousSeriesBase
    {
        #region Private fields
        Color rangeColor;
        /// <summary>
        /// Filled on the first read of RangePointsCollection and kept afterwards.
        /// </summary>
        List<Point> secondPolylinePointsCollection;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets a zIndex value of instance of this class.
		/// </summary>
		public int ZIndex
		{
			get 
			{
			    return GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex");
			}
		}
        
        /// <summary>
        /// Gets the Color of RangeSeries
        /// </summary>
        public Color RangeColor
        {
            get
            {
                // Takes the fill of the first path and needs at least one path. Returns null when
                // that fill is not a SolidColorBrush.
                rangeColor = Paths[0].Fill is SolidColorBrush ? ((SolidColorBrush)Paths[0].Fill).Color : null;
                return rangeColor;
            }
        }

        /// <summary>
        /// Gets the RangeSeries Color value like R-G-B
        /// </summary>
        public string RangeSeriesColorValue
        {
            get
            {
                // Depends on RangeColor, so it receives null under the same condition.
                return Helper.GetColorRGBPatternValue(RangeColor);
            }
        }
        
        /// <summary>
        /// Gets the ChartViewEllipsePointMarks of RangeSeries
        /// </summary>
        public IList<ChartViewEllipsePointMark> EllipsePointMarks
        {
            get { return (from ellipse in Find.AllByType<Ellipse>() select new ChartViewEllipsePointMark(ellipse)).ToList(); }
        }
        
        /// <summary>
        /// Gets the ChartViewRectanglePointMarks of RangeSeries
        /// </summary>
        public IList<ChartViewRectanglePointMark> RectanglePointMarks
        {
            get { return (from rectangle in Find.AllByType<Rectangle>() select new ChartViewRectanglePointMark(rectangle)).ToList(); }
        }

        /// <summary>
        /// Gets the PathFigures of RangeFrame
        /// </summary>
        public List<PathFigure> RangeFigures
        { 
            get
            { 
                // Requires a second path whose Data is a PathGeometry. Otherwise the as cast
                // yields null and reading Figures throws.
                return (Paths[1].Data as PathGeometry).Figures;
            }
        }

        /// <summary>
        /// Gets the points of the second figure of RangeFrame
        /// </summary>
        public List<Point> RangePointsCollection
        {
            get
            {
                // Computed only once, so later redraws of the chart are not reflected in the
                // returned list.
                if (secondPolylinePointsCollection == null)
                {
                    // Uses the second figure, so the geometry must hold at least two figures.
                    secondPolylinePointsCollection = GetPoints(RangeFigures[1]).ToList();
                }
                
                return this.secondPolylinePointsCollection;
            }
        }

        /// <summary>
        /// Gets the rangemarks ellipse count of RangeSeries
        /// </summary>
        public int EllipsePointMarksCount
        {
            // One less than the ellipses found, so none gives -1.
            get { return EllipsePointMarks.Count - 1; }
        }

        /// <summary>
        /// Gets the rangemarks rectangle count of RangeSeries
        /// </summary>
        public int RectanglePointMarksCount
        {
            get { return RectanglePointMarks.Count - 1; }
        }

        /// <summary>
        /// Gets the xaml tag of RangeSeries
        /// </summary>
        public override string XamlTag
        {
            get { return "rangeseries"; }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Assigns the automation reference of RangeSeries
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
        #endregion
    }
}
