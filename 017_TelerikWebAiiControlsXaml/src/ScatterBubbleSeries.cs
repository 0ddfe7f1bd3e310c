/*
 * Wraps a scatter bubble series element for UI test automation, exposing its z-order and the
 * shapes drawn as its points. Unlike the other series wrappers it derives from ContentControl and
 * keeps no cached state. Every list property searches the descendants for one shape type and wraps
 * each match, and every count property runs that search again.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class ScatterBubbleSeries : ContentControl
    {
        public ScatterBubbleSeries()
            : base()
        {
        }

        public int ZIndex
        {
            get { return this.GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex"); }
        }

        public IList<ShapePoint<Path>> PathScatterPoints
        {
            get
            {
                // Wraps the same Path elements as ScatterBubbleItems, but as ShapePoint<Path>
                // values rather than ChartViewPathItem.
                return this.Find.AllByType<Path>().Select(path => new ShapePoint<Path>(path)).ToList();
            }
        }

        public IList<ChartViewPathItem> ScatterBubbleItems
        {
            get
            {
                return this.Find.AllByType<Path>().Select(path => new ChartViewPathItem(path)).ToList();
            }
        }

        public IList<ShapePoint<Ellipse>> EllipseScatterPoints
        {
            get
            {
                return this.Find.AllByType<Ellipse>().Select(ellipse => new ShapePoint<Ellipse>(ellipse)).ToList();
            }
        }

        public IList<ShapePoint<Rectangle>> RectangleScatterPoints
        {
            get
            {
                return this.Find.AllByType<Rectangle>().Select(rectangle => new ShapePoint<Rectangle>(rectangle)).ToList();
            }
        }

        public IList<ShapePoint<Polygon>> TriangleScatterPoints
        {
            get
            {
                // Any Polygon descendant is taken as a triangle point.
                return this.Find.AllByType<Polygon>().Select(triangle => new ShapePoint<Polygon>(triangle)).ToList();
            }
        }

        public int PathScatterPointsCount
        {
            get
            {
                // Returns the full Path count, while the ellipse, rectangle and triangle counts
                // below subtract one; 3 paths give 3.
                return PathScatterPoints.Count;
            }
        }

        public int EllipseScatterPointsCount
        {
            get
            {
                // One less than the ellipses found, so 4 ellipses give 3 and none gives -1.
                return EllipseScatterPoints.Count - 1;
            }
        }

        public int RectangleScatterPointsCount
        {
            get
            {
                return RectangleScatterPoints.Count - 1;
            }
        }

        public int TriangleScatterPointsCount
        {
            get
            {
                return TriangleScatterPoints.Count - 1;
            }
        }

        #region XAML Tag

        public override string XamlTag
        {
            get
            {
                return "scatterbubbleseries";
            }
        }

        #endregion XAML Tag

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            // Only forwards to the base, since this wrapper has no cached data to clear.
            base.AssignReference(reference);
        }
    }
}
