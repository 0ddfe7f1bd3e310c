/*
 * Test wrapper for a map legend that lists its text blocks and rectangles. Both lists are rebuilt
 * on every read by querying Find by element type and wrapping each hit: text blocks in
 * RadMapTextBlock and rectangles in RadMapRectangle. Callers therefore get fresh wrappers each
 * time.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class MapLegend : ContentControl
    {
        public MapLegend()
        {
        }

        public IList<RadMapTextBlock> TextBlocks
        {
            get { return this.Find.AllByType<TextBlock>().Select(text => new RadMapTextBlock(text)).ToList(); }
        }

        public IList<RadMapRectangle> Rectangles
        {
            get { return this.Find.AllByType<Rectangle>().Select(rectangle => new RadMapRectangle(rectangle)).ToList(); }
        }

        public override string XamlTag
        {
            get
            {
                return "maplegend";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
