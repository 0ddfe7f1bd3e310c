using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Collections.Generic;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wrapper for a line series, exposing its drawing order and point markers.
    /// </summary>
    public class LineSeries : ContinuousSeriesBase
    {
        public LineSeries()
            : base()
        {
        }

        public int ZIndex
        {
            // This is the Canvas.ZIndex attached value. Higher values are drawn over lower ones.
            get { return this.GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex"); }
        }

        public IList<ChartViewEllipsePointMark> EllipsePointMarks
        {
            get
            {
                // Each read searches the element tree again and builds a new list.
                return this.Find.AllByType<Ellipse>().Select(ellipse => new ChartViewEllipsePointMark(ellipse)).ToList();
            }
        }

        public IList<ChartViewRectanglePointMark> RectanglePointMarks
        {
            get
            {
                return this.Find.AllByType<Rectangle>().Select(rectangle => new ChartViewRectanglePointMark(rectangle)).ToList();
            }
        }

        #region XAML Tag

        public override string XamlTag
        {
            get
            {
                return "lineseries";
            }
        }

        #endregion XAML Tag

        #region Helper members
        public int EllipsePointMarksCount
        {
            get
            {
                // Returns one less than the number found: 5 ellipses give 4, none gives -1.
                return EllipsePointMarks.Count - 1;
            }
        }

        public int RectanglePointMarksCount
        {
            get
            {
                // Uses the same one-less offset as the ellipse count.
                return RectanglePointMarks.Count - 1;
            }
        }
        #endregion Helper members

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
