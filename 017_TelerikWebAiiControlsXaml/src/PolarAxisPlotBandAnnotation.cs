/*
 * Wraps a polar-axis plot band annotation for tests. Every Path under the element becomes a polar
 * plot band, and every TextBlock becomes a label. Both lists are rebuilt from a new search on each
 * get, so nothing is stored between calls. AssignReference only defers to the base.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public class PolarAxisPlotBandAnnotation : Control
    {
        public PolarAxisPlotBandAnnotation() { }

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
            get { return "polaraxisplotbandannotation"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
