using System;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Provides data for the <see cref="RadDocumentEditor.TextInsert"/> event.
    /// </summary>
    public class TextInsertedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TextInsertedEventArgs"/> class.
        /// </summary>
        /// <param name="text">The text that will be inserted.</param>
        /// <param name="shouldPersist">The <see cref="RadDocumentEditor"/> should save a snapshot of the document before this input action.</param>
        /// <param name="shouldStartNewComposition">The <see cref="RadDocumentEditor"/> should start a new input composition.</param>
        public TextInsertedEventArgs(string text, bool shouldPersist, bool shouldStartNewComposition)
        {
            // These values are set only here; Text is stored as given, including null.
            this.Text = text;
            this.ShouldPersist = shouldPersist;
            this.ShouldStartNewComposition = shouldStartNewComposition;
        }

        /// <summary>
        /// Gets the text that will be inserted.
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the <see cref="RadDocumentEditor"/> should save a snapshot of the document before this input action.
        /// </summary>
        public bool ShouldPersist { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the <see cref="RadDocumentEditor"/> should start a new input composition.
        /// </summary>
        public bool ShouldStartNewComposition { get; private set; }
    }
}
