/*
 * Wraps the grid of a polar chart so tests can inspect four kinds of drawn parts, each found by
 * shape type under the element. Lines become grid lines, Rectangles become strip lines, Ellipses
 * become concentric curves, and Paths become strip lines wrapped as pie slices. Nothing is cached;
 * AssignReference only defers to the base, and every list or count property searches again.
 */
using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public class PolarChartGrid: Control
    {
        public PolarChartGrid()
        {
        }

        public System.Collections.Generic.IList<ChartViewGridlines> Gridlines
        {
            get { return Find.AllByType<Line>().Select<Line, ChartViewGridlines>(gridline => new ChartViewGridlines(gridline)).ToList(); }
        }

        public int GridlinesCount
        {
            get { return Gridlines.Count; }
        }

        public System.Collections.Generic.IList<ChartViewStriplines> Striplines
        {
            get { return Find.AllByType<Rectangle>().Select<Rectangle, ChartViewStriplines>(stripline => new ChartViewStriplines(stripline)).ToList(); }
        }

        public int StriplinesCount
        {
            // Each count builds the matching list in full and returns its size, so a count and a
            // later read of the list are two separate searches.
            get { return Striplines.Count; }
        }

        public System.Collections.Generic.IList<ChartViewConcentricCurves> ConcentricCurves
        {
            get { return Find.AllByType<Ellipse>().Select<Ellipse, ChartViewConcentricCurves>(curve => new ChartViewConcentricCurves(curve)).ToList(); }
        }

        public int ConcentricCurvesCount
        {
            get { return ConcentricCurves.Count; }
        }

        public System.Collections.Generic.IList<ChartViewPieSlice> PathStriplines
        {
            // Path-shaped strip lines are wrapped as ChartViewPieSlice, so they are read the same
            // way pie slices are.
            get { return Find.AllByType<Path>().Select<Path, ChartViewPieSlice>(slice => new ChartViewPieSlice(slice)).ToList(); }
        }

        public int PathStriplinesCount
        {
            get { return PathStriplines.Count; }
        }

        public override string XamlTag
        {
            get { return "polarchartgrid"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
