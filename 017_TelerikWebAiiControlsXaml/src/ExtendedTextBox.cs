using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents the RadMaskedTextBox text box with default high speed typing.
    /// </summary>
    public class ExtendedTextBox : TextBox
    {
        public ExtendedTextBox()
        {
        }

        /// <summary>
        /// Sets focus to the TextBox and types text with the specified keys press time.
        /// </summary>
        /// <param name="text">Text to type.</param>
        /// <param name="keyPressTime">Time between each key press.</param>
        public void TypeText(string text, int keyPressTime)
        {
            // Forwards the per-key delay and always passes false as the third argument.
            this.User.TypeText(text, keyPressTime, false);
        }
    }
}
