using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Win32;

namespace Telerik.WebAii.Controls.Xaml
{
    ///<summary>
    /// Represents a Windows Presentation Foundation (WPF) AreaSeries control.
    ///</summary>
    public class AreaSeries : ContinuousSeriesBase
    {
        private Color areaColor;
        private List<Point> secondPolylinePointsCollection;

        /// <summary>
        /// Ctor.
        /// </summary>
        /// Creates a new instance of the WebAii AreaSeries control object.
        public AreaSeries()
            : base()
        {

        }

        /// <summary>
        /// Gets the ZIndex value of the area series.
        /// </summary>
        public int ZIndex
        {
            get
            {
                // Reads the Canvas.ZIndex attached property from the series element itself.
                return GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex");
            }
        }

        /// <summary>
        /// Gets the area color.
        /// </summary>
        /// Represents the color that is rendered as the fill of the AreaSeries shape.
        public Color AreaColor
        {
            get
            {
                // The fill is read from the second entry of Paths. A brush that is not solid gives
                // null. The field is overwritten on every read, so it caches nothing.
                SolidColorBrush colorValue = Paths[1].Fill as SolidColorBrush;
                areaColor = colorValue == null ? null : colorValue.Color;
                return areaColor;
            }
        }

        /// <summary>
        /// Gets the area color value.
        /// </summary>
        /// Represents the color value that is rendered as the fill of the AreaSeries shape.
        public string AreaSeriesColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(AreaColor);
            }
        }

        /// <summary>
        /// Gets a list of all EllipsePointMark objects of the current area series.
        /// </summary>
        public IList<ChartViewEllipsePointMark> EllipsePointMarks
        {
            get
            {
                return this.Find.AllByType<Ellipse>().Select
                    (
                        ellipse => new ChartViewEllipsePointMark(ellipse)
                    ).ToList();
            }
        }

        /// <summary>
        /// Gets a list of all RectanglePointMark objects of the current area series.
        /// </summary>
        public IList<ChartViewRectanglePointMark> RectanglePointMarks
        {
            get
            {
                // Every Rectangle under the series counts here, with no filter by role.
                return this.Find.AllByType<Rectangle>().Select
                    (
                        rectangle => new ChartViewRectanglePointMark(rectangle)
                    ).ToList();
            }
        }

        /// <summary>
        /// Gets the area figures.
        /// </summary>
        public List<PathFigure> AreaFigures
        {
            get
            {
                // Relies on that path's Data being a PathGeometry. The "as" cast yields null for
                // any other geometry type.
                return (Paths[1].Data as PathGeometry).Figures;
            }
        }

        /// <summary>
        /// Gets a list of all points of the area series.
        /// </summary>
        public List<Point> AreaPointsCollection
        {
            get
            {
                // Points of the first area figure are read once and cached, so later changes to
                // the series are not reflected until a new reference is assigned.
                if (this.secondPolylinePointsCollection == null)
                {
                    this.secondPolylinePointsCollection = this.GetPoints(this.AreaFigures[0]).ToList();
                }
                return this.secondPolylinePointsCollection;
            }
        }

        /// <summary>
        /// Gets the number of EllipsePointMarks.
        /// </summary>
        /// The number is one less than the EllipsePointMark objects actually found because the first one is considered an EndPointControl.
        public int EllipsePointMarksCount
        {
            get
            {
                // Subtracts the end-point mark: 5 ellipses found gives 4, and none found gives -1.
                return this.EllipsePointMarks.Count - 1;
            }
        }

        /// <summary>
        /// Gets the number of RectanglePointMarks.
        /// </summary>
        /// The number is one less than the RectanglePointMark objects actually found because the first one is considered an EndPointControl.
        public int RectanglePointMarksCount
        {
            get
            {
                // Same adjustment for rectangles: 3 found gives 2, and none found gives -1.
                return this.RectanglePointMarks.Count - 1;
            }
        }

        /// <summary>
        /// Gets the xaml tag that represents the control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "areaseries";
            }
        }

        /// <summary>
        /// Assigns the specified automation reference to the ChartView AreaSeries control.
        /// </summary>
        /// <param name="reference">The new automation reference for the control.</param>        
        public override void AssignReference(AutomationReference reference)
        {
            this.secondPolylinePointsCollection = null;
            base.AssignReference(reference);            
        }
    }
}
