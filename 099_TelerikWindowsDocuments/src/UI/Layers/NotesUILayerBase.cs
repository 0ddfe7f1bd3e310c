using System.Linq;
using Telerik.Windows.Documents.UI.UIProviders;

namespace Telerik.Windows.Documents.UI.Layers
{
    /// <summary>
    /// Represents a specialized <see cref="ProviderUILayerBase"/> that holds <see cref="NoteUIProviderBase"/> objects.
    /// </summary>
    public abstract class NotesUILayerBase : ProviderUILayerBase
    {
        /// <summary>
        /// Re-arranges the <see cref="NotesUILayerBase"/>.
        /// </summary>
        public override void DoOnPresentationChanged()
        {
            // The sequence is copied first so that layout updates changing the visible set do not
            // break the enumeration.
            foreach (NoteUIProviderBase provider in this.EnumerateVisibleProviders().ToArray())
            {
                provider.UpdateEditorLayout();
            }
        }
    }
}
