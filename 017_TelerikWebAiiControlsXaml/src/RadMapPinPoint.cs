/*
 * Wraps a map pin point for tests. TextBlocks finds every TextBlock inside the pin and wraps each
 * in a new RadMapTextBlock, building a fresh list per read. XamlTag identifies the element as
 * "mappinpoint".
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadMapPinPoint : ContentControl
    {
        public RadMapPinPoint() : base() { }


        public IList<RadMapTextBlock> TextBlocks
        {
            get { return Find.AllByType<TextBlock>().Select(text => new RadMapTextBlock(text)).ToList(); }
        }


        public override string XamlTag
        {
            get
            {
                return "mappinpoint";
            }
        }

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
