/*
 * Test wrapper for a map navigation control. Buttons re-runs a Find query on each read and returns
 * every RadButton found beneath the control, unwrapped. XamlTag names the tag the wrapper stands
 * for.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class MapNavigation : Control
    {
        public MapNavigation()
        {
        }

        public IList<RadButton> Buttons
        {
            get
            {
                return this.Find.AllByType<RadButton>();
            }
        }

        public override string XamlTag
        {
            get
            {
                return "mapnavigation";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
