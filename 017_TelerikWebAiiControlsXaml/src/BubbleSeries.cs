/*
 * Exposes a bubble series in a chart's visual tree to UI automation. Each list property searches
 * the series' descendants for one shape type (Path, Ellipse, Rectangle or Polygon) and wraps every
 * match, and the count properties read those lists. Nothing is stored, so every read searches
 * again.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class BubbleSeries : ContinuousSeriesBase
    {
        public int ZIndex
        {
        	get 
        	{
                // Reads the Canvas.ZIndex attached property of the series element as an int.
                return GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex");
        	}
        }
		public IList<ShapePoint<Path>> PathPoints { get { return Find.AllByType<Path>().Select((path) => new ShapePoint<Path>(path)).ToList(); }}

		/// <summary>
		/// Wraps the same Path elements as PathPoints does, but as ChartViewPathItem objects.
		/// </summary>
		public IList<ChartViewPathItem> BubbleItems
	    {
             get { return Find.AllByType<Path>().Select((path) => new ChartViewPathItem(path)).ToList(); }
	    }

        public IList<ShapePoint<Ellipse>> EllipsePoints { get { return Find.AllByType<Ellipse>().Select((ellipse) => new ShapePoint<Ellipse>(ellipse)).ToList(); }}

        public IList<ShapePoint<Rectangle>> RectanglePoints
        { get { return Find.AllByType<Rectangle>().Select((rectangle) => new ShapePoint<Rectangle>(rectangle)).ToList(); } }

        public IList<ShapePoint<Polygon>> TrianglePoints
        {
            get { return Find.AllByType<Polygon>().Select((triangle) => new ShapePoint<Polygon>(triangle)).ToList(); }
        }

        
        //Properties
		public int PathPointsCount { get { return PathPoints.Count - 1; } }
		/// <summary>
		/// Returns one less than the number found, so four ellipses give 3 and none gives -1; the
		/// counts on either side work the same way.
		/// </summary>
		public int EllipsePointsCount { get { return EllipsePoints.Count - 1; } }
		public int RectangleScatterPointsCount { get { return RectanglePoints.Count - 1; } }
		public int TriangleScatterPointsCount { get { return TrianglePoints.Count - 1; } }

        public override string XamlTag { get { return "bubbleseries"; } }
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
