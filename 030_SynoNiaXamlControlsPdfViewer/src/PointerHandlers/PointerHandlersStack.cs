using System.Diagnostics.CodeAnalysis;
using Telerik.Windows.Documents.Core.Data;
using Telerik.Windows.Documents.Fixed.Model.Editing.Flow;
using Windows.Foundation;

namespace SynoNia.Xaml.Controls.PdfViewer.PointerHandlers
{
    /// <summary>
    /// Represents a stack (LIFO collection), containing <see cref="IPointerHandler"/> instances.
    /// </summary>
    class PointerHandlersStack : StackCollection<IPointerHandler>
    {
    }
}
