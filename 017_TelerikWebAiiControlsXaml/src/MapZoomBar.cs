/*
 * Wraps the map's zoom bar for tests. Buttons runs a new search for every RadRadioButton inside
 * the bar on each read, XamlTag identifies the element as "mapzoombar", and AssignReference only
 * defers to the base.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    public class MapZoomBar : Control
    {

        public MapZoomBar()
            : base()
        {

         }


        public IList<RadRadioButton> Buttons
        {
            get { return Find.AllByType<RadRadioButton>(); }
        }

        public override string XamlTag
        {
            get
            {
                return "mapzoombar";
            }
        }

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
