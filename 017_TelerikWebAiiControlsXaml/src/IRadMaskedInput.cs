using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadMaskedInput.
    /// </summary>
    public interface IRadMaskedInput : ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement
    {        
        #region Properties

        /// <summary>
        /// Returns the value of the Mask property in the masked edit control.
        /// </summary>
        string Mask { get; }

        /// <summary>
        /// Returns the value of the Value property in the masked edit control.
        /// </summary>
        string Value { get; }

        /// <summary>
        /// Returns the text in the masked edit control.
        /// </summary>
        string Text { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Simulates a mouse click inside the RadMaskedInput.
        /// </summary>
        /// <param name="clickType">The type of click, either left or right.</param>
        /// <param name="offset">The offset from the edge of the RadMaskedInput(left or right)</param>
        /// <param name="offsetFromLeft">Determines if the offset should be taken from the left or the right of the RadMaskedInput.
        /// True to take if from the left, false to take it from the right.</param>
        void MouseClick(MouseClickType clickType, int offset, bool offsetFromLeft);

        /// <summary>
        /// Writes the given text char by char in the RadMaskedInput, pressing the [keyPressTime] time for each key.
        /// </summary>
        /// <param name="text">The text to write.</param>
        /// <param name="keyPressTime">The amount of time to wait between key presses.</param>
        void TypeText(string text, int keyPressTime);

        #endregion
    }
}
