using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Documentation;
using ArtOfTest.WebAii.Silverlight;
using Path = ArtOfTest.WebAii.Controls.Xaml.Wpf.Path;
using Polygon = ArtOfTest.WebAii.Controls.Xaml.Wpf.Polygon;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents the RadChartView ScatterBubbleSeries.
    /// </summary>
    public class ScatterBubbleSeries : ContentControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScatterBubbleSeries">ScatterBubbleSeries</see> class.
        /// </summary>
        public ScatterBubbleSeries()
        {
        }

        /// <summary>
        /// Gets the ZIndex property of this series.
        /// </summary>
        /// <seealso cref="ChartViewSeries.ZIndex" />
        public int ZIndex
        {
            get { return this.GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex"); }
        }

        /// <summary>
        /// Gets a collection of <see cref="ShapePoint{Path}">ShapePoint</see> concerning the Path presentation of a point.
        /// </summary>
        public IList<ShapePoint<Path>> PathScatterPoints
        {
            get
            {
                // Every Path inside the series is wrapped here. ScatterBubbleItems wraps the same
                // Path elements, so the two lists describe the same shapes.
                return this.Find.AllByType<Path>().Select(path => new ShapePoint<Path>(path)).ToList();
            }
        }

        /// <summary>
        /// Gets a collection of <see cref="ChartViewPathItem">ChartViewPathItem</see> concerning the Scatter Bubble point.
        /// </summary>
        public IList<ChartViewPathItem> ScatterBubbleItems
        {
            get
            {
                // Runs its own new search over the same Path elements on every read.
                return this.Find.AllByType<Path>().Select(path => new ChartViewPathItem(path)).ToList();
            }
        }

        /// <summary>
        /// Gets a collection of <see cref="ShapePoint{Ellipse}">ShapePoint</see> concerning the Ellipse presentation of a point.
        /// </summary>
        public IList<ShapePoint<Ellipse>> EllipseScatterPoints
        {
            get
            {
                // Each call searches the visual tree again and wraps the result, so every read
                // costs a full search.
                return this.Find.AllByType<Ellipse>().Select(ellipse => new ShapePoint<Ellipse>(ellipse)).ToList();
            }
        }

        /// <summary>
        /// Gets a collection of <see cref="ShapePoint{Rectangle}">ShapePoint</see> concerning the Rectangle presentation of a point.
        /// </summary>
        public IList<ShapePoint<Rectangle>> RectangleScatterPoints
        {
            get
            {
                return this.Find.AllByType<Rectangle>().Select(rectangle => new ShapePoint<Rectangle>(rectangle)).ToList();
            }
        }

        /// <summary>
        /// Gets a collection of <see cref="ShapePoint{Polygon}">ShapePoint</see> concerning the Polygon presentation of a point.
        /// </summary>
        public IList<ShapePoint<Polygon>> TriangleScatterPoints
        {
            get
            {
                // Every Polygon found is taken as a triangle marker. The element type alone
                // decides this.
                return this.Find.AllByType<Polygon>().Select(triangle => new ShapePoint<Polygon>(triangle)).ToList();
            }
        }

        /// <summary>
        /// Gets the number of available ChartViewPath instances.
        /// </summary>
        public int PathScatterPointsCount
        {
            // Unlike the other counts, this is the plain number found: 6 paths give 6, and none
            // gives 0.
            get { return this.PathScatterPoints.Count; }
        }

        /// <summary>
        /// Gets the number of available ChartViewEllipsePointMark instances.
        /// </summary>
        public int EllipseScatterPointsCount
        {
            // One less than the ellipses found: 6 give 5, and none gives -1.
            get { return this.EllipseScatterPoints.Count - 1; }
        }

        /// <summary>
        /// Gets the number of available ChartViewRectanglePointMark instances.
        /// </summary>
        public int RectangleScatterPointsCount
        {
            // Same offset: 2 rectangles give 1, and none gives -1.
            get { return this.RectangleScatterPoints.Count - 1; }
        }

        /// <summary>
        /// Gets the number of available ChartViewPolygonPointMark instances.
        /// </summary>
        public int TriangleScatterPointsCount
        {
            // Same offset for polygons: 1 gives 0, and none gives -1.
            get { return this.TriangleScatterPoints.Count - 1; }
        }

        /// <summary>
        /// The Xaml Tag for the ChartViewSeries Scatter Bubble is scatterbubbleseries. This property
        /// is overridden in all specific Chart Series types.
        /// </summary>
        [Ignore(IgnoreReason.NA)]
        public override string XamlTag
        {
            // Matched against the element tag to locate this series, so it must stay this exact
            // lowercase string.
            get { return "scatterbubbleseries"; }
        }

        /// <summary>
        /// This function assign a new UI element to the current object.
        /// Use this function carefully! If you assign a wrong element
        /// to the object, you will receive a null reference exception
        /// when attempting to use the object.
        /// <br>
        /// Please see original UI to verify that the object can be assigned
        /// to the element successfully.
        /// It is preferred to get the object you want by accessing the
        /// RadChartViewWpf class members and then call AllByTag to get
        /// a sub-list of the control you are looking for.
        /// </br>
        /// </summary>
        /// <param name="reference">The reference to assign to, must be a Silverlight object.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
