/*
 * Wraps a polar-axis grid line annotation and gives tests its rings and text. Each get searches
 * the element again, turning every Ellipse into a concentric curve and every TextBlock into a
 * label. Results therefore follow the current visual tree, and each call returns a new list.
 * AssignReference only calls the base.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public class PolarAxisGridLineAnnotation : Control
    {
        public PolarAxisGridLineAnnotation() { }

        public IList<ChartViewConcentricCurves> Annotations
        {
            get { return Find.AllByType<Ellipse>().Select<Ellipse, ChartViewConcentricCurves>(curve => new ChartViewConcentricCurves(curve)).ToList(); }
        }

        public IList<ChartViewAxisLabel> Labels
        {
            get { return Find.AllByType<TextBlock>().Select<TextBlock, ChartViewAxisLabel>(label => new ChartViewAxisLabel(label)).ToList(); }
        }

        public override string XamlTag
        {
            get { return "polaraxisgridlineannotation"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
