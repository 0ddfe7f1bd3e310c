/*
 * Password box with the password text, the masking character, and SetPassword, which takes the
 * same typing-speed arguments as the text box SetText methods.
 */
namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Interface for any custom xaml control.
    /// </summary>
    public interface IPasswordBox: IFrameworkElement
    {
        string Password { get; set; }
        char PasswordChar { get; set; }

        void SetPassword(bool simulateRealUser, string text, int keyPressTime, int keyHoldTime);
    }
}
