using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Fields
{
    /// <summary>
    /// The field to evaluate again and the mode to show it in; the result it had before is kept for undo.
    /// </summary>
    internal class UpdateFieldCommandContext : ChangeFieldDisplayModeCommandContext
    {
        public UpdateFieldCommandContext(RadDocument document, FieldRangeStart fieldStart, FieldDisplayMode newFieldDisplayMode)
            : base(document, fieldStart, newFieldDisplayMode)
        {
        }

        public DocumentFragment OldResultFragment { get; set; }
    }
}
