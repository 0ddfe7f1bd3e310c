/*
 * Wraps a radial-axis plot band annotation for tests. Every Path child becomes a polar plot band,
 * and every TextBlock child becomes a label. Both are found by a fresh search each time they are
 * read, so nothing is kept between calls. AssignReference only calls the base.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadialAxisPlotBandAnnotation : Control
    {
        public RadialAxisPlotBandAnnotation() { }

        public IList<ChartViewPolarPlotBand> PlotBands
        {
            get { return Find.AllByType<Path>().Select<Path, ChartViewPolarPlotBand>(plotband => new ChartViewPolarPlotBand(plotband)).ToList(); }
        }

        public IList<ChartViewAxisLabel> Labels
        {
            get { return Find.AllByType<TextBlock>().Select<TextBlock, ChartViewAxisLabel>(label => new ChartViewAxisLabel(label)).ToList(); }
        }

        public override string XamlTag
        {
            get { return "radialaxisplotbandannotation"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
