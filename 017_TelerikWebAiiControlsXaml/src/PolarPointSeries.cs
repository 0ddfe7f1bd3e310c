/*
 * Wraps a polar point series so tests can collect its point markers by shape. Path, Ellipse,
 * Rectangle and Polygon children each become a ShapePoint of that type. Every list and count is
 * searched anew on each get, and the series' Canvas.ZIndex is read as an attached property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public class PolarPointSeries : Control
    {
        public PolarPointSeries() { }

        public IList<ShapePoint<Path>> PathPolarPoints
        {
            get { return Find.AllByType<Path>().Select<Path, ShapePoint<Path>>(path => new ShapePoint<Path>(path)).ToList(); }
        }

        public IList<ShapePoint<Ellipse>> EllipsePolarPoints
        {
            get { return Find.AllByType<Ellipse>().Select<Ellipse, ShapePoint<Ellipse>>(ellipse => new ShapePoint<Ellipse>(ellipse)).ToList(); }
        }

        public IList<ShapePoint<Rectangle>> RectanglePolarPoints
        {
            get { return Find.AllByType<Rectangle>().Select<Rectangle, ShapePoint<Rectangle>>(rectangle => new ShapePoint<Rectangle>(rectangle)).ToList(); }
        }

        public IList<ShapePoint<Polygon>> TrianglePolarPoints
        {
            // Every Polygon found is taken as a triangle marker.
            get { return Find.AllByType<Polygon>().Select<Polygon, ShapePoint<Polygon>>(triangle => new ShapePoint<Polygon>(triangle)).ToList(); }
        }

        public Int32 PathPolarPointsCount
        {
            // Counts every Path found, unlike the three counts below.
            get { return this.PathPolarPoints.Count; }
        }

        public Int32 EllipsePolarPointsCount
        {
            // Returns one less than the number of Ellipses found. With eight Ellipses under the
            // series it returns 7, and the Rectangle and Polygon counts below subtract one the
            // same way.
            get { return this.EllipsePolarPoints.Count - 1; }
        }

        public Int32 RectanglePolarPointsCount
        {
            get { return this.RectanglePolarPoints.Count - 1; }
        }

        public Int32 TrianglePolarPointsCount
        {
            get { return this.TrianglePolarPoints.Count - 1; }
        }

        public Int32 ZIndex
        {
            get { return GetAttachedProperty<Int32>("System.Windows.Controls.Canvas", "ZIndex"); }
        }

        public override string XamlTag
        {
            get { return "polarpointseries"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
