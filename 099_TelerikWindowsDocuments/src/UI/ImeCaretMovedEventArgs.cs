using System;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// The caret's index in the text being composed by an input method.
    /// </summary>
    public class ImeCaretMovedEventArgs : EventArgs
    {
        public ImeCaretMovedEventArgs(int caretIndex)
        {
            this.CaretIndex = caretIndex;
        }

        public int CaretIndex { get; private set; }
    }
}
