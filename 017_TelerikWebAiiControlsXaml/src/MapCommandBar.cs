/*
 * Test wrapper for a map command bar control. Buttons returns, on each read, every RadRadioButton
 * the bar's Find query locates under it, with no caching or filtering. XamlTag gives the tag this
 * wrapper stands for.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class MapCommandBar: Control
    {
        public MapCommandBar()
        {
        }

        public IList<RadRadioButton> Buttons
        {
            get
            {
                return this.Find.AllByType<RadRadioButton>();
            }
        }

        public override string XamlTag
        {
            get
            {
                return "mapcommandbar";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
