using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model;


namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a context, which is used by the <see cref="ISetNumberingValueDialog.ShowDialog" /> method.
    /// </summary>
    public class SetNumberingValueDialogContext
    {
        private readonly RadDocumentEditor documentEditor;

        /// <summary>
        /// Gets the rich text editor.
        /// </summary>
        /// <value>
        /// The rich text editor.
        /// </value>
        public RadRichTextBox RadRichTextBox { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetNumberingValueDialogContext" /> class.
        /// </summary>
        /// <param name="radRichTextBox">The rich text editor.</param>
        public SetNumberingValueDialogContext(RadRichTextBox radRichTextBox)
        {
            // Document is read once here, so the editor stays bound to the document that was
            // loaded at construction time.
            this.RadRichTextBox = radRichTextBox;
            this.documentEditor = new RadDocumentEditor( this.RadRichTextBox.Document);
        }

        /// <summary>
        /// Method, which is called when a new list should be started.
        /// </summary>
        /// <param name="fromNumber">From number.</param>
        public void StartNewList(int fromNumber)
        {
            // The caret's paragraph is read before the undo group, so it is the paragraph the user
            // was on when the dialog confirmed.
            Paragraph currentParagraph = this.RadRichTextBox.Document.CaretPosition.GetCurrentParagraphBox().AssociatedParagraph;
            // This may give null when the paragraph is in no list; then only the restart below
            // takes place.
            DocumentList documentList = this.RadRichTextBox.Document.ListManager.GetDocumentListById(currentParagraph.ListId);

            using (UndoGroupScope scope = new UndoGroupScope(
                this.documentEditor.Document,
                LocalizationManager.GetString("Documents_Commands_SetNumberingValueCommand_Name")))
            {
                // The restart always runs, whether or not a list was found.
                this.documentEditor.RestartListNumbering();
                if (documentList != null)
                {
                    // The array holds one index per list level. Example: item 2.3 becomes
                    // [2,3,...]; with level 1 and fromNumber 5 it becomes [2,5,1,...].
                    int[] index = documentList.GetListItemIndexOnAllLevels(currentParagraph);
                    index[currentParagraph.ListLevel] = fromNumber;
                    // Every level deeper than the current one is reset to 1, so sub-items count
                    // again from the start.
                    for (int i = currentParagraph.ListLevel + 1; i < index.Length; ++i)
                    {
                        index[i] = 1;
                    }
                    this.documentEditor.ChangeListStyleStartingIndexes(index);
                }
            }
        }

        /// <summary>
        /// Method, which is called when the value should be changed without starting a new list.
        /// </summary>
        /// <param name="previousParagraphNumber">The previous paragraph number.</param>
        /// <param name="fromNumber">From number.</param>
        public void AdvanceValue( int previousParagraphNumber, int fromNumber )
        {
            // The step is the difference between the two numbers. Example: previous 3 and target 7
            // advance by 4; a target below the previous number gives a negative step.
            int paragraphsToAdvance = fromNumber - previousParagraphNumber;
            this.documentEditor.SetListNumbering( paragraphsToAdvance );
        }
    }
}
