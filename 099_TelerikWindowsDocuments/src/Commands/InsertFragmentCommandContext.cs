using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// The fragment to insert at the caret.
    /// </summary>
    internal class InsertFragmentCommandContext : InsertCommandBaseContext
    {
        public InsertFragmentCommandContext(RadDocument document, DocumentFragment fragment)
            : base(document)
        {
            this.Fragment = fragment;
        }

        public DocumentFragment Fragment { get; private set; }
    }
}
