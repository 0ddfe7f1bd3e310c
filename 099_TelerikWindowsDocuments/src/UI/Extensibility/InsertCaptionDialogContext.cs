using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Commands.Fields;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Model;


namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents the context object which is used by <see cref="IInsertCaptionDialog.ShowDialog(InsertCaptionDialogContext)"/> method.
    /// </summary>
    public class InsertCaptionDialogContext
    {
        /// <summary>
        /// Fixed at construction and read only by CancelCallback, so a cancelled dialog either
        /// keeps or drops the selection it was opened with.
        /// </summary>
        private readonly bool shouldClearSelection;

        /// <summary>
        /// Gets or sets the document.
        /// NOTE: This should be used only as a source for the captions collection.
        /// </summary>
        /// <value>
        /// The document.
        /// </value>
        public RadDocument Document { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="InsertCaptionDialogContext" /> class.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="shouldClearSelectionOnClose">If should clear the current selection on close of the dialog.</param>
        public InsertCaptionDialogContext( RadDocument document, bool shouldClearSelectionOnClose )
        {
            this.Document = document;
            this.shouldClearSelection = shouldClearSelectionOnClose;
        }

        /// <summary>
        /// Inserts the caption.
        /// </summary>
        /// <param name="newCaptionDefinition">The new caption definition.</param>
        /// <param name="captionText">The caption text.</param>
        /// <param name="includeLabel">if set to <c>true</c> includes the label of the caption.</param>
        /// <param name="insertBelow">if set to <c>false</c> inserts the caption above the current selection.</param>
        public void InsertCaption(
            CaptionDefinition newCaptionDefinition,
            string captionText,
            bool includeLabel,
            bool insertBelow )
        {
            // A new editor is created on each call, so it always acts on whatever Document holds
            // at that moment.
            RadDocumentEditor documentEditor = new RadDocumentEditor( this.Document );

            // Every step below sits in one undo group, so a single undo reverts the definition
            // change, the insertion and the renumbering together.
            using( UndoGroupScope scope = new UndoGroupScope(
                this.Document,
                LocalizationManager.GetString(
                    "Documents_Commands_InsertCaptionCommand_Name" ) ) )
            {
                // Position and selection are saved first, before any edit moves them.
                DocumentCommands.SavePositionAndSelection.Execute(
                new SavePositionAndSelectionCommandContext( this.Document ) );
                ChangeCaptionDefinitionCommandContext captionDefinitionCommandContext
                    = new ChangeCaptionDefinitionCommandContext( this.Document, newCaptionDefinition );


                // The caption definition is changed before InsertCaption, so the new caption is
                // built from the updated definition.
                DocumentCommands.ChangeCaptionDefinition.Execute( captionDefinitionCommandContext );

                documentEditor.InsertCaption(
                    newCaptionDefinition,
                    captionText,
                    includeLabel,
                    insertBelow );
                // Existing captions of this definition are updated after the insertion, so their
                // numbers take the new caption into account.
                documentEditor.UpdateAllCaptions( newCaptionDefinition );
            }
        }

        /// <summary>
        /// Method, which is called when the dialog is cancelled.
        /// </summary>
        public void CancelCallback()
        {
            // Only when the dialog was opened with clearing requested; otherwise the selection is
            // left unchanged.
            if( this.shouldClearSelection )
            {
                this.Document.Selection.Clear();
            }
        }
    }
}
