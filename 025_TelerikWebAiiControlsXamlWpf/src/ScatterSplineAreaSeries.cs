using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Documentation;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents the RadChartView ScatterSplineAreaSeries.
    /// </summary>
    public class ScatterSplineAreaSeries : ContinuousSeriesBase
    {
        private Color scatterSplineAreaColor;
        /// <summary>
        /// Cached on the first read of ScatterSplineAreaPointsCollection and not cleared anywhere
        /// in this class.
        /// </summary>
        private List<Point> secondPointsCollection;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScatterSplineAreaSeries">ScatterSplineAreaSeries</see> class.
        /// </summary>
        public ScatterSplineAreaSeries()
        {
        }

        /// <summary>
        /// Gets the ZIndex property of this series.
        /// </summary>
        /// <seealso cref="ChartViewSeries.ZIndex" />
        public int ZIndex
        {
            // Reads Panel.ZIndex from the live element on each access.
            get { return this.GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex"); }
        }

        /// <summary>
        /// Gets the UI Scatter Spline area color of element from this type.
        /// </summary>
        public Color ScatterSplineAreaColor
        {
            get
            {
                // Paths[0] is the area fill. A non-solid or absent fill gives null, and the field
                // is overwritten every time.
                this.scatterSplineAreaColor = this.Paths[0].Fill as SolidColorBrush != null ? (this.Paths[0].Fill as SolidColorBrush).Color : null;
                return this.scatterSplineAreaColor;
            }
        }

        /// <summary>
        /// Gets a read-only list of <see cref="ChartViewEllipsePointMark">ChartViewEllipsePointMark</see> items representing the ellipse markers that the series has.
        /// </summary>
        public IList<ChartViewEllipsePointMark> EllipsePointMarks
        {
            get
            {
                return this.Find.AllByType<Ellipse>().Select(ellipse => new ChartViewEllipsePointMark(ellipse)).ToList();
            }
        }

        /// <summary>
        /// Gets a read-only list of <see cref="ChartViewRectanglePointMark">ChartViewRectanglePointMark</see> items representing the rectangle markers that the series has.
        /// </summary>
        public IList<ChartViewRectanglePointMark> RectanglePointMarks
        {
            get
            {
                return this.Find.AllByType<Rectangle>().Select(rectangle => new ChartViewRectanglePointMark(rectangle)).ToList();
            }
        }

        /// <summary>
        /// Gets the series spline figures.
        /// </summary>
        public List<PathFigure> AreaFigures
        {
            // Reads Paths[1], so at least two paths must exist and the second must carry a
            // PathGeometry, or this throws.
            get { return (this.Paths[1].Data as PathGeometry).Figures; }
        }

        /// <summary>
        /// Gets the provided spline figures points.
        /// </summary>
        public List<Point> ScatterSplineAreaPointsCollection
        {
            get
            {
                if (this.secondPointsCollection == null)
                {
                    // Only the first figure's points are taken, and an empty figure list throws.
                    // Later reads reuse this list even if the series redraws.
                    this.secondPointsCollection = GetPoints(this.AreaFigures[0]).ToList();
                }

                return this.secondPointsCollection;
            }
        }

        /// <summary>
        /// Gets the number of available ChartViewEllipsePointMark instances.
        /// </summary>
        public int EllipsePointMarksCount
        {
            // One less than found: 3 ellipses give 2, and none gives -1.
            get { return this.EllipsePointMarks.Count - 1; }
        }

        /// <summary>
        /// Gets the number of available ChartViewRectanglePointMark instances.
        /// </summary>
        public int RectanglePointMarksCount
        {
            // Same offset: 8 rectangles give 7, and none gives -1.
            get { return this.RectanglePointMarks.Count - 1; }
        }

        /// <summary>
        /// The Xaml Tag for the ChartViewSeries Scatter Spline Area is scattersplineareaseries. This property
        /// is overridden in all specific Chart Series types.
        /// </summary>
        [Ignore(IgnoreReason.NA)]
        public override string XamlTag
        {
            // Matched against the element tag when locating this series, so keep it exact and
            // lowercase.
            get { return "scattersplineareaseries"; }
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
