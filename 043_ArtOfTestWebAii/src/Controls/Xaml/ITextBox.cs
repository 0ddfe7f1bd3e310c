namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Interface for any custom xaml control.
    /// </summary>
    public interface ITextBox: IFrameworkElement
    {
        /// <summary>
        /// Redeclares IFrameworkElement.Text with a setter; SetText below also takes flags to clear
        /// the old text first and to fire key events.
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Sets text on the specified text box.
        /// </summary>
        /// <param name="text">The new text.</param>
        /// <param name="keyPressTime">The time to take between each keypress, in milliseconds.
        /// If set to -1 it will type at the speed of 1000 words per minute, which is considered 
        /// as the world record typing speed.</param>
        /// <param name="keyHoldTime">The amount of time to wait after a key is depressed down
        /// simulating a user's typing.</param>
        void SetText(bool simulateRealUser, string text, int keyPressTime, int keyHoldTime, bool fireKeyEvents, bool clearCurrentText);
    }
}
