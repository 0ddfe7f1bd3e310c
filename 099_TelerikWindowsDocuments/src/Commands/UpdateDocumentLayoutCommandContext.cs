/*
 * Holds the document plus two flags, set at construction, that tell the layout command when to
 * rerun layout.
 */
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands
{
    class UpdateDocumentLayoutCommandContext : DocumentCommandContextBase
    {
        public bool UpdateOnDo { get; set; }

        public bool UpdateOnUndo { get; set; }

        public UpdateDocumentLayoutCommandContext(RadDocument document, bool updateOnDo, bool updateOnUndo)
            : base(document)
        {
            this.UpdateOnDo = updateOnDo;
            this.UpdateOnUndo = updateOnUndo;
        }
    }
}
