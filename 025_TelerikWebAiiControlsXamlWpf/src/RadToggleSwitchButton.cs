/*
 * Toggle button that exposes its sliding thumb, the first Border named PART_Thumb, or null when
 * there is none.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Linq;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;

    public class RadToggleSwitchButton : RadToggleButton
    {
        public Border Thumb
        {
            get
            {
                return this.Find.AllByName<Border>("PART_Thumb").FirstOrDefault<Border>();
            }
        }
    }
}
