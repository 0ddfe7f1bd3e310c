/*
 * Wraps a plain layout-control group, adding only a read-only Orientation taken from the live
 * control; the inner panel and items come from LayoutControlGroupBase.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml.Wpf;


namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class LayoutControlGroup : LayoutControlGroupBase
    {
        private static AutomationProperty orientationProperty =
           new AutomationProperty("Orientation", typeof(Orientation));

        public Orientation Orientation
        {
            get
            {
                return (Orientation)this.GetProperty(orientationProperty);
            }
        }
    }
}
