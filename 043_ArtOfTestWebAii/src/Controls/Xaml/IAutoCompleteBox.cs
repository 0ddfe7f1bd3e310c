namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Auto-complete box whose suggestion list is exposed as an IListBox through Selector, so list
    /// members work on the suggestions.
    /// </summary>
    public interface IAutoCompleteBox: IControl
    {
        IListBox Selector { get; }

        /// <summary>
        /// Sets text on the specified text box.
        /// </summary>
        /// <param name="text">The new text.</param>
        /// <param name="keyPressTime">The time to take between each keypress, in milliseconds.
        /// If set to -1 it will type at the speed of 1000 words per minute, which is considered 
        /// as the world record typing speed.</param>
        /// <param name="keyHoldTime">The amount of time to wait after a key is depressed down
        /// simulating a user's typing.</param>
        void SetText(bool simulateRealUser, string text, int keyPressTime, int keyHoldTime);

        // User interactions
        void Select(bool simulateRealUser, string itemText);
        /// <summary>
        /// Overload that picks the suggestion by position instead of by its text; both can go
        /// through simulated user input.
        /// </summary>
        void Select(bool simulateRealUser, int itemIndex);
    }
}
