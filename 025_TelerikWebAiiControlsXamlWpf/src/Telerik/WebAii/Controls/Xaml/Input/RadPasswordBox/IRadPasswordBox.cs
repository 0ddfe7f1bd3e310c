/*
 * Extends the watermark text box contract with the password text, its visibility flag and mask
 * character, plus the inner watermark element and the show-password button.
 */
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Input.RadPasswordBox
{
    using Telerik.WebAii.Controls.Xaml.Wpf;


    using ArtOfTest.WebAii.Controls.Xaml.Wpf;

    public interface IRadPasswordBox : IRadWatermarkTextBox
    {
        string Password { get; }
        bool IsPasswordVisible { get; }
        char PasswordChar { get; }
        RadWatermarkTextBox WatermarkVisualElement { get; }
        RadButton ShowPasswordButton { get; }
    }
}
