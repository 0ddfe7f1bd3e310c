/*
 * Common base for RadMenu and RadContextMenu that adds a ClickToOpen flag, read and written on the
 * live control through a shared static AutomationProperty.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public abstract class RadMenuBase : ItemsControl, IRadMenuBase
    {
        private static AutomationProperty clickToOpenProperty =
          new AutomationProperty("ClickToOpen", typeof(bool));
        public bool ClickToOpen
        {
            get
            {
                return (bool)GetProperty(clickToOpenProperty);
            }
            set
            {
                SetProperty(clickToOpenProperty, value);
            }
        }

    }
}
