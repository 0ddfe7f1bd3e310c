using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// The context of a command that inserts content: where the inserted content starts and ends, which
    /// undo deletes.
    /// </summary>
    internal class InsertCommandBaseContext : DocumentCommandContextBase
    {
        public InsertCommandBaseContext(RadDocument document)
            : base(document)
        {
        }

        public DocumentPosition StartPosition { get; set; }

        public DocumentPosition EndPosition { get; set; }
    }
}
