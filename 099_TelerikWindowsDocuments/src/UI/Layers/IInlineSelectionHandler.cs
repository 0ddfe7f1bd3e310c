using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Layers
{
    /// <summary>
    /// Shows the selection of a single inline of a kind (an image) in its own way instead of the selection highlight.
    /// </summary>
    public interface IInlineSelectionHandler
    {
        void ShowInlineSelection(Inline inline, bool isReadOnly);

        void HideSelection();
    }
}
