using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{    
    /// <summary>
    /// Points may be drawn as paths, ellipses, rectangles or polygons. Each list searches for one
    /// shape type only.
    /// </summary>
    public class PointSeries : ContinuousSeriesBase
    {
        #region Public Properties
        
        /// <summary>
        /// Gets a zIndex value of instance of this class.
		/// </summary>
		public int ZIndex
		{
			get 
			{
			    // Reads the Panel.ZIndex attached property, which gives stacking order among
			    // siblings.
			    return GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex");
			}
		}
        
        /// <summary>
        /// Gets paths of points of Point series.
        /// </summary>
        public IList<ShapePoint<Path>> PathPoints
        {
            // A new search runs on each read, so the list is a snapshot of the current screen.
            get { return (from path in Find.AllByType<Path>() select new ShapePoint<Path>(path)).ToList(); }
        }
        
        /// <summary>
        /// Gets ellipses of points of Point series.
        /// </summary>
        public IList<ShapePoint<Ellipse>> EllipsePoints
        {
            get { return (from ellipse in Find.AllByType<Ellipse>() select new ShapePoint<Ellipse>(ellipse)).ToList(); }
        }

        /// <summary>
        /// Gets rectangles of points of Point series.
        /// </summary>
        public IList<ShapePoint<Rectangle>> RectanglePoints
        {
            get { return (from rectangle in Find.AllByType<Rectangle>() select new ShapePoint<Rectangle>(rectangle)).ToList(); }
        }

        /// <summary>
        /// Gets triangles of points of Point series.
        /// </summary>
        public IList<ShapePoint<Polygon>> TrianglePoints
        {
            // Every Polygon found is taken as a triangle, and its number of vertices is not
            // checked.
            get { return (from triangle in Find.AllByType<Polygon>() select new ShapePoint<Polygon>(triangle)).ToList(); }
        }
        
        /// <summary>
        /// Gets system count of paths of points of Point series.
        /// </summary>
        public int PathPointsCount
        {
            // One less than the number of paths found: five paths give 4, and none gives -1. The
            // other counts follow this rule.
            get { return PathPoints.Count - 1;  }
        }
        
        /// <summary>
        /// Gets system count of ellipses of points of Point series.
        /// </summary>
        public int EllipsePointsCount
        {
            get { return EllipsePoints.Count - 1; }
        }
        
        /// <summary>
        /// Gets system count of rectangles of points of Point series.
        /// </summary>
        public int RectangleScatterPointsCount
        {
            get { return RectanglePoints.Count - 1; }
        }
        
        /// <summary>
        /// Gets system count of triangles of points of Point series.
        /// </summary>
        public int TriangleScatterPointsCount
        {
            get { return TrianglePoints.Count - 1; }
        }

        /// <summary>
        /// Gets the xaml tag of Point series.
        /// </summary>
        public override string XamlTag
        {
            get { return "pointseries"; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Assigns the automation reference of Point series.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
        #endregion
    }
}
