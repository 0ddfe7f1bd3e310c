using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// Holds the caret and the selection that the command base saves before the first execution.
    /// </summary>
    internal class SavePositionAndSelectionCommandContext : DocumentCommandContextBase
    {
        public SavePositionAndSelectionCommandContext(RadDocument document)
            : base(document)
        {
        }
    }
}
