using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Picker's internal TextBox element
    /// </summary>
    public class PickerTextBox : TextBox
    {
    }
}
