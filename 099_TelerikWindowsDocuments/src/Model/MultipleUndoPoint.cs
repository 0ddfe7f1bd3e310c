namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents a point in the multiple undo stack.
    /// </summary>
    public class MultipleUndoPoint
    {
        /// <summary>
        /// Gets or sets the undo stack index for this undo point.
        /// </summary>
        public int UndoStackIndex { get; set; }

        /// <summary>
        /// Gets or sets the display text that will be used by UIs to display the change.
        /// </summary>
        public string DisplayText { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MultipleUndoPoint" /> class.
        /// </summary>
        public MultipleUndoPoint()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MultipleUndoPoint" /> class. with specified DisplayText and UndoStackIndex.
        /// </summary>
        /// <param name="displayText">The display text.</param>
        /// <param name="undoStackIndex">Index of the undo stack.</param>
        public MultipleUndoPoint(string displayText, int undoStackIndex)
        {
            // The index is only stored here; nothing shown checks it against the stack.
            this.UndoStackIndex = undoStackIndex;
            this.DisplayText = displayText;
        }
    }
}
