/*
 * Carries what an add-bibliographic-source dialog works with: the target document, an optional
 * source name, whether to insert a field when the dialog closes, and an optional callback that
 * receives the resulting source. InsertCitationField writes a citation field into that same
 * document through a new editor.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.Model.BibliographicReferences;

    public class AddNewBibliographicSourceDialogContext
    {
        public RadDocument Document { get; set; }

        public string BRSourceName { get; set; }

        public bool InsertFieldOnClose { get; set; }

        public System.Action<BibliographicSource> CallBackOnClosed { get; set; }

        /// <summary>
        /// Only the document is required. Left to their defaults, the name is null, a field is
        /// inserted on close and no callback is set.
        /// </summary>
        public AddNewBibliographicSourceDialogContext(RadDocument document, string sourceName = null, bool insertFieldOnClose = true, System.Action<BibliographicSource> callBackOnClosed = null)
        {
            this.Document = document;
            this.BRSourceName = sourceName;
            this.InsertFieldOnClose = insertFieldOnClose;
            this.CallBackOnClosed = callBackOnClosed;
        }

        public void InsertCitationField(CitationField field)
        {
            RadDocumentEditor editor = new RadDocumentEditor(this.Document);
            editor.InsertField(field, FieldDisplayMode.Result);
        }
    }
}
