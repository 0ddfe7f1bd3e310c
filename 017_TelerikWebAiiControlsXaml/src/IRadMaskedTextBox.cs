using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;

using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadMaskedTextBox.
    /// </summary>
    public interface IRadMaskedTextBox : ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement
    {
        #region Properties

        /// <summary>
        /// A human readable representation of the text in the InternalTextBlock inside the RadMaskedTextBox. This method is also 
        /// used to pass text into the RadMaskedTextBox when used in conjunction with the TypeText method.	
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Gets the value of the Mask inside the RadMaskedTextBox.
        /// </summary>
        string Mask { get; }

        /// <summary>
        /// Gets the SelectionLength property of the RadMaskedTextBox.
        /// </summary>
        int SelectionLength { get; }

        /// <summary>
        /// Gets the SelectionStart property of the RadMaskedTextBox.
        /// </summary>
        int SelectionStart { get; }

        /// <summary>
        /// Gets whether the RadMaskedTextBox has any text or not.
        /// </summary>
        bool IsEmpty { get; }

        /// <summary>
        /// Gets whether the RadMaskedTextBox is readonly.
        /// </summary>
        bool IsReadOnly { get; }

        /// <summary>
        /// Gets whether the RadMaskedTextBox is focused.
        /// </summary>
        bool IsFocused { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Simulates a mouse click inside the RadMaskedTextBox.
        /// </summary>
        /// <param name="clickType">The type of click, either left or right.</param>
        /// <param name="offset">The offset from the edge of the RadMaskedTextBox(left or right)</param>
        /// <param name="offsetFromLeft">Determines if the offset should be taken from the left or the right of the RadMaskedTextBox.
        /// True to take if from the left, false to take it from the right.</param>
        void MouseClick(MouseClickType clickType, int offset, bool offsetFromLeft);

        /// <summary>
        /// Writes the given text char by char in the RadMaskedTextBox, pressing the [keyPressTime] time for each key.
        /// </summary>
        /// <param name="text">The text to write.</param>
        /// <param name="keyPressTime">The amount of time to wait between key presses.</param>
        void TypeText(string text, int keyPressTime);
        #endregion
    }
}
