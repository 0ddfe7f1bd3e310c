/*
 * Declares a separate automation type for a toggle button and adds nothing to the base
 * ToggleButton.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ToggleButton = ArtOfTest.WebAii.Controls.Xaml.Wpf.ToggleButton;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class PickerToggleButton : ToggleButton
    {
        public PickerToggleButton() : base()
        {
        }
    }
}
