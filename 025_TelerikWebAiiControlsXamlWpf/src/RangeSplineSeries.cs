using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Documentation;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents the RadChartView RangeSplineSeries.
    /// </summary>
    public class RangeSplineSeries : ContinuousSeriesBase
    {
        private Color splineAreaColor;
        /// <summary>
        /// Filled on the first read of RangeSplinePointsCollection and never cleared in this class,
        /// so later reads return that same list.
        /// </summary>
        private List<Point> secondPolylinePointsCollection;

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeSplineSeries">RangeSplineSeries</see> class.
        /// </summary>
        public RangeSplineSeries()
        {
        }

        /// <summary>
        /// Gets the ZIndex property of this series.
        /// </summary>
        /// <seealso cref="ChartViewSeries.ZIndex" />
        public int ZIndex
        {
            // Read from the live element on each access, not captured when the reference is
            // assigned.
            get { return this.GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex"); }
        }

        /// <summary>
        /// Gets the UI Spline Area color of element from this type.
        /// </summary>
        public Color RangeSplineColor
        {
            get
            {
                // Paths[0] is the filled area. Only a SolidColorBrush gives a colour; any other
                // fill, or no fill, gives null.
                this.splineAreaColor = this.Paths[0].Fill as SolidColorBrush != null ? (this.Paths[0].Fill as SolidColorBrush).Color : null;
                return this.splineAreaColor;
            }
        }

        /// <summary>
        /// Gets the value of the RangeSplineSeries Color in a specific format. This format returns the Series color in
        /// "{R:255 G:255 B:255}" pattern.
        /// </summary>
        public string RangeSplineSeriesColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.RangeSplineColor);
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
        public List<PathFigure> RangeSplineFigures
        {
            // The outline comes from Paths[1], not the fill in Paths[0]. If its Data is not a
            // PathGeometry, the cast yields null and Figures throws.
            get { return (this.Paths[1].Data as PathGeometry).Figures; }
        }

        /// <summary>
        /// Gets the provided spline figures points.
        /// </summary>
        public List<Point> RangeSplinePointsCollection
        {
            get
            {
                if (this.secondPolylinePointsCollection == null)
                {
                    // Only the first figure is read, and an empty figure list throws here.
                    this.secondPolylinePointsCollection = GetPoints(this.RangeSplineFigures[0]).ToList();
                }

                return this.secondPolylinePointsCollection;
            }
        }

        /// <summary>
        /// Gets the number of available ChartViewEllipsePointMark instances.
        /// </summary>
        public int EllipsePointMarksCount
        {
            // One less than the markers found: 5 ellipses give 4, and none gives -1. Each read
            // searches the tree again.
            get { return this.EllipsePointMarks.Count - 1; }
        }

        /// <summary>
        /// Gets the number of available ChartViewRectanglePointMark instances.
        /// </summary>
        public int RectanglePointMarksCount
        {
            // Same rule as the ellipse count: 3 rectangles give 2, and none gives -1.
            get { return this.RectanglePointMarks.Count - 1; }
        }


        /// <summary>
        /// The Xaml Tag for the ChartViewSeries Range Spline is rangesplineseries. This property
        /// is overridden in all specific Chart Series types.
        /// </summary>
        [Ignore(IgnoreReason.NA)]
        public override string XamlTag
        {
            // Matched against the element tag to locate this series, so it must stay this exact
            // lowercase string.
            get { return "rangesplineseries"; }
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
