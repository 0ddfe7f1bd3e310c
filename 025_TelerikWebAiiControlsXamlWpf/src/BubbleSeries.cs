using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{    
    /// <summary>
    /// Wraps a bubble series element. Every list property searches this element's subtree again on
    /// each read, so each result reflects the screen at that moment.
    /// </summary>
    public class BubbleSeries : ContinuousSeriesBase
    {
        #region Public Properties
        
        /// <summary>
        /// Gets a zIndex value of instance of this class.
		/// </summary>
		public int ZIndex
		{
			get 
			{
			    // Reads the Panel.ZIndex attached property, which sets stacking order among
			    // siblings in a panel. Higher values draw on top.
			    return GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex");
			}
		}
        
        /// <summary>
        /// Gets paths of points of Bubble series.
        /// </summary>
        public IList<ShapePoint<Path>> PathPoints
        {
            // A new list is built on each read, and holding it does not track later redraws.
            get { return (from path in Find.AllByType<Path>() select new ShapePoint<Path>(path)).ToList(); }
        }
        
        /// <summary>
        /// Gets paths of Bubbles of Bubble series.
        /// </summary>
        public IList<ChartViewPathItem> BubbleItems
        {
            // Wraps the same Path elements as PathPoints, only as ChartViewPathItem instead of
            // ShapePoint.
            get { return (from Path path in Find.AllByType<Path>() select new ChartViewPathItem(path)).ToList(); }
        }
        
        /// <summary>
        /// Gets ellipses of points of Bubble series.
        /// </summary>
        public IList<ShapePoint<Ellipse>> EllipsePoints
        {
            get { return (from ellipse in Find.AllByType<Ellipse>() select new ShapePoint<Ellipse>(ellipse)).ToList(); }
        }

        /// <summary>
        /// Gets rectangles of points of Bubble series.
        /// </summary>
        public IList<ShapePoint<Rectangle>> RectanglePoints
        {
            get { return (from rectangle in Find.AllByType<Rectangle>() select new ShapePoint<Rectangle>(rectangle)).ToList(); }
        }

        /// <summary>
        /// Gets triangles of points of Bubble series.
        /// </summary>
        public IList<ShapePoint<Polygon>> TrianglePoints
        {
            get { return (from triangle in Find.AllByType<Polygon>() select new ShapePoint<Polygon>(triangle)).ToList(); }
        }
        
        
        /// <summary>
        /// Gets system count of paths of points of Bubble series.
        /// </summary>
        public int PathPointsCount
        {
            // One less than the number of paths found, so three paths give 2 and none gives -1.
            // The counts below follow the same rule.
            get { return PathPoints.Count - 1;  }
        }
        
        /// <summary>
        /// Gets system count of ellipses of points of Bubble series.
        /// </summary>
        public int EllipsePointsCount
        {
            get { return EllipsePoints.Count - 1; }
        }
        
        /// <summary>
        /// Gets system count of rectangles of points of Bubble series.
        /// </summary>
        public int RectangleScatterPointsCount
        {
            get { return RectanglePoints.Count - 1; }
        }
        
        /// <summary>
        /// Gets system count of triangles of points of Bubble series.
        /// </summary>
        public int TriangleScatterPointsCount
        {
            get { return TrianglePoints.Count - 1; }
        }

        /// <summary>
        /// Gets the xaml tag of Bubble series.
        /// </summary>
        public override string XamlTag
        {
            get { return "bubbleseries"; }
        }
        
        #endregion

        #region Public Methods

        /// <summary>
        /// Assigns the automation reference of Bubble series.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }

        #endregion
    }
}
