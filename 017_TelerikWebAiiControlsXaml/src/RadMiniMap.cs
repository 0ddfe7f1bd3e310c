/*
 * Wraps the map's minimap for tests, identified by the tag "minimap"; its rectangle list is
 * rebuilt from the live tree on every read.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadMiniMap : ContentControl
    {
        public RadMiniMap() : base() { }


        public IList<MiniMapRectangle> MiniMapRectangles
        {
            // Each Rectangle found is wrapped in a new MiniMapRectangle, so two reads give
            // separate wrapper objects for the same rectangle.
            get { return Find.AllByType<Rectangle>().Select(rect => new MiniMapRectangle(rect)).ToList(); }
        }


        public override string XamlTag
        {
            get
            {
                return "minimap";
            }
        }

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
