using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Documentation;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{

    /// <summary>
    /// Represents the RadChartView ScatterSplineSeries.
    /// </summary>
    public class ScatterSplineSeries : ContinuousSeriesBase
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ScatterSplineSeries">ScatterSplineSeries</see> class.
        /// </summary>
        public ScatterSplineSeries()
        {
        }

        /// <summary>
        /// Gets the ZIndex property of this series.
        /// </summary>
        /// <seealso cref="ChartViewSeries.ZIndex" />
        public int ZIndex
        {
            // Reads Panel.ZIndex from the element each time it is read.
            get { return this.GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex"); }
        }

        /// <summary>
        /// Gets a read-only list of <see cref="ChartViewEllipsePointMark">ChartViewEllipsePointMark</see> items representing the ellipse markers that the series has.
        /// </summary>
        public IList<ChartViewEllipsePointMark> EllipsePointMarks
        {
            get
            {
                // Each read searches again and builds a new list, so earlier results do not
                // update.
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
                // Only Rectangle elements are counted as rectangle markers.
                return this.Find.AllByType<Rectangle>().Select(rectangle => new ChartViewRectanglePointMark(rectangle)).ToList();
            }
        }

        /// <summary>
        /// Gets the number of available ChartViewEllipsePointMark instances.
        /// </summary>
        public int EllipsePointMarksCount
        {
            // One less than the ellipses found: 10 give 9, and none gives -1.
            get { return this.EllipsePointMarks.Count - 1; }
        }

        /// <summary>
        /// Gets the number of available ChartViewRectanglePointMark instances.
        /// </summary>
        public int RectanglePointMarksCount
        {
            // Same rule for rectangles: 2 give 1, and none gives -1.
            get { return this.RectanglePointMarks.Count - 1; }
        }

        /// <summary>
        /// The Xaml Tag for the ChartViewSeries Scatter Spline is scattersplineseries. This property
        /// is overridden in all specific Chart Series types.
        /// </summary>
        [Ignore(IgnoreReason.NA)]
        public override string XamlTag
        {
            // Tag used to locate this series. Other values would match different elements or none.
            get { return "scattersplineseries"; }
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
