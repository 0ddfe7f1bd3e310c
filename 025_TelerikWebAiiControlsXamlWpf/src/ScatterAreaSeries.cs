using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Documentation;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents the RadChartView ScatterAreaSeries.
    /// </summary>
    public class ScatterAreaSeries : ContinuousSeriesBase
    {
        private Color areaColor;
        /// <summary>
        /// Set on the first read of ScatterAreaPointsCollection and never reset in this class.
        /// Changes to the chart after that read are not seen.
        /// </summary>
        private List<Point> secondPolylinePointsCollection;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScatterAreaSeries">ScatterAreaSeries</see> class.
        /// </summary>
        public ScatterAreaSeries()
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
        /// Gets the UI Area color of element from this type.
        /// </summary>
        public Color AreaColor
        {
            get
            {
                // A fill that is not a SolidColorBrush, or no fill, gives null. The field is
                // rewritten on every read, so it holds no cached value.
                this.areaColor = this.Paths[0].Fill as SolidColorBrush != null ? (this.Paths[0].Fill as SolidColorBrush).Color : null;
                return this.areaColor;
            }
        }

        /// <summary>
        /// Gets the value of the AreaSeries Color in a specific format. This format returns the Series color in
        /// "{R:255 G:255 B:255}" pattern.
        /// </summary>
        public string AreaSeriesColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.AreaColor);
            }
        }

        /// <summary>
        /// Gets a read-only list of <see cref="ChartViewEllipsePointMark">ChartViewEllipsePointMark</see> items representing the ellipse markers that the series has.
        /// </summary>
        public IList<ChartViewEllipsePointMark> EllipsePointMarks
        {
            get
            {
                // A new list is built on each read, so an earlier result is a snapshot, not a live
                // view.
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
        /// Gets the series area figures.
        /// </summary>
        public List<PathFigure> AreaFigures
        {
            get
            {
                // Paths[1] holds the outline geometry and Paths[0] holds the fill. Data that is
                // not a PathGeometry makes this throw.
                return (this.Paths[1].Data as PathGeometry).Figures;
            }
        }

        /// <summary>
        /// Gets the provided area figures points.
        /// </summary>
        public List<Point> ScatterAreaPointsCollection
        {
            get
            {
                if (this.secondPolylinePointsCollection == null)
                {
                    // Needs at least one figure, and only the first figure's points are kept.
                    this.secondPolylinePointsCollection = GetPoints(this.AreaFigures[0]).ToList();
                }
                
                return this.secondPolylinePointsCollection;
            }
        }

        /// <summary>
        /// Gets the number of available ChartViewEllipsePointMark instances.
        /// </summary>
        public int EllipsePointMarksCount
        {
            // Reports one fewer than found: 4 ellipses give 3, and an empty search gives -1.
            get { return this.EllipsePointMarks.Count - 1; }
        }

        /// <summary>
        /// Gets the number of available ChartViewRectanglePointMark instances.
        /// </summary>
        public int RectanglePointMarksCount
        {
            // Same offset as the ellipse count, so zero rectangles give -1.
            get { return this.RectanglePointMarks.Count - 1; }
        }


        /// <summary>
        /// The Xaml Tag for the ChartViewSeries Scatter Area is scatterareaseries. This property
        /// is overridden in all specific Chart Series types.
        /// </summary>
        [Ignore(IgnoreReason.NA)]
        public override string XamlTag
        {
            // Tag used to find this series. Changing it changes which elements match.
            get { return "scatterareaseries"; }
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
