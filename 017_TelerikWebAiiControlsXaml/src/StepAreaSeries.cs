using System.Linq;
using System.Collections.Generic;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    #region StepAreaSeries
    /// <summary>
    /// Wraps a step-area series. Colour and figures come from its second path (Paths[1]), so the
    /// series must have at least two paths before those members are read.
    /// </summary>
    public class StepAreaSeries : ContinuousSeriesBase
    {
        #region Fields(6)

        /// <summary>
        /// The point-list fields are filled on first read and then kept until a new reference is
        /// assigned. A redrawn chart needs a new reference to show new points.
        /// </summary>
        private Color stepAreaColor;
        private List<Point> firstPolylinePointsCollection;
        private List<Point> pointsCollection;
        private List<Point> secondFigurePointsCollection;
        private List<Point> allFiguresPointsCollection;
        private List<Point> allFiguresPointsCollectionSecondPath;

        #endregion Fields

        #region Properties(12)
        public StepAreaSeries() : base() { }

        /// <summary>
        /// Canvas.ZIndex attached value of the series element, read again on every call.
        /// </summary>
        public int ZIndex
        {
            get
            {
                return this.GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex");
            }
        }
        /// <summary>
        /// Gets the color of the step area
        /// </summary>
        public Color StepAreaColor
        {
            get
            {
                // Read again on every call, not served from the field. The result is null when the
                // fill is not a solid colour brush, for example a gradient or no fill.
                stepAreaColor = (Paths[1].Fill as SolidColorBrush) == null ? null : (Paths[1].Fill as SolidColorBrush).Color; 
                return stepAreaColor; 
            }
        }   
        /// <summary>
        /// Gets the step area color value in rgb format ( #FFFFFFFF )
        /// </summary>
        public string StepAreaSeriesColorValue
        {
            // A null StepAreaColor goes to the helper unchanged.
            get { return Helper.GetColorRGBPatternValue(StepAreaColor); }
        }
        /// <summary>
        /// Gets the circle markers collection
        /// </summary>
        public IList<ChartViewEllipsePointMark> EllipsePointMarks
        {
            // Each read builds new wrappers, one per Ellipse found under this series, so two reads
            // do not share instances.
            get { return Find.AllByType<Ellipse>().Select(ellipse => new ChartViewEllipsePointMark(ellipse)).ToList(); }
        }
        /// <summary>
        /// Gets the square markers collection
        /// </summary>
        public IList<ChartViewRectanglePointMark> RectanglePointMarks
        {
            get { return Find.AllByType<Rectangle>().Select(rectangle => new ChartViewRectanglePointMark(rectangle)).ToList(); }
        }
        /// <summary>
        /// Gets the figures of the step area
        /// </summary>
        public List<PathFigure> StepAreaFigures
        {
            // Throws NullReferenceException when Paths[1].Data is not a PathGeometry.
            get { return (Paths[1].Data as PathGeometry).Figures; }
        }
        /// <summary>
        /// Gets the points that compose the first polyline of the step area series
        /// </summary>
        public List<Point> StepAreaPointsCollection
        {
            get
            {
                // Cached: only the first read walks the figure, and later reads return the same
                // list instance.
                if (firstPolylinePointsCollection == null)
                {
                    // Takes only figure 0 of the step-area path. The other figures are read by the
                    // all-points properties.
                    firstPolylinePointsCollection = GetPoints(this.StepAreaFigures[0]).ToList();
                }

                return firstPolylinePointsCollection;
            }
        }
        /// <summary>
        /// Reads this.Figures, not StepAreaFigures, and caches the result in its own field.
        /// </summary>
        public List<Point> StepAreaAllPointsCollectionSecondPath
        {
            get
            {
                // When Figures is empty the loop never runs, so the field stays null, null is
                // returned, and the next read tries again.
                if (allFiguresPointsCollectionSecondPath == null)
                {
                    int countFrom = 0;
                    List<Point> pointsCollection = new List<Point>();

                    for (int i = 0; i < this.Figures.Count; i++)
                    {
                        pointsCollection = GetPoints(this.Figures[i]).ToList();

                        if (allFiguresPointsCollectionSecondPath == null)
                        {
                            allFiguresPointsCollectionSecondPath = new List<Point>();
                            allFiguresPointsCollectionSecondPath.AddRange(pointsCollection);
                            continue;
                        }
                        // Inserting at Count puts the points at the end of the list.
                        countFrom = allFiguresPointsCollectionSecondPath.Count;
                        allFiguresPointsCollectionSecondPath.InsertRange(countFrom, pointsCollection);
                    }
                }

                return allFiguresPointsCollectionSecondPath;
            }
        }
        /// <summary>
        /// Gets the collection of points that compose all figures of the step area series
        /// </summary>
        public List<Point> StepAreaAllPointsCollection
        {
            get
            {
                // Same rule as above: when Figures is empty this returns null and does not cache
                // anything.
                if (allFiguresPointsCollection == null)
                {
                    int countFrom = 0;
                    List<Point> pointsCollection = new List<Point>();

                    for (int i = 0; i < this.Figures.Count; i++)
                    {
                        pointsCollection = GetPoints(this.Figures[i]).ToList();

                        if (allFiguresPointsCollection == null)
                        {
                            allFiguresPointsCollection = new List<Point>();
                            allFiguresPointsCollection.AddRange(pointsCollection);
                            continue;
                        }
                        countFrom = allFiguresPointsCollection.Count;
                        allFiguresPointsCollection.InsertRange(countFrom, pointsCollection);
                    }
                }

                return allFiguresPointsCollection;
            }
        }
        /// <summary>
        /// Gets the number of ellipse (circle) point marks that are visible
        /// </summary>
        public int EllipsePointMarksCount
        {
            get { return EllipsePointMarks.Count - 1; }
        }
        /// <summary>
        /// Gets the number of rectangle (square) point marks that are visible
        /// </summary>
        public int RectanglePointMarksCount
        {
            get { return RectanglePointMarks.Count - 1; }
        }
        /// <summary>
        /// Returns the xaml tag name for this control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                // Lower-case tag name that the framework compares with element tags to find this
                // control.
                return "stepareaseries";
            }
        }
        #endregion Properties

        #region Methods(1)
        public override void AssignReference(AutomationReference reference)
        {
            this.firstPolylinePointsCollection = null;
            this.allFiguresPointsCollection = null;
            this.allFiguresPointsCollectionSecondPath = null;
            base.AssignReference(reference);
        }
        #endregion Methods
    }
    #endregion StepAreaSeries
}
