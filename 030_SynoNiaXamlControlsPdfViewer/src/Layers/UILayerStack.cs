using Telerik.Windows.Documents.Core.Data;

namespace SynoNia.Xaml.Controls.PdfViewer.Layers
{
    /// <summary>
    /// A stack collection of <see cref="IUILayer"/> instances. It supports intreseting each of its items in order based on their position in the stack.
    /// By default the top layer is rendered last. The items of the stack can be enumerated by the <see cref="StackCollectionBase{T}.Enumerator"/>
    /// if the client code requires it.
    /// </summary>
    public class UILayerStack : StackCollection<IUILayer>
    {
    }
}
