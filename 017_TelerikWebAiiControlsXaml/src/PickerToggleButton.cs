using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Picker's internal ToggleButton element
    /// </summary>
    public class PickerToggleButton : ToggleButton
    {
    }
}
