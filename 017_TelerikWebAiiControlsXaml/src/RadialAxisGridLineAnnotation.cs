/*
 * Wraps a radial-axis grid line annotation for tests. Its Line children are returned as grid lines
 * and its TextBlock children as labels. Both lists come from a new search on every get, so nothing
 * is stored. AssignReference only calls the base.
 */
using System.Linq;
using System.Collections.Generic;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadialAxisGridLineAnnotation : Control
    {
        public RadialAxisGridLineAnnotation() { }

        public IList<ChartViewGridlines> Lines
        {
            get { return Find.AllByType<Line>().Select<Line, ChartViewGridlines>(gridline => new ChartViewGridlines(gridline)).ToList(); }
        }

        public IList<ChartViewAxisLabel> Labels
        {
            get { return Find.AllByType<TextBlock>().Select<TextBlock, ChartViewAxisLabel>(label => new ChartViewAxisLabel(label)).ToList(); }
        }

        public override string XamlTag
        {
            get { return "radialaxisgridlineannotation"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
